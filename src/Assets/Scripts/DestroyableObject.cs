/*
 * Gives a scene object health that player and enemy hits lower, and settles its fate in Update
 * once health reaches zero. Start puts the object and all its children on the destroyable-objects
 * layer and sets its tag. TakeDamage lowers health and also sums the player's share of the damage.
 * At zero, a player share of half or more starts DropOnDestroy, which waits disappearTime and then
 * drops the object itself as an item or spawns objectToDrop. Otherwise the enemy event fires and
 * the object is destroyed at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyableObject : MonoBehaviour
{
    // constants
    [HideInInspector]
    public static readonly string objectTag = "DestroyableObject";

    // enums
    public enum DestroyableType
    {
        Any,
        Axe,
        Pickaxe,
        OnlyEnemy
    }

    // vars
    public DestroyableType destroyableType;
    public bool canEnemiesDestroy = true;

    [Space(10)]
    public float maxHealth = 10f;
    public float health = 10f;

    [Space(10)]
    public bool dropSelfOnDestroy;
    public int amountOfItemToDrop = 1;
    public GameObject objectToDrop;

    [HideInInspector]
    public float disappearTime;

    // private
    private float playerDamageDealt = 0;
    public bool droppedDown = false;

    // actions
    public event System.Action onDestroyByEnemiesEvent;

    private void Start()
    {
        gameObject.tag = objectTag;
        gameObject.layer = GameLayers.DestroyableObjects;

        foreach(Transform tr in gameObject.GetComponentsInChildren<Transform>(true))
        {
            tr.gameObject.layer = GameLayers.DestroyableObjects;
        }
    }

    private void Update()
    {
        if(health <= 0 && !droppedDown)
        {
            // Compares player damage with the health lost since health was at maxHealth: with
            // maxHealth 10 and health at -2, 12 was lost, so a player share of 6 gives 0.5 and the
            // object drops.
            if((playerDamageDealt / (maxHealth-health)) >= 0.5f)
            {
                StartCoroutine(DropOnDestroy());
            }
            else
            {
                onDestroyByEnemiesEvent?.Invoke();
                Destroy(gameObject);
            }

            // Set here so later frames during the disappearTime wait do not start a second
            // coroutine or destroy the object.
            droppedDown = true;
        }
    }

    public void SetStartingSettings()
    {
        playerDamageDealt = 0;
        health = maxHealth;
        droppedDown = false;
    }

    public void TakeDamage(float damage, bool playerAttack = true)
    {
        health -= damage;
        if (playerAttack)
            playerDamageDealt += damage;
    }

    private IEnumerator DropOnDestroy()
    {
        yield return new WaitForSeconds(disappearTime);

        Item item = GetComponent<Item>();
        bool destroyed = false;
        if(dropSelfOnDestroy && item)
        {
            if (item)
                item.DropItem();
            destroyed = true;
            // After that - restore default setting on this object to drop it again later.
            SetStartingSettings();
        }
        else if(objectToDrop && gameObject != objectToDrop)
        {
            GameObject newObject = Instantiate(objectToDrop);
            newObject.transform.position = transform.position;
            if (newObject.GetComponent<Item>())
                newObject.GetComponent<Item>().DropItem();
        }
        if (!destroyed)
            Destroy(gameObject);
    }
}
