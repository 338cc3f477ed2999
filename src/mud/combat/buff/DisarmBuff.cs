/*
 * Disarms the target agent for a set time after a delay. It raises the agent's Disarm counter at
 * TRIGGER and lowers it again when the buff ends. The state machine passes through UPDATE twice:
 * first to wait out the delay, then, after TRIGGER raises the counter and re-arms the timer, to
 * wait out the duration. The triggered flag lets END undo only what was actually done.
 */
using mud.combat;
using mud.combat.agent;
using mud.combat.effect;
using mud.combat.modifier;

using UnityEngine;

namespace mud.combat.buff
{
    public class DisarmBuff : IBuff
    {
        // configuration: attribute
        private BuffState buffState;
        private float delay;
        private float duration;
        private int interruptTypes;

        // configuration: environment
        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        /// <summary>
        /// True once the Disarm counter has been raised; both OnTrigger and OnEnd branch on it.
        /// </summary>
        private bool triggered;
        /// <summary>
        /// Deadline for the delay, then reused as the deadline for the disarm duration.
        /// </summary>
        private float timeout;

        /// <summary>
        /// Throws InvalidCastException unless config is a DisarmBuffConfig.
        /// </summary>
        public DisarmBuff(IBuffConfig config)
        {
            DisarmBuffConfig MyConfig = (DisarmBuffConfig)config;

            this.buffType = BuffType.DISARM;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.duration = MyConfig.duration;
            this.interruptTypes = MyConfig.interruptTypes;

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
        /// The first call after the delay applies the disarm and restarts the timer, and the second
        /// call, after the duration, ends the buff. E.g. delay 1 and duration 3 started at time 10
        /// disarm from about 11 to about 14.
        /// </summary>
        private bool OnTrigger()
        {
            if (!triggered)
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;

                ChangeState(BuffState.UPDATE);

                // A counter rather than a flag, so disarms from several buffs can overlap and each
                // one lowers only its own increment.
                ++this.agent.Disarm;
            }
            else
            {
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            // Events can force END during the delay, so the decrement depends on triggered; an
            // early end leaves the counter untouched.
            if (triggered)
            {
                --this.agent.Disarm;
            }

            return true;
        }
    }
}
