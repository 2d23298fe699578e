/*
 * Base item that adds its given type when constructed; subclasses override the equip and unequip
 * hooks.
 */
using UnityEngine;

public abstract class EquippableItem : Item
{
    public EquippableItem(ItemType itemTypeToSet)
    {
        itemTypes.Add(itemTypeToSet);
    }

    public virtual void OnEquip()
    {

    }

    public virtual void OnUnequip()
    {

    }
}
