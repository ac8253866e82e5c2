/*
 * Returns a pooled particle effect to its pool once it finishes. OnEnable plays the system on each
 * spawn, and Update checks every other frame whether any particles are left, despawning the object
 * when none are.
 */
using UnityEngine;
using HellTap.PoolKit;

public class ParticleSystemAutoDestroy : MonoBehaviour
{
       private ParticleSystem particleSystem;
       private Pool particlePool;

       void Start()
   {
       particlePool = PoolKit.GetPool("ParticlePool");
   }

   // Update is called once per frame
   void Update()
   {
       if (Time.frameCount % 2 == 0 && particleSystem && !particleSystem.IsAlive())  {
           particlePool.Despawn(this.transform.gameObject);
       }
   }

   private void OnEnable()
   {
       if(particleSystem == null)   {
           particleSystem = GetComponent<ParticleSystem>();
       }
       if(particleSystem != null) {
           particleSystem.Play();
       }
   }

   private void OnDisable()
   {
       if(particleSystem != null) {
           particleSystem = GetComponent<ParticleSystem>();
           particleSystem.Stop();
       }
   }
}
