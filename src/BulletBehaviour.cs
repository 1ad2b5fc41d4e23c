/*
 * Runs a fired bullet. Awake records the spawn time and increments the shared BULLETS_EXISTS
 * counter, and ShootBullet sets the first velocity. FixedUpdate then rescales the velocity to
 * bulletSpeed, so bounces never change its speed. Each collision plays a ricochet sound and spawns
 * hit particles. The bullet is destroyed on its twentieth collision, on its third collision after
 * DESTROY_BULLETS is set, or once it is more than 15 units from the world origin. OnDestroy
 * decrements the counter and raises OnBulletDestroyed.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour
{
    public static int BULLETS_EXISTS = 0;
    public static bool DESTROY_BULLETS = false;

    const int AFTER_DESTROY_HITS = 2;

    int bulletCollisionsLimit = 20;

    public Rigidbody2D PhysicalBody
    {
        get
        {
            if (physicalBody == null)
                return GetComponent<Rigidbody2D>();
            return physicalBody;
        }
        set
        {
            physicalBody = value;
        }
    }

    public float CreationTime
    {
        get
        {
            return creationTime;
        }

        set
        {
            creationTime = value;
        }
    }

    public static float bulletSpeed = 25;

    private Rigidbody2D physicalBody;

    int bulletCollisionsCount;
    int afterDestroyColisions;

    [SerializeField]
    private GameObject bulletHitParticles;

    float creationTime;

    private void Awake()
    {
        PhysicalBody = GetComponent<Rigidbody2D>();
        CreationTime = Time.time;
        BULLETS_EXISTS++;
    }

    public void ShootBullet(Vector2 direction)
    {
        PhysicalBody.velocity = direction * bulletSpeed;
    }

    private void Update()
    {
        if ((transform.position - Vector3.zero).magnitude > 15)
            Destroy(gameObject);
    }

    private void FixedUpdate()
    {
        if (PhysicalBody.velocity.magnitude != bulletSpeed)
            PhysicalBody.velocity = PhysicalBody.velocity.normalized * bulletSpeed;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Integer Random.Range excludes its upper bound, so soundID is 1 or 2.
        int soundID = Random.Range(1, 3);
        AudioController.instance.Play("snd_ricochet_" + soundID);
        bulletCollisionsCount++;

        if(DESTROY_BULLETS)
        {
            afterDestroyColisions++;
        }

        // Destroy takes effect only at the end of the frame, so the hit particles below still
        // spawn on the final collision.
        if (bulletCollisionsCount == bulletCollisionsLimit || afterDestroyColisions > AFTER_DESTROY_HITS)
            Destroy(gameObject);

        ContactPoint2D contact = collision.contacts[0];
        Instantiate(bulletHitParticles, contact.point, Quaternion.LookRotation(contact.normal, Vector3.right));
    }

    private void OnDestroy()
    {
        BULLETS_EXISTS--;
        GameActions.OnBulletDestroyed.Rise();
    }
}
