/*
 * Base type for auras. AuraManager compares the public auraType, auraID and modifier fields to
 * find duplicates, while Preload, Excute, Remove and OnEvent carry each aura's lifecycle. Excute
 * returning true means the aura is finished.
 */
using mud.combat.agent;
using mud.combat.modifier;
using mud.combat.trigger;
using mud.combat.utility;
using mud.utility;


namespace mud.combat.aura
{
    public abstract class IAura
    {
        public int auraID;
        public AuraType auraType;

        public int modifierID;
        public Modifier modifier;

        public abstract IAgent Owner { get; set; }
        public abstract IAgent Attacker { get; set; }
        public abstract IAgent Attackee { get; set; }
        public abstract int Level { get; set; }

        public abstract void Preload();
        public abstract bool Excute();
        public abstract void Remove(bool soft);
        public abstract void OnEvent(IEvent e);
    }
}
