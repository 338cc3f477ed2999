/*
 * Data-only region configs: an abstract base whose regionType selects the concrete class, and one
 * subclass per shape holding its measurements.
 */
namespace mud.combat.region
{
    /// <summary>
    /// Base for region configs; regionType selects the concrete class.
    /// </summary>
    public abstract class IRegionConfig
    {
        public RegionType regionType;
    }

    /// <summary>
    /// Single and map regions have no fields; their regionType is all they carry.
    /// </summary>
    public class SingleRegionConfig : IRegionConfig
    {
    }

    public class MapRegionConfig : IRegionConfig
    {
    }

    public class LineRegionConfig : IRegionConfig
    {
        public float offset;
        public float length;
    }

    public class RectangleRegionConfig : IRegionConfig
    {
        public float offset;
        public float height;
        public float width;
    }

    public class SectorRegionConfig : IRegionConfig
    {
        public float offset;
        public float radius;
        public float angle;
    }

    public class CircleRegionConfig : IRegionConfig
    {
        public float offset;
        public float radius;
    }
}
