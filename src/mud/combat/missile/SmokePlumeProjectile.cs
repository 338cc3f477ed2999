/*
 * Wraps a smoke plume effect as a missile projectile. Play activates its object and turns emission
 * on, and Pause turns emission off and deactivates it. Destory clears the effect's system before
 * destroying the transform.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.missile
{
	public class SmokePlumeProjectile : IProjectile
	{
		private PigeonCoopToolkit.Effects.Trails.SmokePlume smokePlume;
		
		public SmokePlumeProjectile(IProjectileConfig config)
		{
			SmokePlumeProjectileConfig pc = (SmokePlumeProjectileConfig)config;
			
			projectileType = ProjectileType.SMOKEPLUME;
			transform = CombatReflection.Reflect(pc.buffname);
			gameObject = transform.gameObject;
			smokePlume = gameObject.GetComponent<PigeonCoopToolkit.Effects.Trails.SmokePlume>();
			// Created hidden; the owning missile calls Play once its delay has passed.
			Pause(true);
		}
		
		public override void Play(bool withChildren)
		{
			if (gameObject != null)
			{
				// The object is activated before Emit is set, and Pause reverses that order.
				gameObject.SetActive(true);
			}
			
			if (smokePlume != null)
			{
				smokePlume.Emit = true;
			}
		}
		
		public override void Pause(bool withChildren)
		{
			if (smokePlume != null)
			{
				smokePlume.Emit = false;
			}
			
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
		
		public override void Destory()
		{
			if (smokePlume != null)
			{
				smokePlume.ClearSystem(false);
			}
			
			CombatUtility.Destory(transform);
		}
	}
}
