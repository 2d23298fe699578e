/*
 * Holds editor debug settings. Awake turns the component off, so the red ray drawn from one unit
 * above the player along their facing only appears if something enables it again.
 */
using UnityEngine;

public class EditorGameSettings : MonoBehaviour
{
    public Spawner spawner;
    public bool enableEnemySpawner;

    [Space(10)]

    public PlayerStats player;
    public int playerHealth = 9999;
    public float playerForwardDrawLineLength = 5;

    [Space(10)]

    public DestroyableObject mainBuilding;
    public int mainBuildingHealth = 99999;

    void Awake()
    {
        enabled = false;
    }

    void Update()
    {
        // A length of zero or less turns the ray off.
        if(playerForwardDrawLineLength > 0)
        {
            var p = player.gameObject.transform.forward * playerForwardDrawLineLength;
            Debug.DrawRay(player.gameObject.transform.position + Vector3.up,
                p, Color.red);
        }
    }
}
