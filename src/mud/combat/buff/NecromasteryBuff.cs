/*
 * Waits a delay, then writes a level-based modifier value into the agent's Necromastery attribute
 * and raises a negative Soul count to 0, as a state machine stepped by Excute. START reflects the
 * modifier for the current level and sets a deadline, UPDATE waits for it, TRIGGER applies the
 * attributes once and moves to END, and END reports completion. Death, debuff, mission completion
 * or a matching interrupt go straight to END, so ending before the deadline applies nothing.
 * Reaching END never resets the attributes.
 */
using mud.combat;
using mud.combat.agent;
using mud.combat.modifier;

using UnityEngine;

namespace mud.combat.buff
{
    /// <summary>
    /// After the delay it gives the agent its per-soul attack (the modifier's value) and starts its
    /// soul count at 0, so each kill then adds a soul and that much Physics. Modelled on CommonBuff.
    /// </summary>
    public class NecromasteryBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private int interruptTypes;
        private int modifierID;

        /// <summary>
        /// Absolute deadline on the realtimeSinceStartup clock, which ignores Time.timeScale.
        /// </summary>
        private float timeout;

        /// <summary>
        /// Null until OnStart fills it from modifierID and the level at that moment.
        /// </summary>
        private Modifier modifier;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        public NecromasteryBuff(IBuffConfig config)
        {
            // Direct cast: a config of another type throws InvalidCastException here.
            NecromasteryBuffConfig MyConfig = (NecromasteryBuffConfig)config;

            this.buffType = BuffType.NECROMASTERY;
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
        /// Returns true when finished: in END, and also for INVALID and any unlisted state; START,
        /// UPDATE and TRIGGER return false.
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
            // Throws if an INTERRUPT event is not an InterruptEvent.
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
            // Level is read only here, so it must be set before the first Excute; later changes do
            // not affect the modifier.
            modifier = CombatReflection.Reflect(modifierID, level);

            // Example: delay 1 at time 5.0 sets the deadline to 6.0, and the first Excute at or
            // after 6.0 moves to TRIGGER.
            timeout = delay + Time.realtimeSinceStartup;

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
            // Assigns rather than adds, so a later application overwrites the earlier value; agent
            // must be non-null here.
            agent.Attributes.Necromastery = modifier.value;
            // Only a negative count changes: -2 becomes 0, while 0 and 5 are kept as they are.
            if (agent.Attributes.Soul < 0)
            {
                agent.Attributes.Soul = 0;
            }

            // END is set at once, so the next Excute returns true.
            ChangeState(BuffState.END);

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }
    }
}
