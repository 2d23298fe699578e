using UnityEngine;

public class PlayerStats : UnitStats
{
    [Range(0f, 1f)]
    public float damageReduction;

    public event System.Action onPlayerTakeDamageEvent;

    float shownHp;

    void Awake()
    {
        isPlayer = true;
    }

    public override void TakeDamage(float damage)
    {
        base.TakeDamage(damage * (1 - damageReduction));
    }

    public void Heal(float value)
    {
        hp = Mathf.Min(hp + value, maxHp);
    }

    // any change of hp (damage, healing, the player's class) is passed on to the health display
    void Update()
    {
        if (hp != shownHp)
        {
            shownHp = hp;
            onPlayerTakeDamageEvent?.Invoke();
        }
    }
}
