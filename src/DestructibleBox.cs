/*
 * Destroys a crate when a bullet hits it or another collision is hard enough, playing a sound and
 * leaving a particle effect that is removed after two seconds.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DestructibleBox : MonoBehaviour
{
    public float destroyVelocityThreshold = 10f;
    public Vector2 colliderEdge;
    public GameObject destructionParticles;

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Bullets always break it; other hits need a relative speed of at least
        // destroyVelocityThreshold, so with the default 10 a hit at 9.9 leaves it standing.
        if(collision.collider.gameObject.layer == GameData.BULLET_LAYER ||  collision.relativeVelocity.magnitude >= destroyVelocityThreshold)
        {
            AudioController.instance.Play("snd_wood_chest_destroy");
            DestroyBox();
        }
    }

    public void DestroyBox()
    {
        // Destroy takes effect at the end of the frame, so transform.position is still valid for
        // the particles below.
        Destroy(gameObject);
        if(destructionParticles != null)
        {
            GameObject particlesGO = Instantiate(destructionParticles, transform.position, Quaternion.identity);
            Destroy(particlesGO, 2f);
        }
    }

    void AdjustColliderSizeToSpriteSize()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
        if (spriteRenderer != null && boxCollider != null)
        {
            boxCollider.size = spriteRenderer.size - colliderEdge;
        }
    }
}
