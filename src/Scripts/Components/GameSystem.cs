/*
 * A shared game hub reached through the static instance. It holds the local player, its stats,
 * inventory container and campfire UI, opens or closes the three inventory views together, and
 * sets the player's animation set.
 */
using System.Collections.Generic;
using UnityEngine;

[DefaultExecutionOrder(-100)]
public class GameSystem : MonoBehaviour
{
    public enum AnimationSetType
    {
        DefaultAnimations,
        Sword,
        Bow,
        Axe,
        Campfire
    }

    public static GameSystem instance;

    public Player localPlayer;
    public List<GameObject> players;
    public PlayerStats playerStats;
    public ItemsContainer inventoryContainer;
    public CampfireUI campfireUI;

    void Awake()
    {
        // A second GameSystem destroys its whole object, other components included, and leaves
        // instance as it was.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void OpenPlayerInventory(bool open)
    {
        localPlayer.inventory.OpenInventory(open);
        inventoryContainer.OpenContainer(open);
        localPlayer.inventory.itemsContainerEquipped.OpenContainer(open);
    }

    public void SetPlayerAnimationPack(AnimationSetType type)
    {
        localPlayer.GetComponent<Animator>().SetInteger("AnimationSet", (int)type);
    }
}
