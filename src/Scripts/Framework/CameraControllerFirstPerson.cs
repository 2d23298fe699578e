/*
 * First-person camera: the player turns with horizontal mouse movement, and the camera copies the
 * player's yaw, adds its own clamped pitch from vertical mouse movement, and follows at an offset
 * rotated with the player.
 */
using UnityEngine;

public class CameraControllerFirstPerson : CameraPerspective
{
    [SerializeField]
    public float sensitivity = 50;
    public float maxAngleVertical = 90;

    float cameraRotationY;

    public float test;

    public override void SetNewPlayerRotation()
    {
        player.transform.Rotate(Vector3.up * Input.GetAxis("Mouse X") * sensitivity * Time.deltaTime);
    }

    void Awake()
    {
        // Awake is not virtual, so this hiding method must call the base one to cache the camera
        // and the starting offset.
        base.Awake();
        cameraRotationY = Quaternion.FromToRotation(player.transform.forward, transform.forward).eulerAngles.y;
    }

    void Update()
    {
        // The camera takes the player's yaw each frame but keeps its own pitch and roll.
        Quaternion temp = player.transform.rotation;
        temp.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, player.transform.eulerAngles.y, transform.rotation.eulerAngles.z);
        transform.rotation = temp;

        transform.Rotate(Vector3.left * Input.GetAxis("Mouse Y") * sensitivity * Time.deltaTime);
        Vector3 eulers = transform.rotation.eulerAngles;
        // Maps the pitch into -180..180 before clamping. Example: 350 becomes -10, which stays
        // inside ±90.
        eulers.x %= 360;
        eulers.x = (eulers.x > 180) ? eulers.x - 360 : eulers.x;
        eulers.x = Mathf.Clamp(eulers.x, -maxAngleVertical, maxAngleVertical);
        eulers.z = 0;
        transform.localEulerAngles = eulers;

        SetCameraPerspective();
    }
    
    public override void SetCameraPerspective()
    {
        // The stored offset is turned by the player's yaw only, so the camera orbits with the
        // player's facing.
        transform.position = player.transform.position + Quaternion.Euler(0, player.transform.rotation.eulerAngles.y, 0) * offset;
    }

    public override Vector3 GetMovementDirection()
    {
        Vector3 moveForward = player.transform.forward * Input.GetAxis("Vertical");
        Vector3 moveRight = player.transform.right * Input.GetAxis("Horizontal");
        return moveForward + moveRight;
    }
}
