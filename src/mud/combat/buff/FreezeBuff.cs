/*
 * Freezes the target agent for a configured duration after a configured delay. Excute advances
 * START, UPDATE, TRIGGER, then UPDATE again until a second TRIGGER selects END, all timed with
 * Time.realtimeSinceStartup deadlines. On the first trigger the agent receives a state message,
 * then an INTERRUPT event of type FREEZE, and then its Freeze count rises by one. OnEnd lowers the
 * count only when that trigger ran. OnEvent can force END earlier on death, a debuff, mission
 * completion or an accepted interrupt.
 */
using UnityEngine;

using mud.combat.agent;
using mud.combat.attribute;
using mud.combat.modifier;
using mud.resource;
using mud.animation;
using mud.effect;
using mud.navigation.obstacle;
using mud.utility;
using mud.utility.fsm;

namespace mud.combat.buff
{
    public class FreezeBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private float duration;
        private int interruptTypes;

        private float timeout;
        /// <summary>
        /// Set once the Freeze count has been raised; OnEnd relies on it so that ending during the
        /// delay changes nothing.
        /// </summary>
        private bool triggered;

        private bool clearWhenDead;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        public FreezeBuff(IBuffConfig config)
        {
            FreezeBuffConfig cfg = (FreezeBuffConfig)config;
            this.buffType = BuffType.FREEZE;
            this.buffState = BuffState.START;
            this.buffID = cfg.buffID;
            this.delay = cfg.delay;
            this.duration = cfg.duration;
            this.interruptTypes = cfg.interruptTypes;
            this.timeout = 0;
            this.triggered = false;
            this.agent = null;
        }

        public override IAgent Owner
        {
            get
            {
                return owner;
            }

            set
            {
                owner = value;
            }
        }

        public override IAgent Agent
        {
            get
            {
                return agent;
            }

            set
            {
                agent = (IAgent)value;
            }
        }

        public override Vector3 Position
        {
            get
            {
                return position;
            }

            set
            {
                position = value;
            }
        }

        public override int Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
            }
        }

        /// <summary>
        /// One phase per call; END returns true, and START, UPDATE and TRIGGER return false so the
        /// caller keeps ticking.
        /// </summary>
        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return true;
                case BuffState.START:
                    return OnStart();
                case BuffState.UPDATE:
                    return OnUpdate();
                case BuffState.TRIGGER:
                    return OnTrigger();
                case BuffState.END:
                    return OnEnd();
                default:
                    return true;
            }
        }

        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.DEBUFF:
                    OnDebuff(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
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
            InterruptEvent evt = (InterruptEvent)e;
            // Ends the buff only when CombatUtility.CheckInterruptType accepts the interrupt type
            // against the configured interruptTypes.
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)evt.interruptType))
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
            buffState = state;
        }

        private bool OnStart()
        {
            // Example: delay 0.2 at realtime 3.0 gives 3.2, and the first UPDATE call at or after
            // it moves to TRIGGER.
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

        private bool OnTrigger()
        {
            if (!triggered)
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
                StateMessageBuff message = new StateMessageBuff();
                message.id = 5;
                message.buffType = buffType;
                agent.OnMessage(message);
                // Sent point-to-point to the frozen agent itself, after the state message and
                // before the Freeze count rises.
                InterruptEvent evt = new InterruptEvent();
                evt.eventType = EventType.INTERRUPT;
                evt.broadcastType = BroadcastType.P2P;
                evt.interruptType = InterruptType.FREEZE;
                agent.OnEvent(evt);
                // Each active freeze adds one and removes exactly one in OnEnd, so overlapping
                // freezes on one agent do not cancel each other's units.
                agent.Freeze += 1;
            }
            else
            {
                ChangeState(BuffState.END);
            }
            return false;
        }

        private bool OnEnd()
        {
            if (triggered)
            {
                // Runs on the Excute call after END was set, whether by the duration or by an
                // event, and then returns true.
                agent.Freeze -= 1;
            }
            return true;
        }
    }
}
