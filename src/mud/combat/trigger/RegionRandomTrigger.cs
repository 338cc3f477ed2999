/*
 * Applies actions once, after a delay, to up to searchCount agents picked at random from those the
 * combat manager holds. Execute walks the states START, UPDATE, TRIGGER and END: OnStart arms the
 * timer, OnUpdate waits for it, and OnTrigger does the work. That work is to copy
 * CombatManager.Agents, remove agents that fail the search-type check or for which any condition
 * returns true, keep searchCount of the rest at random and run every action on each. A DEAD,
 * MISSIONCOMPLETE or matching INTERRUPT event moves the state to END, and if that comes during the
 * wait, nothing ever fires.
 */
namespace mud.combat.trigger
{
    using System.Collections.Generic;
    using UnityEngine;
    using mud.combat.action;
    using mud.combat.agent;
    using mud.combat.condition;

    public class RegionRandomTrigger : ITrigger
    {
        /// <summary>
        /// Step of the state machine that Execute dispatches on; it changes only through
        /// ChangeState.
        /// </summary>
        TriggerState triggerState;

        #region config
        float delay;
        /// <summary>
        /// Passed unchanged to CombatUtility.CheckSearchType for every candidate.
        /// </summary>
        bool target;
        SearchType searchType;
        /// <summary>
        /// Most agents hit; zero or less means none, because RandomSelect then empties the list.
        /// </summary>
        int searchCount;
        int interruptTypes;
        IAction[] actions;
        /// <summary>
        /// Actions and conditions are built once by CombatReflection in the constructor.
        /// </summary>
        ICondition[] conditions;
        #endregion

        /// <summary>
        /// Set from outside through the properties below, and forwarded as they are to every
        /// condition and action.
        /// </summary>
        IAgent attacker;
        IAgent attackee;
        Vector3 position;
        Vector3 direction;

        int level;
        /// <summary>
        /// Deadline on the Time.realtimeSinceStartup clock that ends the UPDATE wait.
        /// </summary>
        float timeout;

        List<IAgent> agents;

        public RegionRandomTrigger(ITriggerConfig config)
        {
            // A config of any other type makes this cast throw InvalidCastException; the actions
            // and conditions arrays are read without null checks.
            RegionRandomTriggerConfig randomConfig = (RegionRandomTriggerConfig)config;

            triggerType = TriggerType.REGION_RANDOM;
            triggerState = TriggerState.START;

            delay = randomConfig.delay;
            searchType = randomConfig.searchType;
            searchCount = randomConfig.searchCount;
            interruptTypes = randomConfig.interruptTypes;
            target = randomConfig.target;

            int actionLength = randomConfig.actions.Length;
            actions = new IAction[actionLength];
            for (int i = 0; i < actionLength; i++)
            {
                actions[i] = CombatReflection.Reflect(randomConfig.actions[i]);
            }

            int conditionLength = randomConfig.conditions.Length;
            conditions = new ICondition[conditionLength];
            for (int i = 0; i < conditionLength; i++)
            {
                conditions[i] = CombatReflection.Reflect(randomConfig.conditions[i]);
            }

            attacker = null;
            attackee = null;
            position = Vector3.zero;
            direction = Vector3.zero;

            level = 0;
            timeout = 0.0f;

            agents = new List<IAgent>();
        }

        public override IAgent Attacker
        {
            get { return attacker; }
            set { attacker = value; }
        }

        public override IAgent Attackee
        {
            get { return attackee; }
            set { attackee = value; }
        }

        public override Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public override Vector3 Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public override int Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// Moves at most one state per call. The firing call still returns EXECUTING, and CONTINUE
        /// appears from the following call on.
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

