/*
 * Runs a spell as an ordered list of triggers built from its configuration, one trigger at a time.
 * Excute is called repeatedly. The current trigger's result decides whether to stay on it, move to
 * the next one or end the spell, and a true return means the spell is done. Setting the caster,
 * target, position, direction or level copies the value into every trigger. Every event is passed
 * on to all triggers after the spell handles it.
 */
using UnityEngine;
using mud.combat.trigger;

namespace mud.combat.spell
{
    public class CommonSpell : ISpell
    {
        private float interrupt;
        private int interruptTypes;
        private mud.combat.agent.IAgent attacker;
        private mud.combat.agent.IAgent attackee;
        private Vector3 position;
        private Vector3 direction;
        private int level;
        private ITrigger[] triggers;
        private int index;
        private TriggerResult triggerResult;

        public CommonSpell(ISpellConfig config)
        {
            CommonSpellConfig csc = (CommonSpellConfig)config;
            this.spellType = SpellType.COMMON;
            // The interrupt window is fixed at construction: interrupts count only until this real
            // time.
            this.interrupt = csc.interrupt + Time.realtimeSinceStartup;
            this.interruptTypes = csc.interruptTypes;
            this.index = 0;

            int count = csc.triggers.Length;

            this.triggers = new ITrigger[count];

            for (int i = 0; i < count; i++)
            {
                // Each trigger configuration is turned into a trigger object through
                // CombatReflection, in configuration order. Excute runs the triggers in this
                // order.
                this.triggers[i] = CombatReflection.Reflect(csc.triggers[i]);
            }

            this.attacker = null;
            this.attackee = null;
            this.position = Vector3.zero;
            this.direction = Vector3.zero;
            this.level = 0;
        }

        public override mud.combat.agent.IAgent Attacker
        {
            get { return this.attacker; }
            set 
            { 
                this.attacker = value;
                int count = this.triggers.Length;
                for (int i = 0; i < count; i++)
                {
                    this.triggers[i].Attacker = value;
                }
            }
        }

        public override mud.combat.agent.IAgent Attackee
        {
            get { return this.attackee; }
            set 
            { 
                this.attackee = value;
                int count = this.triggers.Length;
                for (int i = 0; i < count; i++)
                {
                    this.triggers[i].Attackee = value;
                }
            }
        }

        public override Vector3 Position
        {
            get { return this.position; }
            set 
            { 
                this.position = value;
                int count = this.triggers.Length;
                for (int i = 0; i < count; i++)
                {
                    this.triggers[i].Position = value;
                }
            }
        }

        public override Vector3 Direction
        {
            get { return this.direction; }
            set 
            { 
                this.direction = value;
                int count = this.triggers.Length;
                for (int i = 0; i < count; i++)
                {
                    this.triggers[i].Direction = value;
                }
            }
        }

        public override int Level
        {
            get { return this.level; }
            set 
            { 
                this.level = value;
                int count = this.triggers.Length;
                for (int i = 0; i < count; i++)
                {
                    this.triggers[i].Level = value;
                }
            }
        }

        public override bool Excute()
        {
            // INVALID and EXECUTING keep the index, so the same trigger runs again on the next
            // call. CONTINUE moves to the next trigger, and BREAK ends the spell at once.
            if (this.triggers != null && this.index < this.triggers.Length)
            {
                this.triggerResult = this.triggers[this.index].Execute();

                switch (triggerResult)
                {
                    case TriggerResult.INVALID:
                        break;
                    case TriggerResult.EXECUTING:
                        break;
                    case TriggerResult.CONTINUE:
                        this.index++;
                        break;
                    case TriggerResult.BREAK:
                        this.index = this.triggers.Length;
                        return true;
                    default:
                        break;
                }
                
            }
            // The spell is done once the index has passed the last trigger. A configuration with
            // no triggers is done on its first call.
            if (this.index == this.triggers.Length)
            {
                return true;
            }
            return false;
        }

        public override bool OnEvent(IEvent e)
        {
            EventType type = e.eventType;
            switch (type)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
                default:
                    break;
            }

            // Triggers receive the event after the spell's own handling, including triggers not
            // yet reached.
            int count = this.triggers.Length;
            for (int i = 0; i < count; i++)
            {
                this.triggers[i].OnEvent(e);
            }
            return true;
        }

        /// <summary>
        /// Death ends the spell but leaves the caster's cast times untouched, unlike interrupt and
        /// mission completion.
        /// </summary>
        private void OnDead(IEvent e)
        {
            this.index = this.triggers.Length;
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent ie = (InterruptEvent)e;
            // An interrupt ends the spell only if its type is in the configured set and it arrives
            // within the window. The caster's casting and backswing times are then set to positive
            // and negative infinity.
            if(this.interrupt >= Time.realtimeSinceStartup && 
                CombatUtility.CheckInterruptType(this.interruptTypes, (int)ie.interruptType))
            {
               this.index = this.triggers.Length;
                this.attacker.CastingTime = float.PositiveInfinity;
                this.attacker.BackswingTime = float.NegativeInfinity;
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            // Mission completion ends the spell in every case and resets the caster's cast times
            // the same way.
            this.index = this.triggers.Length;
            this.attacker.CastingTime = float.PositiveInfinity;
            this.attacker.BackswingTime = float.NegativeInfinity;
        }
    }
}
