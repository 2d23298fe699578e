using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Player))]
[RequireComponent(typeof(ItemsContainer))]
public class Inventory : MonoBehaviour
{
    public GameObject slotsHolder;
    public GameObject inventory;
    public GameObject toolbarSlotHolder;
    public int toolbarSize;
    public Color selectedToolbarSlotColor = new Color(239, 183, 0, 255);

    private bool inventoryOpened = false;
    ItemsContainer itemsContainer;
    public ItemsContainer itemsContainerEquipped;
    List<ItemSlot> slots;
    List<ItemSlot> toolbarSlots;
    /// <summary>
    /// The slot picked up by the first click. It only counts while draggedItem is enabled.
    /// </summary>
    ItemSlot draggedSlot;

    [SerializeField]
    Image draggedItem;

    Player player;
    /// <summary>
    /// The toolbar index. It indexes toolbarSlots, slots and itemsContainer.items alike.
    /// </summary>
    int selectedItemSlot;
    /// <summary>
    /// The item last sent OnSelectInToolbar. Update compares it with the item now in the slot to
    /// notice a change in place.
    /// </summary>
    Item selectedItemToolbar;
    Color slotColor;

    void Awake()
    {
        player = GetComponent<Player>();
        itemsContainer = GetComponent<ItemsContainer>();
        transform.SetAsLastSibling();

        // Clamps to 2..10, because UpdateToolbar maps keys 1-9 and 0 only to indices 0-9. For
        // example, 12 becomes 10 and 0 becomes 2. slotsHolder needs at least this many children.
        if (toolbarSize > 10)
            toolbarSize = 10;
        else if (toolbarSize <= 2)
            toolbarSize = 2;

        slots = new List<ItemSlot>();
        toolbarSlots = new List<ItemSlot>();

        for (int i = 0; i < slotsHolder.transform.childCount; i++)
        {
            ItemSlot slot = slotsHolder.transform.GetChild(i).GetComponent<ItemSlot>();
            // The Id is the child index, and UpdateToolbarSlots uses it to find each toolbar
            // copy's source slot.
            slot.Id = i;
            slots.Add(slot);
        }

        for (int i = 0; i < toolbarSize; i++)
        {
            GameObject slotCopy = Instantiate(slots[i].gameObject, slots[i].gameObject.transform.position, slots[i].gameObject.transform.rotation);
            // Passing false keeps the clone's local transform under the toolbar holder.
            slotCopy.transform.SetParent(toolbarSlotHolder.transform, false);
            slotCopy.GetComponent<ItemSlot>().ObjectIconSetActive(false);
            toolbarSlots.Add(slotCopy.GetComponent<ItemSlot>());
        }

        // The unselected color. SelectSlot puts it back on the slot that loses the selection.
        slotColor = slots.First().mainImage.color;
        SelectSlot(0);

        UpdateToolbarSlots();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            OpenInventory(!inventoryOpened);
            if (!inventoryOpened)
            {
                // Closing reselects the slot, so its item gets OnSelectInToolbar again. Opening
                // deselects the toolbar item and clears it.
                SelectSlot(selectedItemSlot);
            }
            else if (selectedItemToolbar)
            {
                selectedItemToolbar.OnDeselectInToolbar(player);
                selectedItemToolbar = null;
            }

            itemsContainer.OpenContainer(inventoryOpened);
            itemsContainerEquipped.OpenContainer(inventoryOpened);
        }

        toolbarSlotHolder.SetActive(!inventoryOpened);

        // If a number key changes the index, SelectSlot has already sent the callbacks. The check
        // below then only handles a different item appearing under an unchanged selection.
        int oldSelectedItemSlot = selectedItemSlot;
        UpdateToolbar();

