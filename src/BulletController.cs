/*
 * Moves a pooled projectile forward and returns it to the projectile pool when its life runs out,
 * spawning a hit particle where it ends. OnEnable resets the lifetime on each spawn from the pool.
 * OnDisable clears the trail so a reused bullet draws no streak from its last position.
 */
using UnityEngine;
using HellTap.PoolKit;

public class BulletController : MonoBehaviour
{
    // Start is called before the first frame update
    private TrailRenderer trailRenderer;
    new Collider collider;
    private Pool particlePool;
    private Pool projectilePool;
    public float bulletSpeed = 1.0f;
    public float bulletLifeSpan = 0.5f;
    private float bulletLifeTime = 0.5f;
    void Start()
    {
        particlePool = PoolKit.GetPool("ParticlePool");
        projectilePool = PoolKit.GetPool("ProjectilePool");
        collider = GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        bulletLifeTime -= Time.deltaTime;
        if(bulletLifeTime <= 0)    {
            particlePool.Spawn("BulletHitParticles", transform.position, Quaternion.identity);
			projectilePool.Despawn(this.gameObject);
        }
    }

    void OnCollisionEnter(Collision coll)
    {
    }

    void FixedUpdate()
    {
        // Moves along local z at 10 × bulletSpeed units per second; Time.deltaTime inside
        // FixedUpdate gives the fixed step.
        transform.Translate(new Vector3(0, 0, 10) * Time.deltaTime * bulletSpeed);
    }

    void OnEnable()
    {
        if(trailRenderer == null) {
            trailRenderer = GetComponent<TrailRenderer>();
        }
        bulletLifeTime = bulletLifeSpan;
    }

    void OnDisable()
    {
        trailRenderer.Clear();
    }
}
