/*
 * Isometric camera that follows the player at a fixed world offset, turns the player toward the
 * mouse, and maps movement input onto the camera's ground-plane axes.
 */
using UnityEngine;

public class CameraControllerIsometric : CameraPerspective
{
    [Header("Has to be enabled on start")]
    [Header("Camera in scene is set up as isometric")]
    int o;
    Vector3 up;
    Vector3 right;

    void Awake()
    {
        base.Awake();
        up = perspectiveCamera.transform.forward;
        up.y = 0;
        // up is the camera's forward flattened onto the ground; right is that direction turned 90
        // degrees about Y.
        up = Vector3.Normalize(up); right = Quaternion.Euler(0, 90, 0) * up;
    }

    private void Update()
    {
        transform.position = player.transform.position + offset;
    }

    public override void SetNewPlayerRotation()
    {
        Vector2 position = perspectiveCamera.WorldToViewportPoint(transform.position);
        Vector2 mouse = perspectiveCamera.ScreenToViewportPoint(Input.mousePosition);

        // Angle in degrees of the vector from the mouse to the projected point. Example: mouse
        // directly to the right gives 180, so the yaw is 180 - 180 + 45 = 45.
        float angle = Mathf.Atan2(position.y - mouse.y, position.x - mouse.x) * 180 / Mathf.PI;
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 180 - angle + 45, 0));
    }

    public override Vector3 GetMovementDirection()
    {
        Vector3 moveForward = up * Input.GetAxis("Vertical");
        Vector3 moveRight = right * Input.GetAxis("Horizontal");
        return moveForward + moveRight;
    }
}
