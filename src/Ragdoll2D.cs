/*
 * Turns a character into a physics ragdoll. Awake collects every RagdollBone in the hierarchy,
 * along with the root Rigidbody2D. EnableRagdoll switches on each bone and halves the root box
 * collider, once. The force methods forward to every bone's body, which exists only after
 * EnableRagdoll.
 */
using System.Collections.Generic;
using UnityEngine;

//Creates rigidbodies in each bone
public class Ragdoll2D : MonoBehaviour
{
    List<RagdollBone> ragdollBones = new List<RagdollBone>();
    Rigidbody2D rootBone;

    bool ragdollEnabled;
    public bool RagdollEnabled
    {
        get
        {
            return ragdollEnabled;
        }

        set
        {
            ragdollEnabled = value;
        }
    }

    void Awake()
    {
        GetComponentsInChildren(ragdollBones);
        rootBone = gameObject.GetComponent<Rigidbody2D>();
    }

    public void EnableRagdoll()
    {
        // This guard stops bones from getting duplicate components and keeps the collider from
        // being halved twice.
        if (ragdollEnabled)
            return;

        foreach (RagdollBone bone in ragdollBones)
            bone.EnableBone();

        ragdollEnabled = true;
        rootBone.GetComponent<BoxCollider2D>().size *= 0.5f;
    }

    public void ApplyRootVelocity(Vector2 velocity)
    {
        rootBone.velocity = velocity;
    }

    public void AddForce(Vector2 force)
    {
        foreach (RagdollBone bone in ragdollBones)
            bone.AddForce(force);
    }

    public void AddForceAtPosition(Vector2 force, Vector2 position)
    {
        foreach (RagdollBone bone in ragdollBones)
            bone.AddForceOnPosition(force, position);
    }
}
