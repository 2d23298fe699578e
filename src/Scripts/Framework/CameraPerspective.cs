/*
 * Base for camera modes: it caches the camera and its starting offset from the player, and
 * subclasses supply player rotation and movement direction.
 */
using UnityEngine;

public abstract class CameraPerspective : MonoBehaviour
{
    public GameObject player;
    protected Vector3 offset;
    protected Camera perspectiveCamera;

    public abstract void SetNewPlayerRotation();
    public abstract Vector3 GetMovementDirection();

    protected void Awake()
    {
        perspectiveCamera = GetComponent<Camera>();
        // Offset is taken once from the scene layout, so player must be assigned before Awake.
        offset = transform.position - player.transform.position;
    }

    public virtual void SetCameraPerspective()
    {
        transform.position = player.transform.position + offset;
    }
}
