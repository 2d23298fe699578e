/*
 * An item in the world or in an inventory. It picks itself up when interacted with, relays toolbar
 * select, deselect and use to subscribers, and can be dropped back into the world or used up one
 * count at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(InteractiveObject))]
public class Item : MonoBehaviour
{
    [SerializeField]
    int id;
    [SerializeField]
    int itemCountMax = 1;
    [SerializeField]
    Sprite icon;

    public int itemCount = 1;
    public bool canPickUp = true;
    public List<ItemType> itemTypes = new List<ItemType>();

    public int Id { get { return id; } }
    public int ItemCountMax { get { return itemCountMax; } }
    public Sprite Icon { get { return icon; } }

    public event Action<Player> OnSelectInToolbarEvent;
    public event Action<Player> OnDeselectInToolbarEvent;
    public event Action<Player> OnUseWhileInToolbarEvent;
    public event Action DropItemEvent;

    void Awake()
    {
        // RequireComponent guarantees the InteractiveObject this subscribes to.
        GetComponent<InteractiveObject>().OnInteractEvent += OnInteract;
    }

    void OnInteract(Player player)
    {
        // picks itself up when lying on the ground and the inventory can take it
        if (canPickUp && GameSystem.instance.inventoryContainer.CanAddItem(id, itemCountMax, itemCount))
        {
            player.inventory.AddItem(this);
        }
    }

    public void AddItemType(ItemType type)
    {
        // Adding a type that is already present does nothing.
        if (!itemTypes.Contains(type))
            itemTypes.Add(type);
    }

    public void OnSelectInToolbar(Player player)
    {
        OnSelectInToolbarEvent?.Invoke(player);
    }

    public void OnDeselectInToolbar(Player player)
    {
        OnDeselectInToolbarEvent?.Invoke(player);
    }

    public void OnUseWhileInToolbar(Player player)
    {
        OnUseWhileInToolbarEvent?.Invoke(player);
    }

    public void DropItem()
    {
        // The object is unparented, reactivated and made pickable and interactive again before
        // DropItemEvent, so handlers see it back in the world.
        transform.parent = null;
        gameObject.SetActive(true);
        canPickUp = true;
        GetComponent<InteractiveObject>().CanInteract = true;
        DropItemEvent?.Invoke();
    }

    public void DecreaseItemCount()
    {
        // At 0 or below the object is destroyed, so a stack of 1 is gone after one use.
        itemCount--;
        if (itemCount <= 0)
            Destroy(gameObject);
    }
}
