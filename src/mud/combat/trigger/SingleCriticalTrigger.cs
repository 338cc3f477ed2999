/*
 * Fires its actions at the attackee a random number of times. START reads the attacker's
 * FlameblastLevel and draws a repeat count from the weighted criticals table, or uses 1 when the
 * level is 0 or below. The trigger then waits delay seconds, and each TRIGGER step runs all
 * actions once, decrements the count and waits interval seconds before the next. When the count is
 * used up it moves to END and Execute returns CONTINUE. Death, mission-complete or matching
 * interrupt events end it early.
 */
using System;
using UnityEngine;
using mud.combat.agent;
using mud.combat.action;

namespace mud.combat.trigger
{
    public class SingleCriticalTrigger : ITrigger
    {
        private TriggerState triggerState;
        private float delay;
        private float interval;
        private int[] criticals;
        private int interruptTypes;
        private IAction[] actions;

        private IAgent attacker;
        private IAgent attackee;
        private Vector3 position;
        private Vector3 direction;
        private int level;

        //NON-CONFIG PARAMETERS
        private static readonly float PERCENTSCALE = 10000.0f;
        /// <summary>
        /// Next realtimeSinceStartup deadline: for the first hit after START, and for each
        /// following hit after a TRIGGER.
        /// </summary>
        private float timeout;
        /// <summary>
        /// Hits still to fire; decremented once per TRIGGER.
        /// </summary>
        private int repeatCount;

        public SingleCriticalTrigger(ITriggerConfig config)
        {
            SingleCriticalTriggerConfig single = (SingleCriticalTriggerConfig)config;

            triggerType = TriggerType.SINGLE_CRITICAL;
            triggerState = TriggerState.START;
            delay = single.delay;
            interval = single.interval;
            // The array reference itself is kept, so this trigger shares it with the config.
            criticals = single.criticals;
            interruptTypes = single.interruptTypes;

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
            timeout = 0.0f;
            repeatCount = 0;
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
            timeout = delay + Time.realtimeSinceStartup;

            // Attacker must be assigned before the first Execute, because OnStart reads its
            // attributes here.
            int criticalLevel = attacker.Attributes.FlameblastLevel;
            if (criticalLevel <= 0)
                repeatCount = 1;
            else
                repeatCount = CalculateRepeatCount(criticals, criticalLevel);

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
            // When the count runs out the state moves to END, and the next Execute returns
            // CONTINUE.
            if (repeatCount < 1)
            {
                ChangeState(TriggerState.END);
                return TriggerResult.EXECUTING;
            }

            --repeatCount;
            // Example: interval 0.2 at realtime 5.0 means the next hit is due once realtime
            // reaches 5.2.
            timeout = interval + Time.realtimeSinceStartup;
            ChangeState(TriggerState.UPDATE);

            for (int i = 0; actions != null && i < actions.Length; ++i)
                actions[i].Execute(level, attacker, attackee, attackee, position, direction);

            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }

        /// <summary>
        /// Builds cumulative weights: each reflected value is divided by 100 and scaled by 10000,
        /// which is effectively value*100 truncated. Example: values 50, 30, 20 give param [5000,
        /// 8000, 10000] and total 10000. The integer Random.Range excludes its max, so rand falls
        /// in 1..9999; rand 6000 is first below 8000, so the result is 2 repeats.
        /// </summary>
        private int CalculateRepeatCount(int[] criticals, int criticalLevel)
        {
            int count = criticals.Length;
            int[] param = new int[count];
            int total = 0;
            for (int i = 0; i < count; ++i)
            {
                total += (int)((CombatReflection.Reflect(criticals[i], criticalLevel).value / 100.0f) * PERCENTSCALE);
                param[i] = total;
            }

            int rand = UnityEngine.Random.Range(1, total);
            for (int i = 0; i < count; ++i)
            {
                // The comparison is strict, so a rand equal to a boundary goes to the next bucket.
                if (rand < param[i])
                    return (i + 1);
            }

            // Reached when no bucket matches, including an empty criticals array, where the loops
            // never run.
            return 1;
        }
    }
}
