/*
 * Turns a hostage into a ragdoll when a bullet hits its trigger, a collision is hard enough, or an
 * explosion reaches it, and raises GameActions.OnHostageDie the first time any of these happens.
 * The trigger's bullet event is wired in Awake; isDead keeps the death event to one raise even
 * though the ragdoll can be enabled again.
 */
using UnityEngine;

public class HostageController : MonoBehaviour {

    private const float hitForce = 100f;
    private const int fallingVelocityMultipler = 1;

    [Header("Hostage Variables")]
    [SerializeField] private float killHostageVelocityThreshold = 4f;

    [Header("Hostage Panels")]
    [SerializeField] private EnemyTriggerCollider triggerCollider;
    [SerializeField] private Ragdoll2D ragdoll;
    [SerializeField] private WoundsManager woundsManager;

    private bool isDead;

    private void Awake() {
        triggerCollider.OnBulletHitEnemyTrigger += OnBulletHit;
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        // Impacts slower than killHostageVelocityThreshold, 4 by default, are ignored; faster ones
        // add wounds every time but push the body only on the impact that first enables the
        // ragdoll.
        if (collision.relativeVelocity.magnitude >= killHostageVelocityThreshold) {
            if (!ragdoll.RagdollEnabled) {
                EnableRagdoll();
                ragdoll.ApplyRootVelocity(fallingVelocityMultipler * collision.relativeVelocity.magnitude * collision.contacts[0].normal);
            }
            woundsManager.EnableWounds();
        }
    }

    private void EnableRagdoll() {
        ragdoll.EnableRagdoll();
        OnDead();
    }

    private void OnDead() {
        if (isDead) {
            return;
        }

        isDead = true;
        GameActions.OnHostageDie.Rise();
    }

    private void OnBulletHit(Collider2D bulletCollider) {
        Vector2 hitForceVector = bulletCollider.GetComponent<Rigidbody2D>().velocity.normalized * hitForce;
        Vector2 localPosition = transform.InverseTransformPoint(bulletCollider.transform.position);
        EnableRagdoll();
        ragdoll.AddForceAtPosition(hitForceVector, localPosition);
    }

    public void OnExplosion() {
        EnableRagdoll();
        EnableWounds();
    }

    private void EnableWounds() {
        woundsManager.EnableWounds();
    }

}
