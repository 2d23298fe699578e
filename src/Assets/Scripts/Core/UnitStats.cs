/*
 * Tracks a unit's hp, clamped at 0; the hit that reaches 0 raises onDeathEvent, and later hits are
 * ignored.
 */
using UnityEngine;

public class UnitStats : MonoBehaviour
{
    public bool isPlayer;
    public float hp = 10;
    public float maxHp = 10;
    public float movementSpeed = 1;

    public event System.Action onDeathEvent;

    public virtual void TakeDamage(float damage)
    {
        if (hp <= 0)
            return;

        hp = Mathf.Max(hp - damage, 0);
        if (hp <= 0)
            onDeathEvent?.Invoke();
    }
}
