/*
 * Decides from a fixed table which entity-type pairs may collide, indexed by the enum values in
 * call order.
 */
using UnityEngine;

namespace mud.combat.physics
{
	public static class EntityExclusion
	{
		private static readonly int[,] exclusion = { { 0, 0, 0, 0 }, { 0, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 1, 0, 0 } };
		
		public static bool Exclusion(EntityType from, EntityType to)
		{
			return exclusion[(int)from, (int)to] == 1;
		}
	}
}
