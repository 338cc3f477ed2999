using mud.combat.layout;
using mud.combat.region;

namespace mud.combat.condition
{
    /// <summary>
    /// Base for condition configs; conditionType selects the concrete class.
    /// </summary>
    public abstract class IConditionConfig
    {
        public ConditionType conditionType;
    }

    public class RegionConditionConfig : IConditionConfig
    {
        public ConditionSearchType conditionSearchType;
        public IRegionConfig region;
        public ILayoutConfig layout;
    }

    public class LevelFightConditionConfig : IConditionConfig
    {
    }
}
