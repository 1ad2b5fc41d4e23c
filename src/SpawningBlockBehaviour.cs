/*
 * Turns a placeholder block into a solid one and, for moving blocks, leaves a copy of the block
 * where it started.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SpawningBlockBehaviour : MonoBehaviour
{

    public SpriteShape SpawnedBlock;
    public void Start()
    {
        rigThis = GetComponent<Rigidbody2D>();

        outlineObject = Instantiate(gameObject, transform.parent);

        // The copy's own script is disabled so its Start never runs and it does not clone itself
        // again.
        outlineObject.GetComponent<SpawningBlockBehaviour>().enabled = false;

        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            rigClone = outlineObject.GetComponent<Rigidbody2D>();
            rigClone.bodyType = RigidbodyType2D.Static;
            rigClone.simulated = false;
        }

        outlineObject.SetActive(false);
        sprCtrl = gameObject.GetComponent<SpriteShapeController>();
    }

    SpriteShapeController sprCtrl;
    Rigidbody2D rigThis, rigClone;
    GameObject outlineObject;

    public void spawnBlock()
    {
        // The copy is shown only for blocks with a non-static body, and it stays at the starting
        // spot because its body is static and not simulated.
        if (rigThis != null && rigThis.bodyType != RigidbodyType2D.Static)
        {
            outlineObject.SetActive(true);
        }

        sprCtrl.spriteShape = SpawnedBlock;
        if (rigThis != null)
        {
            rigThis.simulated = true;
        }
    }
}
