/*
 * Stores items in a fixed array, and the i-th child slot of itemSlotsHolder shows entry i. Adding
 * first tops up stacks with the same Id and stores any rest in the first empty place; removal
 * drains matching stacks in array order. IsEmpty sets entries whose count has dropped to zero to
 * null, and UpdateItemSlot pushes each change to the slots.
 */
using UnityEngine;

public class ItemsContainer : MonoBehaviour
{
    public Item[] items;
    public GameObject itemSlotsHolder;

    public void OpenContainer(bool open)
    {
        itemSlotsHolder.SetActive(open);
        if (open)
            UpdateItemSlots();
    }

    public void AddItem(Item item)
    {
        AddItem(item, true);
    }

    public void AddItem(Item item, bool updateSlots)
    {
        int empty = -1;
        for (int i = 0; i < items.Length; i++)
        {
            if (IsEmpty(i))
            {
                if (empty < 0)
                    empty = i;
            }
            else if (items[i].Id == item.Id)
            {
                // Takes only what fits: with a maximum of 10, a stack of 7 and 5 incoming, 3 move
                // here and the other 2 keep looking for room.
                int n = Mathf.Min(item.itemCount, items[i].ItemCountMax - items[i].itemCount);
                items[i].itemCount += n;
                item.itemCount -= n;
            }
        }

        // A fully merged item is destroyed; a rest with no empty place is left as it is, keeping
        // its lowered count.
        if (item.itemCount <= 0)
        {
            Destroy(item.gameObject);
        }
        else if (empty >= 0)
        {
            items[empty] = item;
            item.gameObject.SetActive(false);
            item.GetComponent<InteractiveObject>().CanInteract = false;
        }

        if (updateSlots)
            UpdateItemSlots();
    }

    public bool CanAddItem(int id, int itemCountMax, int amount)
    {
        bool empty = false;
        for (int i = 0; i < items.Length; i++)
        {
            if (IsEmpty(i))
                empty = true;
            else if (items[i].Id == id)
                amount -= itemCountMax - items[i].itemCount;
        }
        // The remainder after topping up must fit into one empty place, since AddItem stores it
        // there whole. Example: with a maximum of 10, a stack of 8 and an amount of 5, 3 remain,
        // so this succeeds only if an empty place exists.
        return amount <= 0 || (empty && amount <= itemCountMax);
    }

    public int ItemCount(int id)
    {
        int count = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (!IsEmpty(i) && items[i].Id == id)
                count += items[i].itemCount;
        }
        return count;
    }

    public void RemoveItem(int id, int amount)
    {
        for (int i = 0; i < items.Length && amount > 0; i++)
        {
            if (!IsEmpty(i) && items[i].Id == id)
            {
                int n = Mathf.Min(amount, items[i].itemCount);
                amount -= n;
                items[i].itemCount -= n;
                if (items[i].itemCount <= 0)
                    Destroy(items[i].gameObject);
                UpdateItemSlot(i);
            }
        }
    }

    public Item FindFirstItemByType(ItemType type, out int index)
    {
        for (index = 0; index < items.Length; index++)
        {
            if (!IsEmpty(index) && items[index].itemTypes.Contains(type))
                return items[index];
        }
        index = -1;
        return null;
    }

    public void DecreaseSelectedItemCount(int index, bool updateSlot)
    {
        items[index].DecreaseItemCount();
        // Called for its effect: if the decrease uses up the entry, it is set to null before the
        // slot reads it.
        IsEmpty(index);
        if (updateSlot)
            UpdateItemSlot(index);
    }

    public void UpdateItemSlot(int index)
    {
        ItemSlot slot = itemSlotsHolder.transform.GetChild(index).GetComponent<ItemSlot>();
        slot.Container = this;
        slot.Id = index;
        IsEmpty(index);
        slot.SetItem(items[index]);
    }

    void UpdateItemSlots()
    {
        for (int i = 0; i < items.Length; i++)
            UpdateItemSlot(i);
    }

    // Destroy waits for the frame's end: an entry destroyed or used up is cleared here
    bool IsEmpty(int index)
    {
        if (items[index] != null && items[index].itemCount > 0)
            return false;
        items[index] = null;
        return true;
    }
}
