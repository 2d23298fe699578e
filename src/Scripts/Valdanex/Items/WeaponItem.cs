/*
 * Base for weapons: it listens for its Item being selected or deselected in the toolbar, and while
 * selected it calls OnWeaponUse whenever the left mouse button is held and the cooldown has
 * passed.
 */
using System;
using UnityEngine;

public abstract class WeaponItem : MonoBehaviour
{
    [SerializeField]
    [Range(0.1f, 60)]
    protected float attackSpeed;
    protected float nextAttacktime;

    protected bool weaponSelected;
    [SerializeField]
    protected string animationOnUse;
    protected Player player;

    public abstract void OnWeaponUse();

    private void Awake()
    {
        // Relies on an Item component on the same object; the subclasses require one.
        GetComponent<Item>().OnSelectInToolbarEvent += OnSelectInToolbar;
        GetComponent<Item>().OnDeselectInToolbarEvent += OnDeselectInToolbar;
    }

    private void OnSelectInToolbar(Player player)
    {
        weaponSelected = true;
        this.player = player;
        // Selecting starts a cooldown, so the first attack waits one full interval.
        SetNextAttackTime();
    }

    private void OnDeselectInToolbar(Player player)
    {
        weaponSelected = false;
    }

    public void Update()
    {
        if(!weaponSelected)
        {
            return;
        }

        // Holding the button fires repeatedly, once per interval.
        if (Input.GetMouseButton(0) && Time.time >= nextAttacktime)
        {
            OnWeaponUse();
            SetNextAttackTime();
        }
    }

    void SetNextAttackTime()
    {
        // The interval is 1 / attackSpeed seconds. Example: attackSpeed 2 gives 0.5 s, and the 0.1
        // minimum gives 10 s.
        nextAttacktime = Time.time + 1 / attackSpeed;
    }
}
