/*
 * Applies one attribute modifier to the target agent after a delay, using a small state machine.
 * The caller sets Owner, Agent, Position and Level, then calls Excute repeatedly, and each call
 * runs one step of START, UPDATE, TRIGGER or END. START builds the modifier for the current level
 * and arms the timer, UPDATE polls until the deadline passes, and TRIGGER changes the agent's
 * attribute once. OnEvent can move the state straight to END at any point.
 */
using mud.combat;
using mud.combat.agent;
using mud.combat.effect;
using mud.combat.modifier;

using UnityEngine;

namespace mud.combat.buff
{
    public class CommonBuff : IBuff
    {
        // attribute
        private BuffState buffState;
        private float delay;
        /// <summary>
        /// Interrupt kinds that end this buff, passed as-is to CombatUtility.CheckInterruptType for
        /// each InterruptEvent.
        /// </summary>
        private int interruptTypes;
        /// <summary>
        /// Resolved into modifier at START rather than at construction, so it uses the Level set
        /// after construction.
        /// </summary>
        private int modifierID;

        /// <summary>
        /// Absolute deadline on the Time.realtimeSinceStartup clock rather than a remaining
        /// duration; e.g. delay 2 set at startup time 100 gives 102.
        /// </summary>
        private float timeout;

        private Modifier modifier;

        // environment
        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        /// <summary>
        /// The config must be a CommonBuffConfig, or the cast throws InvalidCastException. Owner,
        /// Agent, Position and Level start empty and must be set before the first Excute.
        /// </summary>
        public CommonBuff(IBuffConfig config)
        {
            CommonBuffConfig MyConfig = (CommonBuffConfig)config;

            this.buffType = BuffType.COMMON;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.interruptTypes = MyConfig.interruptTypes;
            this.modifierID = MyConfig.modifier;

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

        /// <summary>
        /// Runs one step per call and returns true only from END, INVALID or an unrecognised state;
        /// it returns false while the buff is still running.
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
        /// Events only redirect the state to END, or leave it unchanged; the end is reported on the
        /// next Excute. Event types not listed are ignored.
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
            // The cast assumes every INTERRUPT event is an InterruptEvent, and any other event
            // class carrying that type throws here.
            InterruptEvent interruptEvent = (InterruptEvent)e;

            // Only the interrupt kinds configured for this buff end it; other kinds leave it
            // running.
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
            // Reads level, so Level must be set before the first Excute; OnTrigger later reads
            // fields of the result.
            modifier = CombatReflection.Reflect(modifierID, level);

            timeout = delay + Time.realtimeSinceStartup;

            ChangeState(BuffState.UPDATE);

            return false;
        }

        private bool OnUpdate()
        {
            // Polls the real-time clock on each call, so the trigger happens on the first Excute
            // at or after the deadline. Even a zero delay costs one extra call.
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);
            }

            return false;
        }

        private bool OnTrigger()
        {
            // Runs at most once, because the state moves to END right after it. The owner is
            // passed along with the change.
            agent.Attributes.ModifyAttribute(modifier.modifierType, modifier.attributeType, modifier.value, false, owner);

            ChangeState(BuffState.END);

            return false;
        }

        /// <summary>
        /// Does no cleanup, so the attribute change made in OnTrigger stays in place after the buff
        /// ends.
        /// </summary>
        private bool OnEnd()
        {
            return true;
        }
    }
}
