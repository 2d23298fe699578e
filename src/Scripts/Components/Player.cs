/*
 * Gives items access to the player's animator, inventory and stats. It also limits animator
 * triggers with a cooldown that counts down every frame.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject playerHandRight;
    public GameObject playerHandLeft;

    [HideInInspector]
    public Inventory inventory;
    [HideInInspector]
    public PlayerStats playerStats;

    private Animator animator;
    /// <summary>
    /// Seconds until CanSetTrigger returns true. SetAnimatorTrigger resets it to 0.3.
    /// </summary>
    private float currTriggetCooldown = 0;
    private float setTriggetCooldown = 0.3f;

    void Start()
    {
        animator = GetComponent<Animator>();
        inventory = GetComponent<Inventory>();
        playerStats = GetComponent<PlayerStats>();
    }

    void Update()
    {
        // Counting stops once the value goes below zero, so it can end slightly negative. The <= 0
        // check still holds.
        if (currTriggetCooldown >= 0)
        {
            currTriggetCooldown -= Time.deltaTime;
        }
    }

    public bool CanSetTrigger()
    {
        return currTriggetCooldown <= 0;
    }

    public void SetAnimatorTrigger(string trigger)
    {
        // Fires whatever the cooldown, then restarts it.
        animator.SetTrigger(trigger);
        currTriggetCooldown = setTriggetCooldown;
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo()
    {
        return animator.GetCurrentAnimatorStateInfo(0);
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        return animator.GetCurrentAnimatorStateInfo(layerIndex);
    }

    public Item GetItemSelectedInToolbar()
    {
        return inventory.SelectedItemInToolbar();
    }
}
