/*
 * A circular area placed relative to a center and a direction, tested on the ground plane.
 */
using UnityEngine;

namespace mud.combat.region
{
    public class CircleRegion : IRegion
	{
		public float offset;
		public float radius;
		
		public CircleRegion(IRegionConfig config)
		{
			CircleRegionConfig cc = (CircleRegionConfig)config;
			
			regionType = RegionType.CIRCLE;
			offset = cc.offset;
			// Stored squared so Overlaps can compare squared distances; radius 3 is kept as 9.
			radius = cc.radius * cc.radius;
		}
		
		public override bool Overlaps(Vector3 center, Vector3 direction, Vector3 position)
		{
			// The circle's center lies offset units along direction from center when direction has
			// unit length, and the point's height is ignored.
			Vector3 offsetPosition = center + direction * offset;
			Vector3 delta = position - offsetPosition;
			delta.y = 0;
			return delta.sqrMagnitude <= radius;
		}
	}
}
