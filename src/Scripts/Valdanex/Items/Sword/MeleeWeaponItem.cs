/*
 * Melee weapon that starts its attack animation on use and enables its damage collider only while
 * that animation is playing.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Item))]
public class MeleeWeaponItem : WeaponItem
{
    public Collider damageCollider;
    bool enableWeaponDamage = false;

    private void OnEnable()
    {
        // Every enable begins with damage off, so the collider is never live outside an attack.
        EnableMeleeWeaponDamage(false);
    }

    private void Update()
    {
        // Unity calls this hiding Update instead of the base one, so the base input and cooldown
        // handling must be called explicitly.
        base.Update();

        bool enableDamageCollider = false;
        // Reads the local player's animator state on layer 2, not the player stored at selection.
        if (GameSystem.instance.localPlayer.GetCurrentAnimatorStateInfo(2).IsName(animationOnUse))
        {
            enableDamageCollider = true;
        }

        // The collider is switched only when the state changes.
        if(enableWeaponDamage != enableDamageCollider)
        {
            EnableMeleeWeaponDamage(enableDamageCollider);
        }
    }

    private void EnableMeleeWeaponDamage(bool enable)
    {
        enableWeaponDamage = enable;
        damageCollider.enabled = enable;
    }

    public override void OnWeaponUse()
    {
        if (!String.IsNullOrEmpty(animationOnUse))
        {
            player.SetAnimatorTrigger(animationOnUse);
        }
    }
}
