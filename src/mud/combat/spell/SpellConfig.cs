using mud.combat.trigger;

namespace mud.combat.spell
{
    /// <summary>
    /// Base for spell configs; spellType selects the concrete class.
    /// </summary>
    public abstract class ISpellConfig
    {
        public SpellType spellType;
    }

    public class CommonSpellConfig : ISpellConfig
    {
        public float interrupt;
        public int interruptTypes;
        public ITriggerConfig[] triggers;
    }
}
