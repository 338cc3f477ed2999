/*
 * A collision record for the physics system: a shape that follows an optional transform, plus
 * team, entity type and a hit callback.
 */
using UnityEngine;

namespace mud.combat.physics
{
	public class Collider
	{
		public Transform transform;
		public IShape shape;

		public ulong key;
		/// <summary>
		/// Set from the callback's return value; once true, the manager skips every pair involving
		/// this collider.
		/// </summary>
		public bool collider;
		public int teamID;
		public EntityType entityType;
		public OnCollision onCollision;

		public Collider()
		{
		}
		
		public void Update()
		{
			if (transform != null)
			{
				shape.Position = transform.position;
			}
		}
	}
}
