/*
 * Counts down a wall's health on each bullet hit, shows the remaining value on a child TextMeshPro
 * label, and removes the wall with sound and particles when it reaches zero.
 */
using TMPro;
using UnityEngine;

public class DestructibleWall : MonoBehaviour
{
    private TextMeshPro text;

    public int wallHealth = 3;
    public GameObject destructionParticles;

    private void Awake() {
        text = GetComponentInChildren<TextMeshPro>();
        SetBoxHealthSprite();
    }

    /// <summary>
    /// Reruns Awake whenever an inspector value changes, so editing wallHealth updates the label in
    /// the editor.
    /// </summary>
    void OnValidate()
    {
        Awake();
    }

    private void OnCollisionEnter2D(Collision2D collision) 
    {
        if(collision.collider.gameObject.layer == GameData.BULLET_LAYER)
        {
            OnWallHit();
        }
    }

    private void OnWallHit()
    {
        AudioController.instance.Play("snd_hit_metal_box");

        // Only bullet hits reach here; with the default 3 the label reads 2, then 1, and the third
        // hit destroys the wall.
        wallHealth--;
        if (wallHealth <= 0)
        {
            DestroyWall();
        }
        else
        {
            SetBoxHealthSprite();
        }
    }

    public void DestroyWall()
    {
        AudioController.instance.Play("snd_hit_metal_box_destroy");

        if (destructionParticles != null)
        {
            GameObject particlesGO = Instantiate(destructionParticles, transform.position, Quaternion.identity);
            Destroy(particlesGO, 2f);
        }
        Destroy(gameObject);
    }

    private void SetBoxHealthSprite()
    {
        MeshRenderer meshRenderer = GetComponentInChildren<MeshRenderer>();
        meshRenderer.sortingOrder = 50;

        text.text = wallHealth.ToString();
    }
}
