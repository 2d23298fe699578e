/*
 * Deals damage to matching units on contact and repeats it every makeDamageEverySeconds while
 * contact lasts. Two parallel lists hold each recently hit collider and its remaining cooldown at
 * the same index. Stay callbacks skip any collider still in the list, and LateUpdate counts the
 * cooldowns down and drops the expired ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakeDamageOnHit : MonoBehaviour
{
    public bool playerTarget = true;
    public bool enemyTarget = false;
    public float makeDamageEverySeconds = 0.5f;
    public float damage = 1;
    public bool destroyOnTargetHit = false;

    List<Collider> hittedColliders;
    List<float> hittedCollidersCooldown;

    void Start()
    {
        hittedColliders = new List<Collider>();
        hittedCollidersCooldown = new List<float>();
    }

    private void LateUpdate()
    {
        // The index advances only when nothing is removed, because RemoveAt shifts later entries
        // down. Example: with a 0.5 s cooldown, a collider is dropped after about 0.5 s of frames
        // and can then be hit again.
        for (int i = 0; i < hittedColliders.Count;)
        {
            hittedCollidersCooldown[i] -= Time.deltaTime;
            if (hittedCollidersCooldown[i] <= 0)
            {
                hittedColliders.RemoveAt(i);
                hittedCollidersCooldown.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }

    private void SetCooldown(int index)
    {

    }

    void AddColiderToList(Collider toAdd)
    {
        hittedColliders.Add(toAdd);
        hittedCollidersCooldown.Add(makeDamageEverySeconds);
    }

    private void OnTriggerEnter(Collider other)
    {
        OnColliderEnter(other);
    }

    private void OnCollisionEnter(Collision collision)
    {
        OnColliderEnter(collision.collider);
    }

    private void OnTriggerStay(Collider other)
    {
        OnColliderStay(other);
    }

    private void OnCollisionStay(Collision collision)
    {
        OnColliderStay(collision.collider);
    }

    void OnColliderStay(Collider other)
    {
        // Staying contact is damaged only once the collider's cooldown has expired, giving damage
        // at most once per interval.
        if (hittedColliders.Exists((Collider c) => (c == other)) == false)
        {
            UnitStats unitStats = other.GetComponent<UnitStats>();

            if (unitStats != null)
            {
                if ((playerTarget && unitStats.isPlayer) || (enemyTarget && !unitStats.isPlayer))
                {
                    unitStats.TakeDamage(damage);
                    AddColiderToList(other);
                }
            }
        }
    }

    void OnColliderEnter(Collider other)
    {
        UnitStats unitStats = other.GetComponent<UnitStats>();
        if (unitStats != null)
        {
            if ((playerTarget && unitStats.isPlayer) || (enemyTarget && !unitStats.isPlayer))
            {
                // Entry damage is dealt even while the collider is still in cooldown; the existing
                // entry's timer is left unchanged.
                unitStats.TakeDamage(damage);

                var currCollider = hittedColliders.FindIndex((Collider c) => (c == other));
                if (currCollider >= 0)
                {
                    return;
                }

                AddColiderToList(other);

                if(destroyOnTargetHit)
                {
                    // Self-destruction happens only on a first hit, not when a collider re-enters
                    // during its cooldown.
                    Destroy(gameObject);
                }
            }
        }
    }
}
