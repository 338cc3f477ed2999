/*
 * Wraps a trail effect as a missile projectile. Play activates its object and starts emission, and
 * Pause stops emission and deactivates the object. Destory clears the trail's system and then
 * destroys the transform.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.missile
{
	public class TrailProjectile : IProjectile
	{
		private PigeonCoopToolkit.Effects.Trails.Trail trail;
		
		public TrailProjectile(IProjectileConfig config)
		{
			TrailProjectileConfig pc = (TrailProjectileConfig)config;
			
			projectileType = ProjectileType.TRAIL;
			transform = CombatReflection.Reflect(pc.buffname);
			gameObject = transform.gameObject;
			trail = gameObject.GetComponent<PigeonCoopToolkit.Effects.Trails.Trail>();
			// Starts hidden until the owning missile plays it after its delay.
			Pause(true);
		}
		
		public override void Play(bool withChildren)
		{
			if (gameObject != null)
			{
				// Activation happens before Emit is turned on, and Pause reverses the order.
				gameObject.SetActive(true);
			}
			
			if (trail != null)
			{
				trail.Emit = true;
			}
		}
		
		public override void Pause(bool withChildren)
		{
			if (trail != null)
			{
				trail.Emit = false;
			}
			
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
		
		public override void Destory()
		{
			if (trail != null)
			{
				trail.ClearSystem(false);
			}
			
			CombatUtility.Destory(transform);
		}
	}
}
