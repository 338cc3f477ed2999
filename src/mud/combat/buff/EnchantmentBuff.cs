/*
 * After a delay, may move the target agent onto the owner's team for a set duration and then move
 * it back. Success is rolled once at START, using a modifier's value as a percentage. The agent's
 * team at that moment is remembered and restored at END. UPDATE runs twice on success: once for
 * the delay and once for the duration.
 */
using System;

using mud.combat;
using mud.combat.agent;
using mud.combat.effect;
using mud.combat.modifier;

using UnityEngine;

namespace mud.combat.buff
{
    public class EnchantmentBuff : IBuff
    {
        // configuration: attribute
        private BuffState buffState;
        private float delay;
        private float duration;
        private int modifierID;
        private int interruptTypes;

        /// <summary>
        /// Result of the START roll. It stays false when the modifier cannot be built, and the buff
        /// then ends at TRIGGER without any effect.
        /// </summary>
        private bool enchantment;

        /// <summary>
        /// The agent's team, captured at START rather than at TRIGGER and written back at END.
        /// </summary>
        private int teamID;

        // configuration: environment
        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        private bool triggered;
        private float timeout;

        /// <summary>
        /// Resolution of the roll: the modifier's percentage is scaled onto a range of 1 to 10000.
        /// </summary>
        private static readonly float PERCENTSCALE = 10000.0f;

        /// <summary>
        /// Throws InvalidCastException unless config is an EnchantmentBuffConfig.
        /// </summary>
        public EnchantmentBuff(IBuffConfig config)
        {
            EnchantmentBuffConfig MyConfig = (EnchantmentBuffConfig)config;

            this.buffType = BuffType.ENCHANTMENT;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.duration = MyConfig.duration;
            this.modifierID = MyConfig.modifier;
            this.interruptTypes = MyConfig.interruptTypes;

            this.enchantment = false;

            this.teamID = 0;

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
        /// Returns true only from END, INVALID or an unknown state.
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

            // Uses this buff's Level; a null result leaves enchantment false.
            Modifier modifier = CombatReflection.Reflect(modifierID, level);

            if (modifier != null)
            {
                // Trace: modifier value 30 gives 30 / 100 * 10000 = 3000, truncated to int and
                // compared with a roll in [1, 10000], for about a 30% chance. A value of 100 or
                // more always succeeds, and 0 never does.
                enchantment = ((int)(((float)(modifier.value) / 100.0f) * PERCENTSCALE) >= UnityEngine.Random.Range(1.0f, PERCENTSCALE));
            }

            // Requires agent to be set before the first Excute.
            teamID = agent.TeamID;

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

        private bool OnTrigger()
        {
            // On success this branch is entered twice: first to switch teams and start the
            // duration, then to end. A failed roll ends the buff on the first entry.
            if ((!triggered) && enchantment)
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;

                ChangeState(BuffState.UPDATE);

                // Takes the owner's team as it is at trigger time.
                agent.TeamID = owner.TeamID;
            }
            else
            {
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            // Restores the team only if the switch happened, so an early end during the delay or a
            // failed roll leaves it alone. The restored value comes from START, so any team change
            // made elsewhere in between is overwritten.
            if (triggered && enchantment)
            {
                agent.TeamID = teamID;
            }

            return true;
        }
    }
}
