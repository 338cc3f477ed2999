/*
 * Gives the target agent a chance to cast a configured spell whenever it takes physical damage,
 * after an initial delay and with a cooldown between casts. Excute walks through START, UPDATE and
 * TRIGGER. Once it reaches TRIGGER it stays there, so the buff stays active until an event forces
 * END. The reaction itself happens in OnEvent on DAMAGE, which reuses the same timeout field first
 * as the delay deadline and later as the cooldown deadline.
 */
using System;

using mud.combat;
using mud.combat.agent;
using mud.combat.event_;
using mud.combat.spell;

using UnityEngine;

namespace mud.combat.buff
{
    public class CounterHelixBuff : IBuff
    {
        // attribute
        private BuffState buffState;
        private float delay;
        /// <summary>
        /// Compared against a uniform random value between 1 and 10000, so it is on a 10000 scale:
        /// 2500 fires about a quarter of the time, and anything below 1 never fires.
        /// </summary>
        private float probability;
        /// <summary>
        /// Seconds after a successful roll before another physical hit can trigger a cast.
        /// </summary>
        private float cooldown;
        private int interruptTypes;
        /// <summary>
        /// Kept as config and turned into a new ISpell on each cast.
        /// </summary>
        private ISpellConfig spellConfig;

        // environment
        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        /// <summary>
        /// Set on the first TRIGGER step. Until then, damage events are ignored even if the delay
        /// has already passed.
        /// </summary>
        private bool triggered;
        /// <summary>
        /// Shared deadline: first the end of the initial delay, later the end of each cooldown.
        /// </summary>
        private float timeout;

        /// <summary>
        /// Throws InvalidCastException unless config is a CounterHelixBuffConfig.
        /// </summary>
        public CounterHelixBuff(IBuffConfig config)
        {
            CounterHelixBuffConfig MyConfig = (CounterHelixBuffConfig)config;

            this.buffType = BuffType.COUNTERHELIX;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.probability = MyConfig.probability;
            this.cooldown = MyConfig.cooldown;
            this.interruptTypes = MyConfig.interruptTypes;
            this.spellConfig = MyConfig.spell;

            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;

            this.triggered = false;
            this.timeout = 0.0f;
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
        /// Returns true only from END, INVALID or an unknown state. TRIGGER keeps returning false,
        /// so only an event can end this buff.
        /// </summary>
        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    {
                        return true;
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
                        return true;
                    }
            }
        }

        /// <summary>
        /// DAMAGE is the only handled event that does not end the buff; instead it may cast the
        /// spell.
        /// </summary>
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
                case EventType.DAMAGE:
                    {
                        OnDamageEvent(e);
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
            // Assumes INTERRUPT events are InterruptEvent instances, otherwise the cast throws.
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
            // Keeps damage reactions off until the first TRIGGER step, which comes after the
            // delay.
            triggered = false;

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
        /// Arms the damage reaction and leaves the state at TRIGGER; later calls change nothing.
        /// </summary>
        private bool OnTrigger()
        {
            if (!triggered)
            {
                triggered = true;
            }

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }

        private void OnDamageEvent(IEvent e)
        {
            // Both conditions must hold. Before the first TRIGGER step the elapsed delay alone is
            // not enough, and after a cast the cooldown deadline blocks further casts.
            if ((timeout <= Time.realtimeSinceStartup) && (triggered))
            {
                // Assumes DAMAGE events are DamageEvent instances.
                DamageEvent hit = (DamageEvent)e;

                if (hit.damageType == DamageType.PHYSICS)
                {
                    // e.g. probability 2500 succeeds when the roll lands between 1 and 2500, which
                    // is about 25% of rolls.
                    if (probability >= UnityEngine.Random.Range(1.0f, 10000.0f))
                    {
                        // The cooldown starts as soon as the roll succeeds, even if the spell
                        // below comes back null and nothing is cast.
                        timeout = Time.realtimeSinceStartup + cooldown;

                        ISpell spell = CombatReflection.Reflect(spellConfig);

                        if (spell != null)
                        {
                            // Passes level, the owner and agent keys and the stored position, so
                            // owner and agent must both be set.
                            CombatManager.OnSpell(spell, level, owner.Key, agent.Key, position, Vector3.zero);
                        }
                    }
                }
            }
        }
    }
}
