/*
 * Makes the target agent ethereal for a configured duration after a configured delay, by raising
 * its Ethereal count when triggered and lowering it when the buff ends. Repeated Excute calls walk
 * START, UPDATE, TRIGGER, then UPDATE again until a second TRIGGER selects END. OnEvent can force
 * END earlier on death, a debuff, mission completion or an accepted interrupt. OnEnd lowers the
 * count only if the trigger ran, so each raise is matched by exactly one lowering.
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
    public class EtherealBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private float duration;
        private int interruptTypes;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;
        /// <summary>
        /// Records that the Ethereal count was raised, so cancelling during the delay leaves the
        /// count untouched.
        /// </summary>
        bool triggered;

        /// <summary>
        /// Realtime deadline, holding the delay end before the trigger and the duration end after
        /// it.
        /// </summary>
        private float timeout;

        public EtherealBuff(IBuffConfig config)
        {
            EtherealBuffConfig cfg = (EtherealBuffConfig)config;
            this.buffType = BuffType.ETHEREAL;
            this.buffState = BuffState.START;
            this.buffID = cfg.buffID;
            this.delay = cfg.delay;
            this.duration = cfg.duration;
            this.interruptTypes = cfg.interruptTypes;
            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
            this.triggered = false;
            this.timeout = 0;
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
        /// One phase per call; END returns true and the START, UPDATE and TRIGGER phases return
        /// false.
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
            // Ends the buff only when CombatUtility.CheckInterruptType accepts the event's
            // interrupt type against the configured interruptTypes.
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
            // Example: delay 1 at realtime 20.0 triggers on the first call at or after 21.0; with
            // duration 4 the deadline becomes 25.0, and the next TRIGGER visit after that selects
            // END.
            if (!triggered)
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
                agent.Ethereal += 1;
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
                // Runs on the Excute call after the state became END and then returns true. A buff
                // ended during its delay leaves the count alone.
                agent.Ethereal -= 1;
            }
            return true;
        }
    }
}
