using UnityEngine;

namespace mud.combat.region
{
    /// <summary>
    /// Tests whether a position lies on the segment that starts offset units along the facing
    /// direction and runs for length units, using only x and z.
    /// </summary>
    public class LineRegion : IRegion
    {
        private float offset;
        private float length;

        public LineRegion(IRegionConfig config)
        {
            LineRegionConfig lrc = (LineRegionConfig)config;
            this.regionType = RegionType.LINE;
            this.offset = lrc.offset;
            this.length = lrc.length;
        }

        public override bool Overlaps(Vector3 center, Vector3 direction, Vector3 position)
        {   
            // Direction must be unit length on the x-z plane so offset and length are distances in
            // world units.
            direction.y = 0;
            direction.Normalize();
            Vector3 start = center + direction * this.offset;
            Vector3 end = center + direction * (this.offset + this.length);
            return OnSegment(position, start, end);
        }

        private bool OnLine(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ar = p - a;
            Vector3 ab = b - a;

            // Magnitude of the 2D cross product on the x-z plane: the distance of a from the line
            // through b and p, times the length of b to p. Within 0.001 of the line counts as on
            // it, so float rounding does not reject a point on the segment.
            float s = Mathf.Abs(ar.x * ab.z - ab.x * ar.z);
            float dx = ar.x - ab.x, dz = ar.z - ab.z;

            return s <= 0.001f * Mathf.Sqrt(dx * dx + dz * dz);
        }

        /// <summary>
        /// Axis-aligned bounding box of a and b on x and z; combined with collinearity this limits
        /// the point to the segment itself.
        /// </summary>
        private bool InRectangle(Vector3 p, Vector3 a, Vector3 b)
        {
            return Mathf.Min(a.x, b.x) <= p.x && p.x <= Mathf.Max(a.x, b.x)
            && Mathf.Min(a.z, b.z) <= p.z && p.z <= Mathf.Max(a.z, b.z);
        }

        private bool OnSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            return OnLine(p, a, b) && InRectangle(p, a, b);
        }
    }
}
