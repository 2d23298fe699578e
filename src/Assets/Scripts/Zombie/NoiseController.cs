/*
 * Gathers the noises added during a frame into one shared list and clears it in LateUpdate. The
 * high execution order lets other scripts' LateUpdate read the list before it is cleared. Each
 * ObjectNoise is a position with a hearing radius.
 */
using System.Collections.Generic;
using UnityEngine;

[DefaultExecutionOrder(1000)]
public class NoiseController : SingletonMonobehaviour<NoiseController>
{
    public List<ObjectNoise> noises = new List<ObjectNoise>();

    private void LateUpdate()
    {
        noises.Clear();
    }

    public void AddNoise(ObjectNoise noise)
    {
        noises.Add(noise);
    }
}

public class ObjectNoise
{
    public Vector3 position;
    public float radius;

    public ObjectNoise(Vector3 p, float r)
    {
        position = p;
        radius = r;
    }
}
