using System.Collections.Generic;
using UnityEngine;

public class ZombieTargetNoise : MonoBehaviour
{
    private ZombieMovementController movementController;

    private void Awake()
    {
        movementController = GetComponent<ZombieMovementController>();
    }

    /// <summary>
    /// Called after all update calls, so transform's position is updated.
    /// </summary>
    private void LateUpdate()
    {
        // search for the closest noise this zombie can hear
        ObjectNoise closest = null;
        float minDist = float.MaxValue;

        List<ObjectNoise> noises = NoiseController.Instance.noises;
        for(int i=0; i< noises.Count; i++)
        {
            float dist = Vector3.Distance(transform.position, noises[i].position);
            if(dist <= noises[i].radius)
            {
                if(closest == null || dist < minDist)
                {
                    closest = noises[i];
                    minDist = dist;
                }
            }
        }

        // if found, target it
        if(closest != null)
        {
            movementController.MoveToPositionIfNotMoving(closest.position);
        }
    }
}
