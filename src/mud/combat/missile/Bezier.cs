using UnityEngine;

namespace mud.combat.missile
{
    /// <summary>
    /// A cubic curve from P0 to P3. P1 and P2 are held as offsets: the inner control points are
    /// P0 + P1 and P3 + P2.
    /// </summary>
    public class Bezier
    {
        public Vector3 P0;
        public Vector3 P1;
        public Vector3 P2;
        public Vector3 P3;

        public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            P0 = p0;
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        public Vector3 Evaluate(float t)
        {
            float u = 1.0f - t;
            return u * u * u * P0 + 3.0f * u * u * t * (P0 + P1) + 3.0f * u * t * t * (P3 + P2) + t * t * t * P3;
        }
    }

    public static class BezierUtility
    {
        /// <summary>
        /// The two inner control points of a curve from a to c bent toward b: each end moves toward
        /// b by scale (2/3 gives the quadratic curve through a, b, c).
        /// </summary>
        public static Vector3[] Slerp(Vector3 a, Vector3 b, Vector3 c, float scale)
        {
            return new Vector3[] { a + (b - a) * scale, c + (b - c) * scale };
        }
    }
}
