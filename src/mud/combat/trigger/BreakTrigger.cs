/*
 * A spell step that waits a delay, then checks its conditions. If all conditions hold, it ends
 * quietly; otherwise it runs its actions and ends the whole spell. Execute is a state machine that
 * moves from START through UPDATE and TRIGGER to END. END reports CONTINUE so CommonSpell moves to
 * the next trigger, while the action branch reports BREAK. Death, mission completion and a
 * matching interrupt jump straight to END.
 */
using UnityEngine;
using mud.combat.action;
using mud.combat.condition;

namespace mud.combat.trigger
{
    public class BreakTrigger : ITrigger
    {
        private TriggerState triggerState;
        private float delay;
        private int interruptTypes;
        private IAction[] actions;
        private ICondition[] conditions;
        private mud.combat.agent.IAgent attacker;
        private mud.combat.agent.IAgent attackee;
        private Vector3 position;
        private Vector3 direction;
        private int level;
        /// <summary>
        /// Real time at which the delay runs out. It is set when START executes, not at
        /// construction.
        /// </summary>
        private float timeout;

        public BreakTrigger(ITriggerConfig config)
        {
            BreakTriggerConfig btc = (BreakTriggerConfig)config;
            this.triggerType = TriggerType.BREAK;
            this.triggerState = TriggerState.START;
            this.delay = btc.delay;
            this.interruptTypes = btc.interruptTypes;

            int count = btc.actions.Length;

            this.actions = new IAction[count];

            for (int i = 0; i < count; i++)
            {
                this.actions[i] = CombatReflection.Reflect(btc.actions[i]);
            }

            count = btc.conditions.Length;

            this.conditions = new ICondition[count];

            for (int i = 0; i < count; i++)
            {
                this.conditions[i] = CombatReflection.Reflect(btc.conditions[i]);
            }

            this.attacker = null;
            this.attackee = null;
            this.position = Vector3.zero;
            this.direction = Vector3.zero;
            this.level = 0;
            this.timeout = 0;
        }

        public override mud.combat.agent.IAgent Attacker
        {
            get { return this.attacker; }
            set { this.attacker = value; }
        }

        public override mud.combat.agent.IAgent Attackee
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
        /// INVALID and unknown states report CONTINUE, so the spell is not held on this trigger.
        /// </summary>
        public override TriggerResult Execute()
        {
            switch (this.triggerState)
            {
                case TriggerState.INVALID:
                    break;
                case TriggerState.START:
                    return this.OnStart();
                case TriggerState.UPDATE:
                    return this.OnUpdate();
                case TriggerState.TRIGGER:
                    return this.OnTrigger();
                case TriggerState.END:
                    return this.OnEnd();
                default:
                    break;
            }
            return TriggerResult.CONTINUE;
        }

        public override bool OnEvent(IEvent e)
        {
            EventType type = e.eventType;
            switch (type)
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
                default:
                    break;
            }
            return true;
        }

        private void OnDead(IEvent e)
        {
            this.ChangeState(TriggerState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent ie = (InterruptEvent)e;
            // Only interrupt types in the configured set end the trigger. Other interrupts are
            // ignored.
            if (CombatUtility.CheckInterruptType(this.interruptTypes, (int)ie.interruptType))
            {
                this.ChangeState(TriggerState.END);
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            this.ChangeState(TriggerState.END);
        }

        private void ChangeState(TriggerState state)
        {
            this.triggerState = state;
        }

        private TriggerResult OnStart()
        {
            // The delay is measured from the first Execute call. Each state change returns
            // EXECUTING, so the timeout is checked no earlier than the next call.
            this.timeout = this.delay + Time.realtimeSinceStartup;
            this.ChangeState(TriggerState.UPDATE);
            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnUpdate()
        {
            // Once the timeout passes, the state moves on, but the conditions are checked only on
            // the following call. With a delay of 0, the conditions run on the third call.
            if (this.timeout <= Time.realtimeSinceStartup)
            {
                this.ChangeState(TriggerState.TRIGGER);
            }
            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnTrigger()
        {
            // When every condition holds, no action runs, and the trigger ends through END on the
            // next call. When a condition fails, all actions run and BREAK tells the spell to stop
            // at once.
            if (this.Parallel(this.level, this.conditions, this.attacker, this.attackee, this.position))
            {
                this.ChangeState(TriggerState.END);
                return TriggerResult.EXECUTING;
            }
            this.Process(this.level, this.actions, this.attacker, this.attackee, this.position, this.direction);
            return TriggerResult.BREAK;
        }

        private TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }

        /// <summary>
        /// All conditions must pass. They are checked in order, and checking stops at the first
        /// failure. A null or empty array passes.
        /// </summary>
        private bool Parallel(int level, ICondition[] conditions, mud.combat.agent.IAgent attacker, mud.combat.agent.IAgent attackee, Vector3 position)
        {
            if (conditions != null)
            {
                int count = conditions.Length;
                for (int i = 0; i < count; i++)
                {
                    if (!Parallel(level, conditions[i], attacker, attackee, position))
                        return false;
                }
            }
            return true;
        }

        private bool Parallel(int level, ICondition condition, mud.combat.agent.IAgent attacker, mud.combat.agent.IAgent attackee, Vector3 position)
        {
            // The target is passed both as the target and as the final argument.
            return condition.Execute(level, attacker, attackee, position, attackee);
        }

        private void Process(int level, IAction[] actions, mud.combat.agent.IAgent attacker, mud.combat.agent.IAgent attackee, Vector3 position, Vector3 direction)
        {
            if (actions != null)
            {
                int length = actions.Length;
                for (int i = 0; i < length; i++)
                {
                    // Actions run in array order, and each receives the target in both of its
                    // target slots.
                    actions[i].Execute(level, attacker, attackee, attackee, position, direction);
                }
            }
        }
    }
}
