/*
 * Delivers one delayed damage hit from owner to the target agent. At START it builds the modifier
 * and rolls whether the hit lands. A miss is reported at once as a zero-value DamageEvent and the
 * buff ends. A hit waits out the delay and then applies the damage once in TRIGGER. The public
 * Decay factor scales the amount, and the static ModifierTypeToDamageType maps modifier kinds onto
 * damage kinds for events.
 */
using mud.combat;
using mud.combat.agent;
using mud.combat.effect;
using mud.combat.modifier;

using UnityEngine;

namespace mud.combat.buff
{
    public class DamageBuff : IBuff
    {
        // attribute
        private BuffState buffState;
        private float delay;
        private int interruptTypes;
        private int modifierID;

        /// <summary>
        /// Fraction removed from the damage: 0 keeps it all, and 0.3 turns 100 into 70. It starts
        /// at 0 and changes only through Decay, so it must be set before TRIGGER to have any
        /// effect.
        /// </summary>
        private float decay;

        private Modifier modifier;

        private float timeout;

        // environment
        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        /// <summary>
        /// Throws InvalidCastException unless config is a DamageBuffConfig.
        /// </summary>
        public DamageBuff(IBuffConfig config)
        {
            DamageBuffConfig MyConfig = (DamageBuffConfig)config;

            this.buffType = BuffType.DAMAGE;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.interruptTypes = MyConfig.interruptTypes;
            this.modifierID = MyConfig.modifier;

            this.decay = 0.0f;

            this.modifier = null;

            this.timeout = 0.0f;

            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
        }

        public override IAgent Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public override IAgent Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        public override Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public override int Level
        {
            get { return level; }
            set { level = value; }
        }

        public float Decay
        {
            get { return decay; }
            set { decay = value; }
        }

        /// <summary>
        /// As in DOTBuff, INVALID and unknown states return false, so only END reports completion.
        /// </summary>
        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    {
                        return false;
                    }
                case BuffState.START:
                    {
                        return OnStart();
                    }
                case BuffState.UPDATE:
                    {
                        return OnUpdate();
                    }
                case BuffState.TRIGGER:
                    {
                        return OnTrigger();
                    }
                case BuffState.END:
                    {
                        return OnEnd();
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    {
                        OnDead(e);
                        break;
                    }
                case EventType.DEBUFF:
                    {
                        OnDebuff(e);
                        break;
                    }
                case EventType.INTERRUPT:
                    {
                        OnInterrupt(e);
                        break;
                    }
                case EventType.MISSIONCOMPLETE:
                    {
                        OnMissionComplete(e);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void OnDead(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnDebuff(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            // Assumes INTERRUPT events are InterruptEvent instances.
            InterruptEvent interruptEvent = (InterruptEvent)e;

            if (CombatUtility.CheckInterruptType(interruptTypes, (int)(interruptEvent.interruptType)))
            {
                ChangeState(BuffState.END);
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void ChangeState(BuffState state)
        {
            this.buffState = state;
        }

        private bool OnStart()
        {
            // The timer is armed before the hit roll; after a miss it is never checked.
            timeout = delay + Time.realtimeSinceStartup;

            // Uses this buff's Level, which must be set before the first Excute. The result must
            // be non-null, because its type is read on the next line.
            modifier = CombatReflection.Reflect(modifierID, level);

            // The hit is decided once when the buff starts, not when the damage lands after the
            // delay.
            bool hit = CombatUtility.CalculateHit(modifier.modifierType, owner, agent);

            if (!hit)
            {
                // A miss still produces a DAMAGE event, with miss set and value 0, sent right away
                // without waiting for the delay.
                DamageEvent damage_event = new DamageEvent();
                damage_event.eventType = EventType.DAMAGE;
                damage_event.critical = false;
                damage_event.miss = true;
                damage_event.value = 0;
                damage_event.attacker = owner.Key;
                damage_event.attackee = agent.Key;
                // For ATTACKDAMAGE and any other unmapped kind, this gives DamageType.INVALID.
                damage_event.damageType = DamageBuff.ModifierTypeToDamageType(modifier.modifierType);

                CombatManager.OnEvent(agent.Key, damage_event);

                // After this, the next Excute returns true and TRIGGER never runs.
                ChangeState(BuffState.END);
            }
            else
            {
                ChangeState(BuffState.UPDATE);
            }

            return false;
        }

        private bool OnUpdate()
        {
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);
            }

            return false;
        }

        private bool OnTrigger()
        {
            // Reached only after a successful hit roll and only if no event ended the buff during
            // the delay.
            ApplyDamage(modifier, false);
            ChangeState(BuffState.END);

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }

        /// <summary>
        /// Dispatches on the modifier kind. The physics, magic and pure kinds pass modifier.value
        /// times (1 - decay) to the matching CombatUtility calculator, e.g. 50 with decay 0.2 gives
        /// 40. ATTACKDAMAGE calls the common damage path with no value, and any other kind does
        /// nothing.
        /// </summary>
        public void ApplyDamage(Modifier modifier, bool resume)
        {
            switch (modifier.modifierType)
            {
                case ModifierType.PHYSICSDAMAGE:
                    {
                        CombatUtility.CalculatePhysicsDamage(owner, agent, modifier.modifierProperty, modifier.value * (1.0f - decay));
                        break;
                    }
                case ModifierType.MAGICDAMAGE:
                    {
                        CombatUtility.CalculateMagicDamage(owner, agent, modifier.modifierProperty, modifier.value * (1.0f - decay));
                        break;
                    }
                case ModifierType.PUREDAMAGE:
                    {
                        CombatUtility.CalculatePureDamage(owner, agent, modifier.modifierProperty, modifier.value * (1.0f - decay));
                        break;
                    }
                case ModifierType.ATTACKDAMAGE:
                    {
                        CombatUtility.CalculateCommonDamage(owner, agent);
                        break;
                    }
            }
        }

        /// <summary>
        /// Maps the three typed damage modifiers one-to-one; ATTACKDAMAGE and every other kind fall
        /// through to INVALID. OnStart uses it to label the miss event.
        /// </summary>
        public static DamageType ModifierTypeToDamageType(ModifierType modifierType)
        {
            switch (modifierType)
            {
                case ModifierType.PHYSICSDAMAGE:
                    {
                        return DamageType.PHYSICS;
                    }
                case ModifierType.MAGICDAMAGE:
                    {
                        return DamageType.MAGIC;
                    }
                case ModifierType.PUREDAMAGE:
                    {
                        return DamageType.PURE;
                    }
                default:
                    {
                        break;
                    }
            }

            return DamageType.INVALID;
        }
    }
}
