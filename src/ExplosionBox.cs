/*
 * Explosive crate: a bullet hit or a hard enough collision makes it push nearby bodies away,
 * notify any Explodable components in range, then remove itself and spawn an explosion effect that
 * lasts two seconds. In the editor the radius is drawn as a magenta wire sphere.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExplosionBox : MonoBehaviour
{
    public float explosionRadius = 2f;
    public float explosionPower = 5000f;
    public float explodingVelocityThreshold = 3f;
    public SpriteRenderer tntBox;
    public SpriteRenderer tntSign;
    public Vector2 colliderEdge;
    public GameObject explosionPrefab;

    private Rigidbody2D physicalBody;
    /// <summary>
    /// Set on the first Explode call so later calls return at once, for example when another hit or
    /// an explosion event reaches this box again before its deferred Destroy runs.
    /// </summary>
    private bool exploding;
    private bool drawGizmos = true;

    private void Awake()
    {
        physicalBody = GetComponent<Rigidbody2D>();
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.gameObject.layer == GameData.BULLET_LAYER ||  collision.relativeVelocity.magnitude >= explodingVelocityThreshold)
        {
            Explode();
        }
    }

    public void Explode()
    {
        if(exploding)
        {
            return;
        }

        AudioController.instance.Play("snd_tnt");
        exploding = true;

        // The circle also returns this box's own collider; its offset from the centre is zero, so
        // it receives no force.
        Collider2D[] collidersArray = Physics2D.OverlapCircleAll(transform.position, explosionRadius);
        foreach(Collider2D collider in collidersArray)
        {
            if (IsObjectAffectedByExplosion(collider.gameObject))
            {
                Rigidbody2D rigidbody = collider.GetComponent<Rigidbody2D>();
                if (rigidbody != null)
                {
                    // The offset is not normalized, so force grows with distance: with power 5000,
                    // a body 0.5 units away gets 2500 and one 2 units away gets 10000.
                    rigidbody.AddForce((collider.transform.position - transform.position) * explosionPower);
                }
            }

            // Runs for every collider in range, bullets included, unlike the force above.
            ExecuteSpecialBehaviourOnExplosion(collider.gameObject);

           
        }

        // Destroy is deferred to the end of the frame, so SpawnExplosion can still read this box's
        // position.
        Destroy(gameObject);
        SpawnExplosion();
    }

    private bool IsObjectAffectedByExplosion(GameObject gameObject)
    {
        return gameObject.layer != GameData.BULLET_LAYER;
    }

    private void ExecuteSpecialBehaviourOnExplosion(GameObject gameObject)
    {
        Explodable explodable = gameObject.GetComponent<Explodable>();
        if (explodable != null)
        {
            explodable.OnExplosion();
        }
    }

    void OnDrawGizmos()
    {
        if (drawGizmos)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireSphere(transform.position, explosionRadius);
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

    private void SpawnExplosion()
    {
        if(explosionPrefab == null)
        {
            return;
        }

        GameObject explosionGO = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        Destroy(explosionGO, 2f);
    }
}
