/*
 * Plays the glass-hit sound for any hit from the bullet layer, or for other hits with relative
 * speed above 4.
 */
using UnityEngine;

public class BulletproofGlassBehaviour : MonoBehaviour {
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.layer.Equals(GameData.BULLET_LAYER)) {
            AudioController.instance.Play("snd_hit_glass");
        } else if (collision.relativeVelocity.magnitude > 4f) {
            AudioController.instance.Play("snd_hit_glass");
        }
	}
}
