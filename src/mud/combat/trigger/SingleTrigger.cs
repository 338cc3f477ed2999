/*
 * A single-shot trigger run by repeated Execute calls. START sets a deadline delay seconds ahead,
 * UPDATE polls realtimeSinceStartup until it passes, and TRIGGER runs every configured action once
 * against the attackee before moving to END, where Execute returns CONTINUE. Death,
 * mission-complete and matching interrupt events skip straight to END, so the actions never run if
 * such an event arrives before TRIGGER. Attacker, attackee, position, direction and level are
 * plain stored values that callers set before the actions fire.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.action;

namespace mud.combat.trigger
{
    public class SingleTrigger : ITrigger
    {
        private TriggerState triggerState;
        private float delay;
        private int interruptTypes;
        private IAction[] actions;

        private IAgent attacker;
        private IAgent attackee;
        private Vector3 position;
        private Vector3 direction;
        private int level;

        //NON-CONFIG PARAMETERS
        private float timeout;

        public SingleTrigger(ITriggerConfig config)
        {
            // The cast throws if the config is not a SingleTriggerConfig.
            SingleTriggerConfig single = (SingleTriggerConfig)config;
            
            triggerType = TriggerType.SINGLE;
            triggerState = TriggerState.START;
            delay = single.delay;
            interruptTypes = single.interruptTypes;

            // Each configured action entry is turned into a runtime IAction once, at construction.
            int numAction = single.actions.Length;
            actions = new IAction[numAction];
            for (int i = 0; i < numAction; ++i)
                actions[i] = CombatReflection.Reflect(single.actions[i]);

            //NON-CONFIG PARAMETERS
            attacker = null;
            attackee = null;
            position = Vector3.zero;
            direction = Vector3.zero;
            level = 0;
            timeout = 0;
        }

        public override IAgent Attacker
        {
            get { return this.attacker; }
            set { this.attacker = value; }
        }

        public override IAgent Attackee
        {
            get { return this.attackee; }
            set { this.attackee = value; }
        }

        public override Vector3 Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public override Vector3 Direction
        {
            get { return this.direction; }
            set { this.direction = value; }
        }

        public override int Level
        {
            get { return this.level; }
            set { this.level = value; }
        }

        /// <summary>
        /// Every state except END and INVALID reports EXECUTING. The caller sees CONTINUE only on
        /// the call after the actions ran.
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

            // Returns true for every event, handled or not.
            return true;
        }

        private void OnDead(IEvent e)
        {
            ChangeState(TriggerState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent interruptEvent = (InterruptEvent)e;
            // The interruptTypes mask decides which interrupt kinds end the trigger; others leave
            // it running.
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
            // Example: delay 1.5 at realtime 20.0 means the actions become due at 21.5, counted in
            // unscaled real time.
            timeout = delay + Time.realtimeSinceStartup;
            ChangeState(TriggerState.UPDATE);
            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnUpdate()
        {
            // The test is <=, so a zero delay is due on the first UPDATE call.
            if (timeout <= Time.realtimeSinceStartup)
                ChangeState(TriggerState.TRIGGER);

            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnTrigger()
        {
            // The attackee is passed as both attackee and target; a null or empty actions array
            // fires nothing.
            for (int i = 0; actions != null && i < actions.Length; ++i)
                actions[i].Execute(level, attacker, attackee, attackee, position, direction);

            // No repeat: the trigger is spent after one firing.
            ChangeState(TriggerState.END);
            
            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }
    }
}
