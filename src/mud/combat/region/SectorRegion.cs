/*
 * Tests whether a point lies in a circular sector on the x-z plane. The apex sits offset units
 * ahead of the center along the direction, and the angle is read in radians.
 */
using UnityEngine;

namespace mud.combat.region
{
    public class SectorRegion : IRegion
    {
        private float offset;
        private float radius;
        private float angle;

        public SectorRegion(IRegionConfig config)
        {
            SectorRegionConfig src = (SectorRegionConfig)config;
            this.regionType = RegionType.SECTOR;
            this.offset = src.offset;
            // The squared radius and the cosine of half the angle are stored, so Overlaps compares
            // squares without taking a square root.
            this.radius = src.radius * src.radius;
            this.angle = Mathf.Cos(src.angle * 0.5f);
        }

        public override bool Overlaps(Vector3 center, Vector3 direction, Vector3 position)
        {
            direction.y = 0;
            direction.Normalize();
            Vector3 o = center + direction * this.offset;
            Vector3 op = position - o;
            op.y = 0;
            float distance = op.sqrMagnitude;
            if (distance > this.radius)
            {
                return false;
            }
            float dot = op.x * direction.x + op.z * direction.z;
            // Since dot equals distance times the cosine of the point's bearing, a 60-degree
            // half-angle stores 0.5. A point 45 degrees off the axis passes because 0.5 exceeds
            // 0.25. For sectors up to 180 degrees, the apex itself fails.
            if (dot >= 0 && this.angle >= 0)
            {
                return dot * dot > distance * this.angle * this.angle;
            }
            else if (dot < 0 && this.angle < 0)
            {
                return dot * dot < distance * this.angle * this.angle;
            }

            // In the remaining cases, a point behind the apex of a narrow sector is outside, and a
            // point ahead of it in a wide sector is inside.
            return dot >= 0;
        }
    }
}
