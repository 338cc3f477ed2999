/*
 * Wraps a particle effect as a missile projectile. It is shown by activating its object and
 * restarting the particles, and hidden by clearing them and deactivating the object.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.missile
{
	public class ParticleProjectile : IProjectile
	{
		private ParticleSystem particleSystem;

		public ParticleProjectile(IProjectileConfig config)
		{
			ParticleProjectileConfig pc = (ParticleProjectileConfig)config;
			
			projectileType = ProjectileType.PARTICLE;
			transform = CombatReflection.Reflect(pc.buffname);
			gameObject = transform.gameObject;
			particleSystem = gameObject.particleSystem;
			// Projectiles start hidden until the owning missile plays them.
			Pause(true);
		}

		public override void Play(bool withChildren)
		{
			if (gameObject != null)
			{
				gameObject.SetActive(true);
			}
			
			if (particleSystem != null)
			{
				// Stopping before Play restarts the effect from the beginning each time it is
				// shown.
				particleSystem.Stop();
				particleSystem.Play(withChildren);
			}
		}

		public override void Pause(bool withChildren)
		{
			if (particleSystem != null)
			{
				// Clearing removes the live particles, so a later Play starts fresh rather than
				// resuming.
				particleSystem.Clear(withChildren);
			}
			
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
		
		public override void Destory()
		{
			CombatUtility.Destory(transform);
		}
	}
}
