/*
 * Enemy lifecycle. The enemy ragdolls and dies when hit hard enough, when a bullet enters its
 * trigger collider, or when caught in an explosion. Each death path goes through EnableRagdoll and
 * then OnDead, where isDead makes sure the counter drop, the OnEnemyDie event and the death sound
 * happen only once. OnDestroy decrements the counter only for an enemy that never died.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Incremented in Awake and decremented once per enemy, in either OnDead or OnDestroy.
    /// </summary>
    public static int ENEMIES_ALIVE;

    [Header("Enemy Variables")]
    [SerializeField]
    private float killEnemyVelocityThreshold = 4f;

    private const float hitForce = 100;
    private const int fallingVelocityMultipler = 4;

    [Header("Enemy Panels")]
    [SerializeField]
    private EnemyTriggerCollider triggerCollider;
    [SerializeField]
    private Ragdoll2D ragdoll;
    [SerializeField]
    private WoundsManager woundsManager;

    private bool isDead;

    void Awake()
    {
        triggerCollider.OnBulletHitEnemyTrigger += OnBulletHitEnemy;
        ENEMIES_ALIVE++;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.relativeVelocity.magnitude >= killEnemyVelocityThreshold)
        {
            if (!ragdoll.RagdollEnabled)
            {
                EnableRagdoll();
                // Only the first hard impact launches the root, along the contact normal at four
                // times the impact speed; for example, a 5 unit/s impact gives 20 units/s.
                ragdoll.ApplyRootVelocity(collision.relativeVelocity.magnitude * fallingVelocityMultipler * collision.contacts[0].normal);
            }

            woundsManager.EnableWounds();
        }
    }

    private void EnableRagdoll()
    {
        ragdoll.EnableRagdoll();
        OnDead();
    }

    private void OnDead()
    {
        if (isDead)
            return;

        isDead = true;

        ENEMIES_ALIVE--;
        GameActions.OnEnemyDie.Rise();

        // The +1 offsets the exclusive upper bound, so any of snd_death_enemy_1 to N can be
        // picked.
        int dieSoundID = Random.Range(1, AudioController.instance.CalculateSoundCount("snd_death_enemy_") + 1);
        AudioController.instance.Play("snd_death_enemy_" + dieSoundID);
    }

    private void OnBulletHitEnemy(Collider2D bulletCollider)
    {
        Vector2 hitForceVector = bulletCollider.GetComponent<Rigidbody2D>().velocity.normalized * hitForce;
        Vector2 localPosition = transform.InverseTransformPoint(bulletCollider.transform.position);
        EnableRagdoll();
        ragdoll.AddForceAtPosition(hitForceVector, localPosition);
    }

    public void OnExplosion()
    {
        EnableRagdoll();
        EnableWounds();
    }

    private void EnableWounds()
    {
        woundsManager.EnableWounds();
    }

    private void OnDestroy()
    {
        if (!isDead)
            ENEMIES_ALIVE--;
    }
}
