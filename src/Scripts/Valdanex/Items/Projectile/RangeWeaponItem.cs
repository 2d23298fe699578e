/*
 * Fires a projectile from the spawn point toward where the mouse ray meets a horizontal plane at
 * the spawn point's height.
 */
using UnityEngine;

[RequireComponent(typeof(Item))]
public class RangeWeaponItem : WeaponItem
{
    public GameObject projectileToSpawn;
    public GameObject spawnProjectilePoint;

    public override void OnWeaponUse()
    {
        Vector3 mousePos = Input.mousePosition;

        Ray mouseRay = Camera.main.ScreenPointToRay(mousePos);
        Plane positionPlane = new Plane(Vector3.up, new Vector3(0, spawnProjectilePoint.transform.position.y, 0));

        float distanceToPlainFromCamera;

        // If the ray misses the plane, nothing is fired or animated, although the base class still
        // restarts the cooldown.
        if (positionPlane.Raycast(mouseRay, out distanceToPlainFromCamera))
        {
            GameObject spawned = Instantiate(projectileToSpawn, spawnProjectilePoint.transform.position, projectileToSpawn.transform.rotation);

            Vector3 shootTarget = mouseRay.GetPoint(distanceToPlainFromCamera);
            // The target is flattened to the projectile's own height, so it flies level.
            spawned.transform.LookAt(new Vector3(shootTarget.x, spawned.transform.position.y, shootTarget.z));
            // Marks the shot as the player's, so Projectile damages only non-player units.
            spawned.GetComponent<Projectile>().playerAttack = true;

            if (!string.IsNullOrEmpty(animationOnUse))
            {
                player.SetAnimatorTrigger(animationOnUse);
            }
        }
    }
}
