/*
 * In the editor, makes sure the hinge object has a child to serve as its joint sprite, creating
 * one from the Prefabs/JointSprite resource when there are no children.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HingeJointSpriteUpdate : MonoBehaviour
{
    [SerializeField, HideInInspector]
    private Transform jointSprite;

    void OnValidate()
    {
        CheckIfJointSpriteAvailable();
        UpdateJointSpritePosition();
    }

    private void UpdateJointSpritePosition()
    {
        // Rotates the local anchor by the object's rotation and adds the position, ignoring scale;
        // an anchor of (1,0) at 90 degrees lands one unit above.
        jointSprite.position = (Vector2)transform.position + (Vector2)(transform.rotation * (Vector3)GetComponent<HingeJoint2D>().anchor);
    }

    private bool CheckIfJointSpriteAvailable()
    {
        if (transform.childCount == 0)
        {
            GameObject joint = Instantiate(Resources.Load("Prefabs/JointSprite")) as GameObject;
            joint.transform.parent = transform;
            jointSprite = joint.transform;
        }
        else
        {
            jointSprite = transform.GetChild(0);
        }

        return true;
    }
}
