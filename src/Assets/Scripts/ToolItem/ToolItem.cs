using UnityEngine;

[RequireComponent(typeof(Item))]
public class ToolItem : MonoBehaviour
{
    [Header("ToolItem")]
    [Space(10)]
    public DestroyableObject.DestroyableType toolType;
    public float damage = 20f;
    public float range = 1f;
    public string animationTriggerOnUse;

    private void Awake()
    {
        GetComponent<Item>().OnUseWhileInToolbarEvent += OnUseWhileInToolbar;
    }

    public void OnUseWhileInToolbar(Player player)
    {
        // do not allow to switch item without stopping previous attack
        if (!player.CanSetTrigger() || player.GetCurrentAnimatorStateInfo().IsName(animationTriggerOnUse))
            return;

        Vector3 forward = player.transform.TransformDirection(Vector3.forward);
        // Flattened so the ray runs level however the player is tilted.
        forward.y = 0;

        RaycastHit hit;
        if (Physics.Raycast(player.transform.position, forward, out hit, range, GameLayers.LayerMask(GameLayers.DestroyableObjects)))
        {
            DestroyableObject destroyableObject = null;
            if (hit.collider.gameObject.GetComponent<DestroyableObject>())
            {
                destroyableObject = hit.collider.gameObject.GetComponent<DestroyableObject>();
            }
            else
            {
                // The collider may sit on a child object, so the parents are searched for the
                // owner.
                destroyableObject = FindParentWithComponent(hit.collider.gameObject);
            }
            // if hit an destroyable object
            if (destroyableObject)
            {
                // tool has right type to destroy
                // OR
                // it has any type
                if (toolType == destroyableObject.destroyableType || destroyableObject.destroyableType == DestroyableObject.DestroyableType.Any)
                {
                    player.SetAnimatorTrigger(animationTriggerOnUse);
                    destroyableObject.TakeDamage(damage);
                }
            }
        }
    }

    /// <summary>
    /// Returns the nearest ancestor with a DestroyableObject, not checking childObject itself, or
    /// null if there is none.
    /// </summary>
    private DestroyableObject FindParentWithComponent(GameObject childObject)
    {
        // Get the Tranform.
        Transform t = childObject.transform;
        // Loop until there is no parent of the last t.
        while (t.parent != null)
        {
            // Check the parent for the component, if it has it, return it!
            if (t.parent.GetComponent<DestroyableObject>())
            {
                return t.parent.gameObject.GetComponent<DestroyableObject>();
            }
            // Move up the chain!
            t = t.parent;
        }
        // If it didn't find a parent with the component we searched for, return null.
        return null;
    }
}
