/*
 * EnableBone turns the bone into a physics part. It adds a Rigidbody2D of mass 10, enables the
 * collider, and adds a hinge limited to -35..35 degrees that is linked to the parent's body when
 * the parent has one. Both force methods use that body, so they need EnableBone to run first.
 */
using UnityEngine;

public class RagdollBone : MonoBehaviour
{
    Rigidbody2D boneRigidBody;

    public void EnableBone()
    {
        boneRigidBody = gameObject.AddComponent<Rigidbody2D>();
        boneRigidBody.mass = 10;
        var hinge = gameObject.AddComponent<HingeJoint2D>();
        gameObject.GetComponent<Collider2D>().enabled = true;
        hinge.useLimits = true;
        var limits = hinge.limits;
        limits.max = 35;
        limits.min = -35;
        hinge.limits = limits;

        var parentBody = transform.parent.GetComponent<Rigidbody2D>();
        if (parentBody != null)
        {
            hinge.connectedBody = parentBody;
        }
    }

    public void AddForce(Vector2 force)
    {
        boneRigidBody.AddForce(force);
    }

    public void AddForceOnPosition(Vector2 force, Vector2 position)
    {
        boneRigidBody.AddForceAtPosition(force, position);
    }
}
