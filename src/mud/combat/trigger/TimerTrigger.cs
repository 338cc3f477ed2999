/*
 * A timer-only trigger that performs no action: START sets a deadline delay seconds ahead, UPDATE
 * waits for it, and TRIGGER moves straight to END, after which Execute returns CONTINUE. Death,
 * mission-complete and matching interrupt events end it early. The attacker, attackee, position,
 * direction and level properties return fixed null or zero values, and their setters discard
 * whatever is assigned.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.trigger
{
    public class TimerTrigger : ITrigger
    {
        private TriggerState triggerState;
        private float delay;
        private int interruptTypes;

        /// <summary>
        /// realtimeSinceStartup value at which the wait finishes; set in OnStart.
        /// </summary>
        private float timeout;

        public TimerTrigger(ITriggerConfig config)
        {
            TimerTriggerConfig timer = (TimerTriggerConfig)config;

            triggerType = TriggerType.TIMER;
            triggerState = TriggerState.START;
            delay = timer.delay;
            interruptTypes = timer.interruptTypes;

            //NON-CONFIG PARAMETERS
            timeout = 0;
        }

        /// <summary>
        /// Setting this or any other property below has no effect; reads always return null or
        /// zero.
        /// </summary>
        public override IAgent Attacker
        {
            get { return null; }
            set { }
        }

        public override IAgent Attackee
        {
            get { return null; }
            set { }
        }

        public override Vector3 Position
        {
            get { return Vector3.zero; }
            set { }
        }

        public override Vector3 Direction
        {
            get { return Vector3.zero; }
            set { }
        }

        public override int Level
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// The caller sees CONTINUE two calls after the call where UPDATE notices the deadline: one
        /// call through TRIGGER and one reaching END.
        /// </summary>
        public override TriggerResult Execute()
        {
            switch (triggerState)
            {
                case TriggerState.INVALID:
                    return TriggerResult.CONTINUE;
                case TriggerState.START:
                    return OnStart();
                case TriggerState.UPDATE:
                    return OnUpdate();
                case TriggerState.TRIGGER:
                    return OnTrigger();
                case TriggerState.END:
                    return OnEnd();
            }

            return TriggerResult.CONTINUE;
        }

        public override bool OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
            }

            return true;
        }

        private void OnDead(IEvent e)
        {
            ChangeState(TriggerState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent interruptEvent = (InterruptEvent)e;
            // Only interrupt kinds accepted against interruptTypes cut the wait short.
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)interruptEvent.interruptType) == true)
                ChangeState(TriggerState.END);
        }

        private void OnMissionComplete(IEvent e)
        {
            ChangeState(TriggerState.END);
        }

        private void ChangeState(TriggerState state)
        {
            triggerState = state;
        }

        private TriggerResult OnStart()
        {
            // Example: delay 3 at realtime 100 gives a deadline of 100 in unscaled seconds plus 3,
            // that is 103.
            timeout = delay + Time.realtimeSinceStartup;
            ChangeState(TriggerState.UPDATE);
            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnUpdate()
        {
            if (timeout <= Time.realtimeSinceStartup)
                ChangeState(TriggerState.TRIGGER);

            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnTrigger()
        {
            // Nothing is executed here; the step only marks the timer as finished.
            ChangeState(TriggerState.END);
            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }
    }
}
