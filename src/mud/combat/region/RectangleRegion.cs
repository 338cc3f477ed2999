/*
 * Tests whether a point lies in a rectangle on the x-z plane. The rectangle starts offset units
 * ahead of the center along the direction, runs height units forward, and is width units wide,
 * centered on that line.
 */
using UnityEngine;

namespace mud.combat.region
{
    public class RectangleRegion : IRegion
    {
        public float offset;
        public float height;
        public float width;

        public RectangleRegion(IRegionConfig config)
        {
            RectangleRegionConfig rrc = (RectangleRegionConfig)config;
            this.regionType = RegionType.RECTANGLE;
            this.offset = rrc.offset;
            this.height = rrc.height;
            this.width = rrc.width;
        }

        public override bool Overlaps(Vector3 center, Vector3 direction, Vector3 position)
        {
            direction.Normalize();
            // Y is dropped and the direction normalized again, so a tilted direction keeps the full
            // forward extent; a direction of (0.6, 0.8, 0) yields 1 unit per unit of offset.
            direction.y = 0;
            direction.Normalize();
            Vector3 start = center + direction * this.offset;
            Vector3 end = center + direction * (this.offset + this.height);
            // Left and right are the direction turned a quarter turn about the y axis. The corners
            // are passed as C, D, B, A, which goes around the rectangle.
            Vector3 left = Quaternion.Euler(0, -90, 0) * direction;
            Vector3 right = Quaternion.Euler(0, 90, 0) * direction;
            Vector3 A = start + left * this.width * 0.5f;
            Vector3 B = start + right * this.width * 0.5f;
            Vector3 C = end + left * this.width * 0.5f;
            Vector3 D = end + right * this.width * 0.5f;
            return Overlaps(C, D, B, A, position);
        }

        private float Multiply(Vector3 p1, Vector3 p2, Vector3 p)
        {
            return ((p1.x - p.x) * (p2.z - p.z) - (p2.x - p.x) * (p1.z - p.z));
        }
        
        private bool Overlaps(Vector3 A, Vector3 B, Vector3 C, Vector3 D, Vector3 P)
        {
            // Each product compares the point's side against two opposite edges. A product at or
            // below zero puts the point between those edges, so points on the border count as
            // inside.
            return Multiply(P, A, B) * Multiply(P, D, C) <= 0 && Multiply(P, D, A) * Multiply(P, C, B) <= 0;
        }
    }
}
