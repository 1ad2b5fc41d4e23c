/*
 * Turns a block into an outline by swapping its sprite shape and stopping its physics simulation,
 * using the components cached in Start.
 */
using UnityEngine;
using UnityEngine.U2D;

public class DespawningBlockBehaviour : MonoBehaviour
{

    public SpriteShape outlineSprite;
    public void Start()
    {
        rig = gameObject.GetComponent<Rigidbody2D>();
        sprCtrl = gameObject.GetComponent<SpriteShapeController>();
    }

    SpriteShapeController sprCtrl;
    Rigidbody2D rig;

    public void DespawnObject()
    {
        sprCtrl.spriteShape = outlineSprite;
        rig.simulated = false;
    }
}
