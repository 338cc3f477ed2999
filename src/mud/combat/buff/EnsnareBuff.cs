/*
 * Runs a delayed, timed ensnare on the target agent as a small state machine driven by repeated
 * Excute calls. START stamps the delay deadline and UPDATE waits on it. The first TRIGGER notifies
 * the agent, raises its Ensnare count and rearms the deadline for the duration. The second TRIGGER
 * moves to END, whose handler lowers the count again. OnEvent can jump straight to END at any
 * time, so the undo in OnEnd is guarded by the triggered flag.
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
    public class EnsnareBuff : IBuff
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
        /// Set only once the ensnare has been applied, so a buff cancelled during its delay never
        /// lowers a count it never raised.
        /// </summary>
        bool triggered;

        /// <summary>
        /// Absolute deadline in Time.realtimeSinceStartup seconds, first for the delay and then for
        /// the duration; that clock is unscaled, so Time.timeScale does not stretch it.
        /// </summary>
        private float timeout;

        public EnsnareBuff(IBuffConfig config)
        {
            EnsnareBuffConfig cfg = (EnsnareBuffConfig)config;
            this.buffType = BuffType.ENSNARE;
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

        public override IAgent Owner {
            get
            {
                return owner;
            }

            set
            {
                owner = value;
            }
        }

        public override IAgent Agent {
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
        /// Runs one phase per call and returns true from END, INVALID or an unknown state; START,
        /// UPDATE and TRIGGER return false.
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

        /// <summary>
        /// Events never touch the agent here: they only switch the state, and the next Excute call
        /// runs OnEnd to undo any applied effect. Other event types are ignored.
        /// </summary>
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
            // Only interrupt types that CombatUtility.CheckInterruptType accepts against the
            // configured interruptTypes end the buff; others leave it running.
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
            // Example: delay 0.5 at realtime 10.0 gives a deadline of 10.5, and the first UPDATE
            // call at or after 10.5 moves to TRIGGER.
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
            // The first visit applies the effect; the second comes after UPDATE sees the duration
            // deadline pass, and it ends the buff. With duration 3 triggered at 10.5, END is set
            // on the first call at or after 13.5.
            if (!triggered)
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
                StateMessageBuff message = new StateMessageBuff();
                message.id = 5;
                message.buffType = buffType;
                agent.OnMessage(message);
                // Raised by one per active buff and lowered by one in OnEnd, so overlapping
                // ensnares on the same agent each add and remove only their own unit.
                agent.Ensnare += 1;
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
                agent.Ensnare -= 1;
            }
            return true;
        }
    }
}
