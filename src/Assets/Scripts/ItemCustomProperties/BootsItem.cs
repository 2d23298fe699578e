/*
 * Adds movementSpeed to the player's stats on equip and subtracts the same amount on unequip, so
 * the calls must come in pairs.
 */
using UnityEngine;

public class BootsItem : EquippableItem
{
    [Range(0f, 5f)]
    public float movementSpeed = 1f;

    public BootsItem() : base(ItemType.Boots) { }

    public override void OnEquip()
    {
        GameSystem.instance.playerStats.movementSpeed += movementSpeed;
    }

    public override void OnUnequip()
    {
        GameSystem.instance.playerStats.movementSpeed -= movementSpeed;
    }
}
