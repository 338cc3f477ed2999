/*
 * A region that covers every position, whatever the center and direction. Its configuration is not
 * read.
 */
using UnityEngine;

namespace mud.combat.region
{
    public class MapRegion : IRegion
    {
        public MapRegion(IRegionConfig config)
        {
            this.regionType = RegionType.MAP;
        }

        public override bool Overlaps(Vector3 center, Vector3 direction, Vector3 position)
        {
            return true;
        }
    }
}