        if (!inventoryOpened)
        {
            Item itemToolbar = itemsContainer.items[selectedItemSlot];
            if (selectedItemSlot == oldSelectedItemSlot && selectedItemToolbar != itemToolbar)
            {
                selectedItemToolbar?.OnDeselectInToolbar(player);
                itemToolbar?.OnSelectInToolbar(player);
            }

            selectedItemToolbar = itemToolbar;
            if (selectedItemToolbar)
            {
                selectedItemToolbar.GetComponent<PlaceableItem>()?.Update();
            }
        }

    }

    public void AddItem(Item item)
    {
        itemsContainer.AddItem(item);
        UpdateToolbarSlots();
    }

    void UpdateToolbarSlot(ItemSlot slot)
    {
        // Only slots with an Id below toolbarSize have a toolbar copy.
        ItemSlot toolbarSlot = toolbarSlots.Find((ItemSlot toolbarSlot) => toolbarSlot.Id == slot.Id);
        toolbarSlot.CloneValues(slot);
    }

    public void UpdateToolbarSlots()
    {
        foreach(ItemSlot toolbarSlot in toolbarSlots)
        {
            toolbarSlot.CloneValues(slots.ElementAt(toolbarSlot.Id));
        }
    }

    public void OpenInventory(bool open)
    {
        inventoryOpened = open;
        // Opening or closing drops any drag in progress, so the next click starts a new pick-up.
        draggedItem.enabled = false;

        if (!inventoryOpened)
        {
            UpdateToolbarSlots();
        }
    }

    public void RemoveItem()
    {
    }

    public void DecreaseSelectedItemCount()
    {
        itemsContainer.DecreaseSelectedItemCount(selectedItemSlot, true);
        // Copies the updated main slot so the toolbar shows the new count.
        toolbarSlots[selectedItemSlot].CloneValues(slots[selectedItemSlot]);
    }

    public bool SelectedItemExists()
    {
        return slots[selectedItemSlot].item != null;
    }

    public Item SelectedItemInToolbar()
    {
        return slots[selectedItemSlot].item;
    }

    void UpdateToolbar()
    {
        if (!inventoryOpened)
        {
            int slot = -1;

            // Indices 0-8 map to Alpha1-Alpha9 and index 9 maps to Alpha0. If several keys go down
            // in the same frame, the highest index wins.
            for (int i = 0; i < toolbarSize; i++)
            {
                if (i < 9)
                {
                    if (Input.GetKeyDown(KeyCode.Alpha1 + i))
                    {
                        slot = i;
                    }
                }
                else
                {
                    if (i == 9 && Input.GetKeyDown(KeyCode.Alpha0))
                    {
                        slot = i;
                    }
                }
            }

            if (slot != -1)
            {
                SelectSlot(slot);
            }

            if (selectedItemSlot != -1 && toolbarSlots[selectedItemSlot].item != null && Input.GetMouseButtonDown(0))
            {
                slots[selectedItemSlot].item.OnUseWhileInToolbar(player);
            }
        }
    }

    void SelectSlot(int slotToSelect)
    {
        // Restores the old slot's color and deselects its item, then highlights the new slot and
        // selects its item.
        if (selectedItemSlot != -1)
        {
            toolbarSlots[selectedItemSlot].SetMainImageColor(slotColor);
        }

        itemsContainer.items[selectedItemSlot]?.OnDeselectInToolbar(player);

        toolbarSlots[slotToSelect].SetMainImageColor(selectedToolbarSlotColor);
        selectedItemSlot = slotToSelect;

        itemsContainer.items[slotToSelect]?.OnSelectInToolbar(player);
        selectedItemToolbar = itemsContainer.items[slotToSelect];
    }

    public void OnItemSlotClick(ItemSlot slot)
    {
        if (!inventoryOpened)
            return;

        // first click takes the slot's item
        if (!draggedItem.enabled)
        {
            // Clicking an empty slot starts no drag.
            if (slot.item)
            {
                draggedSlot = slot;
                draggedItem.sprite = slot.item.Icon;
                draggedItem.enabled = true;
            }
            return;
        }

        // second click swaps it with the clicked slot's place; only equippable items go into the equipment
        draggedItem.enabled = false;
        ItemsContainer from = draggedSlot.Container, to = slot.Container;
        Item moved = from.items[draggedSlot.Id], swapped = to.items[slot.Id];
        // The swap is refused for the same slot, for a non-equippable item going into equipment,
        // or for a non-equippable item coming back into equipment in exchange. For example,
        // dropping a sword from equipment onto a potion does nothing.
        if (slot == draggedSlot || (to == itemsContainerEquipped && !(moved is EquippableItem))
            || (from == itemsContainerEquipped && swapped && !(swapped is EquippableItem)))
            return;

        if (from == itemsContainerEquipped)
        {
            ((EquippableItem)moved).OnUnequip();
            (swapped as EquippableItem)?.OnEquip();
        }
        if (to == itemsContainerEquipped)
        {
            ((EquippableItem)moved).OnEquip();
            (swapped as EquippableItem)?.OnUnequip();
        }

        // swapped may be null, so dropping onto an empty slot simply moves the item.
        from.items[draggedSlot.Id] = swapped;
        to.items[slot.Id] = moved;
        from.UpdateItemSlot(draggedSlot.Id);
        to.UpdateItemSlot(slot.Id);
        UpdateToolbarSlots();
    }
}
