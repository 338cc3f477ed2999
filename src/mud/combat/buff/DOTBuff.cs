/*
 * Deals damage over time. After an initial delay it applies a first modifier once, then applies a
 * second modifier at a fixed interval for a configured number of ticks. Both modifiers are built
 * at START from the owner's level. Every damage amount can be reduced through the public Decay
 * factor. Excute advances one state per call, and each tick re-arms the timer by moving from
 * TRIGGER back to UPDATE.
 */
using mud.combat;
using mud.combat.agent;
using mud.combat.effect;
using mud.combat.modifier;

using UnityEngine;

namespace mud.combat.buff
{
    public class DOTBuff : IBuff
    {
        // configuration: attribute
        private BuffState buffState;
        private float delay;
        /// <summary>
        /// Seconds between ticks after the first hit.
        /// </summary>
        private float repeatRate;
        /// <summary>
        /// Number of follow-up ticks with modifier2, counted down as they happen. It is stored as a
        /// float but compared against whole numbers.
        /// </summary>
        private float repeatCount;
        private int interruptTypes;
        private int modifierID1;
        private int modifierID2;
        /// <summary>
        /// Fraction removed from each damage value: 0 gives full damage, 0.25 gives 75%, and 1
        /// gives none. It is not read from config; it starts at 0 and changes only through Decay.
        /// </summary>
        private float decay;

        private float timeout;

        private Modifier modifier1;
        private Modifier modifier2;

        /// <summary>
        /// True until modifier1 has been applied, and it selects which modifier the next TRIGGER
        /// uses.
        /// </summary>
        private bool first;

        // configuration: environment
        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        /// <summary>
        /// Throws InvalidCastException unless config is a DOTBuffConfig.
        /// </summary>
        public DOTBuff(IBuffConfig config)
        {
            DOTBuffConfig MyConfig = (DOTBuffConfig)config;

            this.buffType = BuffType.DOT;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.repeatRate = MyConfig.repeatRate;
            this.repeatCount = MyConfig.repeatCount;
            this.interruptTypes = MyConfig.interruptTypes;
            this.modifierID1 = MyConfig.modifier1;
            this.modifierID2 = MyConfig.modifier2;

            this.decay = 0.0f;

            this.modifier1 = null;
            this.modifier2 = null;

            this.timeout = 0.0f;

            this.first = true;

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

        /// <summary>
        /// Read at every tick, so a change takes effect on the next damage applied.
        /// </summary>
        public float Decay
        {
            get { return decay; }
            set { decay = value; }
        }

        /// <summary>
        /// INVALID and unknown states return false here, so only END reports completion.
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
            timeout = delay + Time.realtimeSinceStartup;

            // Both modifiers use the owner's level rather than this buff's Level, so owner must be
            // set before the first Excute.
            modifier1 = CombatReflection.Reflect(this.modifierID1, this.owner.Level);
            modifier2 = CombatReflection.Reflect(this.modifierID2, this.owner.Level);

            ChangeState(BuffState.UPDATE);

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

        /// <summary>
        /// Trace with repeatCount 3: the first trigger applies modifier1, then modifier2 runs at
        /// counts 3, 2 and 1, and the last of those ends the buff, for four hits in total. A
        /// fractional count such as 0.5 still gives one follow-up tick.
        /// </summary>
        private bool OnTrigger()
        {
            if (first)
            {
                ApplyDamage(modifier1, false);

                first = false;

                // A count of zero or less means only the first hit.
                if (repeatCount <= 0.0f)
                {
                    ChangeState(BuffState.END);
                }
                else
                {
                    timeout = repeatRate + Time.realtimeSinceStartup;
                    ChangeState(BuffState.UPDATE);
                }
            }
            else
            {
                ApplyDamage(modifier2, false);

                // The tick that sees a count of 1 or less is the last one.
                if (repeatCount <= 1.0f)
                {
                    ChangeState(BuffState.END);
                }
                else
                {
                    --repeatCount;

                    timeout = repeatRate + Time.realtimeSinceStartup;
                    ChangeState(BuffState.UPDATE);
                }
            }

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }

        /// <summary>
        /// Dispatches on the modifier kind. The physics, magic and pure kinds scale modifier.value
        /// by (1 - decay), e.g. 40 with decay 0.25 gives 30. ATTACKDAMAGE uses neither value nor
        /// decay, and any unlisted kind does nothing.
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
    }
}
