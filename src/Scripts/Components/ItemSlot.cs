/*
 * Displays one place of an ItemsContainer as a clickable UI slot: SetItem shows the item's icon
 * and count, and a click passes the slot to the local player's inventory.
 * ItemsContainer.UpdateItemSlot gives the slot its Id, which is the index of that place, before it
 * calls SetItem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour, IPointerClickHandler
{
    public Image mainImage;
    public Image iconImage;
    public Text countText;
    public Item item;

    [SerializeField]
    int id;

    public int Id { get { return id; } set { id = value; } }
    // the container whose place this slot shows (set by ItemsContainer.UpdateItemSlot)
    public ItemsContainer Container { get; set; }

    public void OnPointerClick(PointerEventData eventData)
    {
        GameSystem.instance.localPlayer.inventory.OnItemSlotClick(this);
    }

    public void SetItem(Item newItem)
    {
        // A missing item, or one with a count of zero or less, leaves the slot empty, so a used-up
        // stack never shows.
        item = newItem != null && newItem.itemCount > 0 ? newItem : null;
        iconImage.sprite = item != null ? item.Icon : null;
        ObjectIconSetActive(item != null);
        countText.text = item != null && item.itemCount > 1 ? item.itemCount.ToString() : "";
    }

    public void CloneValues(ItemSlot slot)
    {
        SetItem(slot.item);
    }

    public void ObjectIconSetActive(bool active)
    {
        iconImage.enabled = active;
    }

    public void SetMainImageColor(Color color)
    {
        mainImage.color = color;
    }
}
