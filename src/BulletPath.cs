/*
 * Holds bullet path settings: a hit count, a velocity, a handle position and a raycast layer mask,
 * each read and written through a plain property. Only hitsCount and raycastMask are serialized,
 * so velocity and handle position start at zero whenever the component loads.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BulletPath : MonoBehaviour
{
    [SerializeField]
    int hitsCount = 1;

    Vector2 bulletVelocity = Vector2.zero;
    Vector3 handlePosition = Vector3.zero;

    [SerializeField]
    LayerMask raycastMask;

    public Vector3 HandlePosition
    {
        get
        {
            return handlePosition;
        }

        set
        {
            handlePosition = value;
        }
    }

    public Vector2 BulletVelocity
    {
        get
        {
            return bulletVelocity;
        }

        set
        {
            bulletVelocity = value;
        }
    }

    public int HitsCount
    {
        get
        {
            return hitsCount;
        }

        set
        {
            hitsCount = value;
        }
    }

    public LayerMask RaycastMask
    {
        get
        {
            return raycastMask;
        }

        set
        {
            raycastMask = value;
        }
    }
}
