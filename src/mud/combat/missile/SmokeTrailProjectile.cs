/*
 * Wraps a smoke trail effect as a missile projectile. Play shows the object and starts emission,
 * and Pause stops emission and hides the object. Destory clears the trail's system and then
 * destroys the transform.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.missile
{
	public class SmokeTrailProjectile : IProjectile
	{
		private PigeonCoopToolkit.Effects.Trails.SmokeTrail smokeTrail;
		
		public SmokeTrailProjectile(IProjectileConfig config)
		{
			SmokeTrailProjectileConfig pc = (SmokeTrailProjectileConfig)config;
			
			projectileType = ProjectileType.SMOKETRAIL;
			transform = CombatReflection.Reflect(pc.buffname);
			gameObject = transform.gameObject;
			smokeTrail = gameObject.GetComponent<PigeonCoopToolkit.Effects.Trails.SmokeTrail>();
			// Created hidden; the owning missile calls Play once its delay has passed.
			Pause(true);
		}
		
		public override void Play(bool withChildren)
		{
			if (gameObject != null)
			{
				// Activation comes before emission here, and Pause undoes them in the opposite
				// order.
				gameObject.SetActive(true);
			}
			
			if (smokeTrail != null)
			{
				smokeTrail.Emit = true;
			}
		}
		
		public override void Pause(bool withChildren)
		{
			if (smokeTrail != null)
			{
				smokeTrail.Emit = false;
			}
			
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
		
		public override void Destory()
		{
			if (smokeTrail != null)
			{
				smokeTrail.ClearSystem(false);
			}
			
			CombatUtility.Destory(transform);
		}
	}
}
