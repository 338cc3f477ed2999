/*
 * A region that accepts any position, whatever the center and direction. Its configuration is not
 * read.
 */
using UnityEngine;

namespace mud.combat.region
{
    public class SingleRegion : IRegion
    {
        public SingleRegion(IRegionConfig config)
        {
            this.regionType = RegionType.SINGLE;
        }

        public override bool Overlaps(Vector3 center, Vector3 direction, Vector3 position)
        {
            return true;
        }
    }
}
