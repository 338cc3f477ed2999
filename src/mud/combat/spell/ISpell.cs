/*
 * Base for spells. It has a type tag, a step method that returns true when finished, an event
 * handler, and the caster, target, position, direction and level the spell acts with.
 */
using UnityEngine;

namespace mud.combat.spell
{
	public abstract class ISpell
	{
		public SpellType spellType;
		
		public abstract bool Excute();
        public abstract bool OnEvent(IEvent e);

        public abstract mud.combat.agent.IAgent Attacker { get; set; }
        public abstract mud.combat.agent.IAgent Attackee { get; set; }
        public abstract Vector3 Position { get; set; }
        public abstract Vector3 Direction { get; set; }
        public abstract int Level { get; set; }
	}
}
