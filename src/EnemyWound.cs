/*
 * Wound sprite that stays hidden until a bullet enters its trigger or EnableWound is called. It
 * then shows itself and spawns a random blood particle prefab at its position, which is destroyed
 * after two seconds. Reset, run when the component is added in the editor, makes sure a box
 * collider exists and is a trigger.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D), typeof(SpriteRenderer))]
public class EnemyWound : MonoBehaviour
{
    private SpriteRenderer woundRenderer;

    [SerializeField]
    private BloodPartcilesObject bloodPartciles;

    void Awake()
    {
        woundRenderer = GetComponent<SpriteRenderer>();
        woundRenderer.enabled = false;
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == GameData.BULLET_LAYER)
            EnableWound();
    }

    public void EnableWound()
    {
        // A wound that is already visible returns early, so blood spawns only once per wound.
        if (woundRenderer.enabled)
            return;

        woundRenderer.enabled = true;

        if (bloodPartciles != null)
        {
            var particles = Instantiate(bloodPartciles.GetRandomPrefab(), transform.position, Quaternion.identity);
            particles.Play(true);
            Destroy(particles.gameObject, 2);
        }
    }

    private void Reset()
    {
        var boxCollider = GetComponent<BoxCollider2D>();

        if (boxCollider == null)
            boxCollider = gameObject.AddComponent<BoxCollider2D>();

        boxCollider.isTrigger = true;
    }
}
