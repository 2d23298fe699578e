/*
 * Turns off a zombie's renderer, animator, collider and movement while no player is near, and
 * turns them back on when one comes within range.
 */
using UnityEngine;

public class DisableZombieWhenTooFar : MonoBehaviour
{
    public float disableDistance = 20;
    public bool notDisableIfZombieGoToMiddle = true;

    [Space(10)]

    public Renderer zombieRenderer;

    bool componentsDisabled;

    Animator animator;
    Collider zombieColider;
    ZombieMovementController zombieMovementController;
    
    void Awake()
    {
        // Zombies heading to the middle disable this script, so Update never runs and the cached
        // components stay unassigned.
        if(notDisableIfZombieGoToMiddle)
            if (GetComponent<ZombieMovementController>().goToMiddle)
            {
                enabled = false;
                return;
            }

        animator = GetComponent<Animator>();
        zombieColider = GetComponent<Collider>();
        zombieMovementController = GetComponent<ZombieMovementController>();
    }

    void Update()
    {
        // Stays true only when every player is at least disableDistance away, or there are no
        // players. A true value disables the components.
        bool playerInRange = true;

        foreach(var p in GameSystem.instance.players)
        {
            if(Vector3.Distance(transform.position, p.transform.position) <
                disableDistance)
            {
                playerInRange = false;
                break;
            }
        }

        // Toggles only when the state changes, so components are not reset every frame.
        if(playerInRange != componentsDisabled)
        {
            DisableComponents(playerInRange);
        }
    }

    void DisableComponents(bool toDisable)
    {
        if (zombieRenderer)
            zombieRenderer.enabled = !toDisable;
        animator.enabled = !toDisable;
        zombieColider.enabled = !toDisable;
        zombieMovementController.enabled = !toDisable;

        componentsDisabled = toDisable;
    }
}
