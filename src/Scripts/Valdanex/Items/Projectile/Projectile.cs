/*
 * Moves straight along its forward axis, is destroyed after covering maxDistance, and damages the
 * first unit of the opposing side it touches.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float speed = 0;
    public float damage = 0;
    public bool playerAttack = false;
    public float maxDistance = 20;

    float distance = 0;

    void Start()
    {

    }

    void Update()
    {
        // The check runs before moving, so the projectile is removed on the frame after it passes
        // the limit.
        if(distance >= maxDistance)
        {
            Destroy(gameObject);
            return;
        }

        // With speed 0 the distance never grows, so the projectile only goes away when it hits
        // something.
        if (speed > 0)
        {
            Vector3 movement = transform.forward * speed * Time.deltaTime;
            distance += movement.magnitude;
            transform.position += movement;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        UnitStats otherUnitStats = other.GetComponent<UnitStats>();

        // Only units whose player flag differs from playerAttack are hit; a same-side trigger is
        // passed through.
        if (otherUnitStats != null && (playerAttack != otherUnitStats.isPlayer))
        {
            otherUnitStats.TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
