/*
 * A one-shot area trigger run as a state machine by repeated Execute calls. START sets a deadline
 * delay seconds ahead, UPDATE waits for it, and TRIGGER copies every agent from
 * CombatManager.Agents into a reused list. That list is narrowed by search type and then by
 * conditions, and every action runs once per remaining agent; END then returns CONTINUE. A death,
 * mission-complete or matching interrupt event jumps straight to END. Attacker, attackee,
 * position, direction and level must be set through the properties before TRIGGER, as every check
 * and action receives them.
 */
using System.Collections.Generic;
using UnityEngine;
using mud.combat.agent;
using mud.combat.action;
using mud.combat.condition;

namespace mud.combat.trigger
{
    public class RegionTrigger : ITrigger
    {
        private TriggerState triggerState;
        private float delay;
        private bool target;
        private SearchType searchType;
        private int interruptTypes;
        private IAction[] actions;
        private ICondition[] conditions;

        private IAgent attacker;
        private IAgent attackee;
        private Vector3 position;
        private Vector3 direction;
        private int level;

        //NON-CONFIG PARAMETERS
        private float timeout;
        /// <summary>
        /// Scratch list refilled on each TRIGGER; the filters remove entries from it in place, so
        /// it ends up holding only the agents that the actions target.
        /// </summary>
        private List<IAgent> agents;

        public RegionTrigger(ITriggerConfig config)
        {
            // The cast throws if the config is not a RegionTriggerConfig.
            RegionTriggerConfig region = (RegionTriggerConfig)config;

            // triggerType is not declared here, so it is set on the ITrigger base.
            triggerType = TriggerType.REGION;
            triggerState = TriggerState.START;
            delay = region.delay;
            target = region.target;
            searchType = region.searchType;
            interruptTypes = region.interruptTypes;

            // Each configured action entry is turned into a runtime IAction; the conditions below
            // are built the same way, reusing numAction for their count.
            int numAction = region.actions.Length;
            actions = new IAction[numAction];
            for (int i = 0; i < numAction; ++i)
                actions[i] = CombatReflection.Reflect(region.actions[i]);

            numAction = region.conditions.Length;
            conditions = new ICondition[numAction];
            for (int i = 0; i < numAction; ++i)
                conditions[i] = CombatReflection.Reflect(region.conditions[i]);
            
            //NON-CONFIG PARAMETERS
            attacker = null;
            attackee = null;
            position = Vector3.zero;
            direction = Vector3.zero;
            level = 0;
            timeout = 0;
            agents = new List<IAgent>();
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
        /// START, UPDATE and TRIGGER all report EXECUTING; only END and INVALID report CONTINUE.
        /// The actions therefore run one call after the call that sees the deadline pass, and
        /// CONTINUE comes one call after that.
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

            // Returns true for every event, including types this trigger ignores.
            return true;
        }

        private void OnDead(IEvent e)
        {
            ChangeState(TriggerState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent interruptEvent = (InterruptEvent)e;
            // Only interrupt types that CombatUtility.CheckInterruptType accepts against the
            // interruptTypes mask end the trigger; other interrupts are ignored.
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
            // Example: delay 0.5 at realtime 10.0 gives a deadline of 10.5. realtimeSinceStartup
            // is not scaled by Time.timeScale, so pausing via timeScale does not hold the timer.
            timeout = delay + Time.realtimeSinceStartup;
            ChangeState(TriggerState.UPDATE);
            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnUpdate()
        {
            // Because the test is <=, a delay of 0 passes on the first UPDATE call.
            if (timeout <= Time.realtimeSinceStartup)
                ChangeState(TriggerState.TRIGGER);

            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnTrigger()
        {
            IDictionary<ulong, IAgent> agentsDictionary = CombatManager.Agents;
            // Copying the values into the trigger's own list lets the filters remove entries
            // without touching the manager's dictionary.
            if (agentsDictionary != null)
            {
                agents.Clear();
                var enumerator = agentsDictionary.Values.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IAgent agent = enumerator.Current;
                    agents.Add(agent);
                }
            }

            // The order matters: search-type filtering first, then conditions on the survivors,
            // then actions on whatever is left.
            CheckSearchType(searchType, attacker, attackee, agents, target);
            Parallel(level, conditions, attacker, attackee, position, agents);
            Process(level, actions, attacker, attackee, position, direction, agents);

            // One firing only; later Execute calls fall through to OnEnd.
            ChangeState(TriggerState.END);

            return TriggerResult.EXECUTING;
        }

        private TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }

        /// <summary>
        /// An agent is removed when the condition returns true, so true means excluded. Walking
        /// backwards keeps RemoveAt from shifting entries not yet visited; for example [A, B, C]
        /// with a match on B leaves [A, C].
        /// </summary>
        private void Parallel(int level, ICondition condition, IAgent attacker, IAgent attackee, Vector3 position, List<IAgent> agents)
        {
            if (agents != null)
            {
                int count = agents.Count;
                for (int i = count - 1; i >= 0; --i)
                {
                    if (condition.Execute(level, attacker, attackee, position, agents[i]) == true)
                        agents.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Conditions run in sequence on the shrinking list, so an agent survives only if every
        /// condition returns false for it; a null or empty array leaves the list unchanged.
        /// </summary>
        private void Parallel(int level, ICondition[] conditions, IAgent attacker, IAgent attackee, Vector3 position, List<IAgent> agents)
        {
            for (int i = 0; conditions != null && i < conditions.Length; ++i)
                Parallel(level, conditions[i], attacker, attackee, position, agents);
        }

        /// <summary>
        /// Runs every action once against a single target, which is passed separately from the
        /// attackee.
        /// </summary>
        private void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction)
        {
            for (int i = 0; actions != null && i < actions.Length; ++i)
                actions[i].Execute(level, attacker, attackee, target, position, direction);
        }

        /// <summary>
        /// The list is walked from the end, so the last agent is hit first.
        /// </summary>
        private void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, Vector3 position, Vector3 direction, List<IAgent> agents)
        {
            if (agents != null)
            {
                int count = agents.Count;
                for (int i = count - 1; i >= 0; --i)
                    Process(level, actions, attacker, attackee, agents[i], position, direction);
            }
        }

        /// <summary>
        /// Unlike the condition filter, this keeps agents for which CombatUtility.CheckSearchType
        /// returns true and drops the rest.
        /// </summary>
        private void CheckSearchType(SearchType searchType, IAgent attacker, IAgent attackee, List<IAgent> agents, bool target)
        {
            if (agents != null)
            {
                int count = agents.Count;
                for (int i = count - 1; i >= 0; --i)
                {
                    if (CombatUtility.CheckSearchType(searchType, attacker, attackee, agents[i], target) == false)
                        agents.RemoveAt(i);
                }
            }
        }
    }
}
