/*
 * Data-only trigger configs, each a subclass of an abstract base whose triggerType selects it.
 * Every kind repeats delay and interruptTypes, then adds the condition and action lists, repeat
 * settings, search settings and critical values that its trigger needs.
 */
using mud.combat.condition;

namespace mud.combat.trigger
{
    /// <summary>
    /// Base for trigger configs; triggerType selects the concrete class.
    /// </summary>
    public abstract class ITriggerConfig
    {
        public TriggerType triggerType;
    }

    /// <summary>
    /// Timer triggers carry no actions or conditions, only the delay and interrupt types.
    /// </summary>
    public class TimerTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
    }

    /// <summary>
    /// Single triggers have actions but no conditions.
    /// </summary>
    public class SingleTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public IActionConfig[] actions;
    }

    public class SingleCriticalTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public IActionConfig[] actions;
        public int[] criticals;
        public float interval;
    }

    /// <summary>
    /// target, searchType and conditions appear on the region-searching kinds;
    /// RegionRandomCriticalTriggerConfig has searchType but no target flag.
    /// </summary>
    public class RegionTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public bool target;
        public SearchType searchType;
        public IConditionConfig[] conditions;
        public IActionConfig[] actions;
    }

    /// <summary>
    /// ROT and RROT add repeatRate and repeatCount, while RROT and RegionRandom also add
    /// searchCount.
    /// </summary>
    public class ROTTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public float repeatRate;
        public int repeatCount;
        public bool target;
        public SearchType searchType;
        public IConditionConfig[] conditions;
        public IActionConfig[] actions;
    }

    public class RegionRandomTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public bool target;
        public SearchType searchType;
        public int searchCount;
        public IConditionConfig[] conditions;
        public IActionConfig[] actions;
    }

    public class RegionRandomCriticalTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public SearchType searchType;
        public int[] criticals;
        public IConditionConfig[] conditions;
        public IActionConfig[] actions;
    }

    public class RROTTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public float repeatRate;
        public int repeatCount;
        public bool target;
        public SearchType searchType;
        public int searchCount;
        public IConditionConfig[] conditions;
        public IActionConfig[] actions;
    }

    /// <summary>
    /// Lightning chain and fatal bonds configs split their actions into two lists, with conditions
    /// only for the second list; lightning chain also has a decay value per list.
    /// </summary>
    public class LightningChainTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public float repeatRate;
        public int repeatCount;
        public bool target;
        public SearchType searchType;
        public IActionConfig[] actions1;
        public IActionConfig[] actions2;
        public IConditionConfig[] conditions2;
        public float decay1;
        public float decay2;
    }

    /// <summary>
    /// Has repeatCount but no repeatRate.
    /// </summary>
    public class FatalBondsTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public int repeatCount;
        public bool target;
        public SearchType searchType;
        public IActionConfig[] actions1;
        public IActionConfig[] actions2;
        public IConditionConfig[] conditions2;
    }

    /// <summary>
    /// Break triggers have conditions and actions but no search settings.
    /// </summary>
    public class BreakTriggerConfig : ITriggerConfig
    {
        public float delay;
        public int interruptTypes;
        public IConditionConfig[] conditions;
        public IActionConfig[] actions;
    }
}
