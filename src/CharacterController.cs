/*
 * Player character. The aim callbacks rotate the arm toward a pointer position, and OnAimEnd
 * spawns a bullet at shootPoint and fires it along the aim direction. Damage comes from hard
 * collisions, explosions and bullets entering bulletTrigger, and each one goes through
 * CharacterLifes, which can refuse it during its cooldown. Blood is shown only when a life is
 * actually lost.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    [Header("Character Variables")]
    [SerializeField]
    private float killEnemyVelocityThreshold = 4f;
    private float bulletSpeed = 25f;

    [Header("Character Components")]
    public GameObject bulletPrefab;
    private GameObject loadedBullet;
    const float MIN_BULLET_LIFE_TIME = 0.02f;

    public BulletTrigger bulletTrigger;
    public CharacterLifes characterLifes;
    public GunFireParticles gunParticles;
    public ParticleSystem bloodParticles;

    [Header("Character Transforms")]
    public Transform shootPoint;
    public Transform armTransform;

    void Awake()
    {
        bulletTrigger.OnTriggerActive.AddListener(OnBulletHit);
    }

    public void ShootBullet(Vector2 direction)
    {
        SpawnBullet();
        if (loadedBullet)
        {
            loadedBullet.GetComponent<BulletBehaviour>().ShootBullet(direction);
            GameActions.OnPlayerShoot.Rise();

            if(gunParticles != null)
            {
                gunParticles.OnShoot();
            }
        }
    }

    public void OnAimBegin(Vector3 position)
    {
        AudioController.instance.Play("snd_start_aiming");
        UpdateArm(position);
    }

    public void OnAimUpdate(Vector3 position)
    {
        UpdateArm(position);
    }

    public void OnAimEnd(Vector3 position)
    {
        UpdateArm(position);
        ShootBullet(GetShootDirection(position).normalized);
    }

    private void SpawnBullet()
    {
        loadedBullet = Instantiate(bulletPrefab);
        loadedBullet.transform.position = shootPoint.position;
    }

    private void UpdateArm(Vector3 lookAt)
    {
        var dir = GetShootDirection(lookAt);
        // The angle is measured from straight down about the z axis, so aiming straight right,
        // direction (2,0,0), gives +90 degrees.
        float angle = Vector3.SignedAngle(Vector3.down, dir, Vector3.forward);
        armTransform.rotation = Quaternion.Euler(0, 0, angle);
    }

    Vector3 GetShootDirection(Vector3 lookAt)
    {
        Vector3 origin = armTransform.position;
        // Moves the target onto a point 2 units from the arm pivot, then subtracts the pivot,
        // which gives a direction of length 2. For example, pivot (1,0,0) and target (11,0,0) give
        // (2,0,0); a target at the pivot gives zero.
        lookAt = origin + (lookAt - origin).normalized * 2;
        lookAt -= origin;
        return lookAt;
    }

    void OnLifeLost(Vector3 position)
    {
        if(characterLifes.OnLifeLost())
        {
            SpawnBlood(position);
        }
    }

    void SpawnBlood(Vector3 position)
    {
        bloodParticles.transform.position = position;
        bloodParticles.Play(true);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.relativeVelocity.magnitude < killEnemyVelocityThreshold) return;

        OnLifeLost(other.contacts[0].point);
    }

    public void OnExplosion()
    {
        OnLifeLost(transform.position + Vector3.up);
    }

    public void OnBulletHit(GameObject bullet)
    {
        // A bullet younger than 0.02 seconds is neither counted nor destroyed, so one just spawned
        // inside the player's own trigger passes through.
        if(Time.time - bullet.GetComponent<BulletBehaviour>().CreationTime < MIN_BULLET_LIFE_TIME)
        { 
            return;
        }

        OnLifeLost(bullet.transform.position);
        Destroy(bullet);
    }
}
