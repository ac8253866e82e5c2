/*
 * Decides what a player projectile does on collision, based on the tag of the object it hits. Six
 * positional tags each have a y band where the projectile passes without counting as a hit:
 * 1.5–3.5, 5.5–7.5 or 9.5–11.5. Outside that band it counts as a hit. Block, Obstacle, Enemy and
 * ShootableObstacle count as a hit at any height, and ShootableObstacle also takes damage. A hit
 * spawns particles and returns the projectile to its pool only when the other object is on the
 * "Towers" or "Enemy" layer.
 */
using UnityEngine;
using HellTap.PoolKit;

public class PlayerBulletCollisionController : MonoBehaviour {

    Pool particlePool;
    Pool projectilePool;

    // Use this for initialization
    void Start () {
        // Both pools are looked up by name once and reused for every collision.
        particlePool = PoolKit.GetPool("ParticlePool");

        projectilePool = PoolKit.GetPool("ProjectilePool");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision col)
    {
        
        // Tags not listed in the switch leave this false, so the collision has no effect.
        bool hitObject = false;
        
        switch (col.gameObject.tag)
        {
            case "LH":
                {
                    // The bounds are exclusive. For example, y 2.0 passes, while y 1.5, 3.5 or 4.0
                    // counts as a hit.
                    if (transform.position.y > 1.5f && transform.position.y < 3.5f)
                    {

                    }
                    else
                    {
                        hitObject = true;
                    }
                    break;
                }
            case "LV":
                {
                    
                        if (transform.position.y > 1.5f && transform.position.y < 3.5f)
                        {

                        }
                        else
                        {
                            hitObject = true;
                        }
                    break;
                }

            case "MH":
                {
                    if (transform.position.y > 5.5f && transform.position.y < 7.5f)
                    {
                        
                    }
                    else
                    {
                        hitObject = true;
                    }
                    break;
                }
            case "MV":
                {
                    if (transform.position.y > 5.5f && transform.position.y < 7.5f)
                    {
                        
                    }
                    else
                    {
                        hitObject = true;
                    }
                    break;
                }

            case "UH":
                {
                    if (transform.position.y > 9.5f && transform.position.y < 11.5f)
                    {
                        
                    }
                    else
                    {
                        hitObject = true;
                    }
                    break;
                }

            case "UV":
                {
                    if (transform.position.y > 9.5f && transform.position.y < 11.5f)
                    {

                    }
                    else
                    {
                        hitObject = true;
                    }
                    break;
                }



            //NON POSITIONAL OBJECTS
                case "Block":
                {
                    hitObject = true;
                    break;
                }

            case "Obstacle":
                {
                    hitObject = true;
                    break;
                }
            case "Enemy":
                {
                    hitObject = true;
                    break;
                }
            case "ShootableObstacle":
                {
                    // Damage is dealt whatever the layer check below decides.
                    col.gameObject.GetComponent<ShootableBlockController>().DealDamage();
                    hitObject = true;
                    break;
                }
            
        }

        if (hitObject)
        {
            // A hit on an object on any other layer leaves the projectile in play. Layer indices
            // are resolved by name on every collision.
            if(col.gameObject.layer == LayerMask.NameToLayer("Towers") || col.gameObject.layer == LayerMask.NameToLayer("Enemy"))
            {
                // Particles spawn at the projectile's position with no rotation and no parent,
                // before the projectile is despawned.
                particlePool.Spawn("BulletHitParticles", transform.position, Quaternion.identity, null);
                projectilePool.Despawn(this.gameObject);
            }
            
        }
        


    }
}
