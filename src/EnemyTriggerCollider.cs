/*
 * Passes colliders on the bullet layer to OnBulletHitEnemyTrigger, which EnemyController
 * subscribes to in Awake.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyTriggerCollider : MonoBehaviour
{
   public UnityAction<Collider2D> OnBulletHitEnemyTrigger;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (OnBulletHitEnemyTrigger != null && collider.gameObject.layer == GameData.BULLET_LAYER)
        {
            OnBulletHitEnemyTrigger.Invoke(collider);
        }
    }
}
