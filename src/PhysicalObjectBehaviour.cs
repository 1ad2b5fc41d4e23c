/*
 * Plays a metal impact sound for non-bullet hits with relative speed above 3.
 */
using UnityEngine;

public class PhysicalObjectBehaviour : MonoBehaviour
{
	private void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.gameObject.layer != GameData.BULLET_LAYER) {
			if (collision.relativeVelocity.magnitude > 3f) {
                AudioController.instance.Play("snd_metal_element_to_ground");
			}
		}
	}
}