                default:
                    return TriggerResult.CONTINUE;
            }
        }

        /// <summary>
        /// DEAD and MISSIONCOMPLETE end the trigger, and INTERRUPT ends it when CheckInterruptType
        /// accepts the type; every event returns true.
        /// </summary>
        public override bool OnEvent(IEvent e)
        {
            EventType eventType = e.eventType;

            switch (eventType)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;

                case EventType.CORPSE:
                    break;

                case EventType.USESKILL:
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

        void OnDead(IEvent e)
        {
            ChangeState(TriggerState.END);
        }

        void OnInterrupt(IEvent e)
        {
            // INTERRUPT events must be InterruptEvent instances, or this cast throws.
            InterruptEvent interruptEvent = (InterruptEvent)e;
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)interruptEvent.interruptType))
            {
                ChangeState(TriggerState.END);
            }
        }

        void OnMissionComplete(IEvent e)
        {
            ChangeState(TriggerState.END);
        }

        void ChangeState(TriggerState state)
        {
            triggerState = state;
        }

        TriggerResult OnStart()
        {
            // With delay 0.5 and a clock of 3.0, the first Execute at or after 3.5 moves to
            // TRIGGER.
            timeout = delay + Time.realtimeSinceStartup;
            ChangeState(TriggerState.UPDATE);
            return TriggerResult.EXECUTING;
        }

        TriggerResult OnUpdate()
        {
            // Only flips the state; the firing waits for the next Execute.
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(TriggerState.TRIGGER);
            }
            return TriggerResult.EXECUTING;
        }

        TriggerResult OnTrigger()
        {
            System.Collections.Generic.IDictionary<ulong, IAgent> agentsx = CombatManager.Agents;
            if (null != agentsx)
            {
                // The candidates are copied into the scratch list because the filters below remove
                // entries from it.
                agents.Clear();
                foreach (IAgent agent in agentsx.Values)
                {
                    agents.Add(agent);
                }
            }

            // Filtering must come before RandomSelect, so that the searchCount picks come only
            // from eligible agents.
            CheckSearchType(searchType, attacker, attackee, agents, target);
            Parallel(level, conditions, attacker, attackee, position, agents);
            RandomSelect(agents, searchCount);
            Process(level, actions, attacker, attackee, position, direction, agents);

            // Single firing: from now on Execute returns CONTINUE.
            ChangeState(TriggerState.END);

            return TriggerResult.EXECUTING;
        }

        TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }

        /// <summary>
        /// Trims the list in place to n random agents and returns the same list. n of zero or less
        /// clears it, and an empty list or n at least the count is left as is. n = 1 draws one
        /// index. Larger n runs a full Fisher-Yates shuffle and keeps the first n, so 4 agents with
        /// n = 2 lose the last 2 shuffled entries.
        /// </summary>
        static List<IAgent> RandomSelect(List<IAgent> agents, int n)
        {
            if (n <= 0)
            {
                agents.Clear();
                return agents;
            }

            int agentCount = agents.Count;
            if (0 == agentCount || n >= agentCount)
            {
                return agents;
            }

            int pos = 0;

            if (1 == n)
            {
                // Random.Range with ints never returns agentCount, so the index is in range.
                pos = Random.Range(0, agentCount);
                IAgent agent = agents[pos];

                agents.Clear();
                agents.Add(agent);

                return agents;
            }

            for (int i = 0; i < agentCount; i++)
            {
                // Swaps with a random entry from position i onward.
                pos = Random.Range(0, agentCount - i) + i;

                IAgent agent = agents[i];
                agents[i] = agents[pos];
                agents[pos] = agent;
            }

            agents.RemoveRange(n, agentCount - n);

            return agents;
        }

        /// <summary>
        /// Removes agents for which the condition returns true, so conditions exclude agents rather
        /// than admit them. The loop runs backwards so RemoveAt does not shift entries not yet
        /// visited.
        /// </summary>
        void Parallel(int level, ICondition condition, IAgent attacker, IAgent attackee, Vector3 position, List<IAgent> agents)
        {
            if (null != agents)
            {
                int agentsCount = agents.Count;
                for (int i = agentsCount - 1; i >= 0; i--)
                {
                    if (condition.Execute(level, attacker, attackee, position, agents[i]))
                    {
                        agents.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Conditions apply in turn to the same shrinking list.
        /// </summary>
        void Parallel(int level, ICondition[] conditions, IAgent attacker, IAgent attackee, Vector3 position, List<IAgent> agents)
        {
            for (int i = 0; null != conditions && i < conditions.Length; i++)
            {
                Parallel(level, conditions[i], attacker, attackee, position, agents);
            }
        }

        void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction)
        {
            for (int i = 0; null != actions && i < actions.Length; i++)
            {
                actions[i].Execute(level, attacker, attackee, target, position, direction);
            }
        }

        /// <summary>
        /// Each agent in the list gets every action in array order, with agents visited last to
        /// first.
        /// </summary>
        void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, Vector3 position, Vector3 direction, List<IAgent> agents)
        {
            if (null != agents)
            {
                int agentCount = agents.Count;
                for (int i = agentCount - 1; i >= 0; i--)
                {
                    Process(level, actions, attacker, attackee, agents[i], position, direction);
                }
            }
        }

        /// <summary>
        /// Keeps only agents that CombatUtility.CheckSearchType accepts, walking backwards so
        /// removal is safe.
        /// </summary>
        void CheckSearchType(SearchType searchType, IAgent attacker, IAgent attackee, List<IAgent> agents, bool target)
        {
            if (null != agents)
            {
                int agentsCount = agents.Count;
                for (int i = agentsCount - 1; i >= 0; i--)
                {
                    if (!CombatUtility.CheckSearchType(searchType, attacker, attackee, agents[i], target))
                    {
                        agents.RemoveAt(i);
                    }
                }
            }
        }
    }
}
