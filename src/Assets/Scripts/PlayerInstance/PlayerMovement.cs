/*
 * Moves the player's rigidbody and drives the movement animation each physics step, using the
 * direction from the active camera perspective. While the animator plays a listed non-moving
 * state, the last rotation is restored and nothing moves. Otherwise the body turns kinematic when
 * there is no input, the perspective sets the rotation, and the local direction feeds the
 * animator's speed parameters.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody rb;
    public PlayerStats playerStats;

    public List<string> animationsWhenNotMove = new List<string>();

    private Animator animator;
    private int speedX = Animator.StringToHash("SpeedX");
    private int speedY = Animator.StringToHash("SpeedY");

    private List<int> animationsWhenNotMoveHashed = new List<int>();

    // private - so it does not effect by eg. Using tool animator trigger
    private Quaternion prevRotation = Quaternion.identity;

    void Start()
    {
        foreach (string a in animationsWhenNotMove)
        {
            animationsWhenNotMoveHashed.Add(Animator.StringToHash(a));
        }

        animator = GetComponent<Animator>();
    }

    void FixedUpdate()
    {

        int h = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
        if (animationsWhenNotMoveHashed.Contains(h))
        {
            // reset rotation - if any -> axe rotate character up a bit
            transform.rotation = prevRotation;
            return;
        }

        Vector3 dir = CameraManager.Instance.SelectedPerspective.GetMovementDirection();

        if (dir == Vector3.zero)
        {
            rb.isKinematic = true;
        }
        else
        {
            rb.isKinematic = false;
        }

        CameraManager.Instance.SelectedPerspective.SetNewPlayerRotation();

        prevRotation = transform.rotation;

        Vector3 v = transform.InverseTransformDirection(dir);


        animator.SetFloat("SpeedY", v.z, 0.1f, Time.deltaTime);
        animator.SetFloat("SpeedX", v.x, 0.1f, Time.deltaTime);

        dir.x = Mathf.Clamp(dir.x, -1.0f, 1.0f);
        dir.z = Mathf.Clamp(dir.z, -1.0f, 1.0f);

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so a 0.02 s step multiplies the
        // force by 50.
        rb.AddForce(dir * playerStats.movementSpeed / Time.deltaTime);
    }
}
