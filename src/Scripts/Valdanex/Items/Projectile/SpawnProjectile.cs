/*
 * While the left mouse button is held, fires a projectile from one unit above this object toward
 * the point where the mouse ray meets the plane y=0. It fires at most attackSpeed shots per
 * second.
 */
using UnityEngine;

public class SpawnProjectile : MonoBehaviour
{
    public GameObject projectileToSpawn;

    [Range(0.1f, 60)]
    public float attackSpeed;
    float nextAttacktime;

    GameObject player;
    Camera camera;

    void Start()
    {
        player = this.gameObject;
        camera = Camera.main;
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && Time.time >= nextAttacktime)
        {
            Vector3 mousePos = Input.mousePosition;

            Ray mouseRay = camera.ScreenPointToRay(mousePos);
            Plane positionPlane = new Plane(Vector3.up, Vector3.zero);

            float distanceToPlainFromCamera;

            // If the ray misses the plane, nothing fires and the timer stays as it was.
            if (positionPlane.Raycast(mouseRay, out distanceToPlainFromCamera))
            {
                GameObject spawned = Instantiate(projectileToSpawn, player.transform.position, Quaternion.identity);
                Vector3 offset = Vector3.up;
                spawned.transform.position += offset;

                Vector3 shootTarget = mouseRay.GetPoint(distanceToPlainFromCamera);
                // Aims at the target at the projectile's own height, so it flies level.
                spawned.transform.LookAt(new Vector3(shootTarget.x, spawned.transform.position.y, shootTarget.z));
                spawned.GetComponent<Projectile>().playerAttack = true;

                // For example, an attackSpeed of 4 gives 0.25 seconds between shots.
                nextAttacktime = Time.time + 1 / attackSpeed;
            }
        }
    }
}
