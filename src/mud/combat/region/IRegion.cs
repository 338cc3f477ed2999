/*
 * Base for regions that answer whether a position lies inside them, given a center and a
 * direction.
 */
using UnityEngine;

namespace mud.combat.region
{
    public abstract class IRegion
	{
		public RegionType regionType;
		public abstract bool Overlaps(Vector3 center, Vector3 direction, Vector3 position);
		
		protected IRegion()
		{
		}
	}
}
