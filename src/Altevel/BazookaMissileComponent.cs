/*
 * Missile bullet that emits smoke from the moment it is enabled until it explodes.
 */
using UnityEngine;

namespace Altevel
{
    public class BazookaMissileComponent : ExplosiveBulletComponent 
    {
        public ParticleSystem SmokeParticleSystem;

        protected override void OnEnable()
        {
            base.OnEnable();
            SmokeParticleSystem.enableEmission = true;
        }

	    protected override void Explode()
	    {
		    base.Explode();
		    // Emission stops only after the base explosion has run.
		    SmokeParticleSystem.enableEmission = false;
        }
    }
}
