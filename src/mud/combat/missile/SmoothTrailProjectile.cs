/*
 * Wraps a smooth trail effect as a missile projectile. Play activates its object and enables
 * emission, and Pause disables emission and deactivates the object. Destory clears the trail's
 * system before the transform is destroyed.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.missile
{
	public class SmoothTrailProjectile : IProjectile
	{
		private PigeonCoopToolkit.Effects.Trails.SmoothTrail smoothTrail;
		
		public SmoothTrailProjectile(IProjectileConfig config)
		{
			SmoothTrailProjectileConfig pc = (SmoothTrailProjectileConfig)config;
			
			projectileType = ProjectileType.SMOOTHTRAIL;
			transform = CombatReflection.Reflect(pc.buffname);
			gameObject = transform.gameObject;
			smoothTrail = gameObject.GetComponent<PigeonCoopToolkit.Effects.Trails.SmoothTrail>();
			// Starts hidden; the owning missile plays it after the delay.
			Pause(true);
		}
		
		public override void Play(bool withChildren)
		{
			if (gameObject != null)
			{
				// The object is switched on before Emit is set, and Pause turns Emit off before
				// switching it off.
				gameObject.SetActive(true);
			}
			
			if (smoothTrail != null)
			{
				smoothTrail.Emit = true;
			}
		}
		
		public override void Pause(bool withChildren)
		{
			if (smoothTrail != null)
			{
				smoothTrail.Emit = false;
			}
			
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
		
		public override void Destory()
		{
			if (smoothTrail != null)
			{
				smoothTrail.ClearSystem(false);
			}

			CombatUtility.Destory(transform);
		}
	}
}
