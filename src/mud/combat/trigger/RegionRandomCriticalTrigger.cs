/*
 * Applies actions once, after a delay, to the attackee and a random number of other agents. That
 * number is rolled from weighted config entries that depend on the attacker's FlameblastLevel.
 * OnStart arms the delay and fixes searchCount at 1 when the level is zero or less, or at the
 * result of CalculateSearchCount otherwise. After the delay, OnTrigger either hits the attackee
 * alone or gathers agents from CombatManager.Agents, filters them by search type and conditions,
 * draws searchCount - 1 of them and appends the attackee. The state then becomes END, which a
 * DEAD, MISSIONCOMPLETE or matching INTERRUPT event can also cause earlier.
 */
namespace mud.combat.trigger
{
    using System.Collections.Generic;
    using UnityEngine;
    using mud.combat.action;
    using mud.combat.agent;
    using mud.combat.condition;

    public class RegionRandomCriticalTrigger : ITrigger
    {
        TriggerState triggerState;

        #region config
        float delay;
        /// <summary>
        /// Config ids, one for each possible hit count; entry i stands for i + 1 agents and is
        /// resolved into a weight in CalculateSearchCount.
        /// </summary>
        int[] criticals;
        SearchType searchType;
        /// <summary>
        /// Compared with an interrupt's type by CombatUtility.CheckInterruptType to decide whether
        /// the interrupt ends the trigger.
        /// </summary>
        int interruptTypes;
        IAction[] actions;
        ICondition[] conditions;
        #endregion

        IAgent attacker;
        IAgent attackee;
        Vector3 position;
        Vector3 direction;

        int level;
        float timeout;
        /// <summary>
        /// Total agents to hit, including the attackee; 0 until OnStart sets it.
        /// </summary>
        int searchCount;
        /// <summary>
        /// Paired with the division by 100 in CalculateSearchCount, so a weight value ends up
        /// multiplied by 100 before the int cast; for example, 50 becomes 5000.
        /// </summary>
        static readonly float PERCENTSCALE = 10000f;
        /// <summary>
        /// Scratch list filled during the single firing.
        /// </summary>
        List<IAgent> agents;

        public RegionRandomCriticalTrigger(ITriggerConfig config)
        {
            // Throws InvalidCastException for any other config type. criticals keeps a reference
            // to the config's array rather than a copy.
            RegionRandomCriticalTriggerConfig randomCriticalConfig = (RegionRandomCriticalTriggerConfig)config;

            triggerType = TriggerType.REGION_RANDOM_CRITICAL;
            triggerState = TriggerState.START;

            delay = randomCriticalConfig.delay;
            criticals = randomCriticalConfig.criticals;
            searchType = randomCriticalConfig.searchType;
            interruptTypes = randomCriticalConfig.interruptTypes;

            int actionLength = randomCriticalConfig.actions.Length;
            actions = new IAction[actionLength];
            for (int i = 0; i < actionLength; i++)
            {
                actions[i] = CombatReflection.Reflect(randomCriticalConfig.actions[i]);
            }

            int conditionLength = randomCriticalConfig.conditions.Length;
            conditions = new ICondition[conditionLength];
            for (int i = 0; i < conditionLength; i++)
            {
                conditions[i] = CombatReflection.Reflect(randomCriticalConfig.conditions[i]);
            }

            attacker = null;
            attackee = null;
            position = Vector3.zero;
            direction = Vector3.zero;

            level = 0;
            timeout = 0.0f;
            searchCount = 0;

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
        /// One state step per call. EXECUTING is returned while active, and CONTINUE in END,
        /// INVALID or an unknown state.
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
        /// DEAD and MISSIONCOMPLETE end the trigger, INTERRUPT ends it when the type matches
        /// interruptTypes, and other events are ignored; true is returned for every event.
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
            // An INTERRUPT event has to be an InterruptEvent, or this cast throws.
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
            // Attacker must already be assigned, since its Attributes are read below. The hit
            // count is rolled once here, not at firing time, so a later level change does not
            // affect it.
            timeout = delay + Time.realtimeSinceStartup;

            int criticalLevel = attacker.Attributes.FlameblastLevel;
            if (criticalLevel <= 0)
            {
                // A zero or negative level skips the roll, so only the attackee is hit.
                searchCount = 1;
            }
            else
            {
                searchCount = CalculateSearchCount(criticals, criticalLevel);
            }

            ChangeState(TriggerState.UPDATE);
            return TriggerResult.EXECUTING;
        }

        TriggerResult OnUpdate()
        {
            // Checked once per Execute; the firing happens on the following call.
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(TriggerState.TRIGGER);
            }
            return TriggerResult.EXECUTING;
        }

        TriggerResult OnTrigger()
        {
            // With searchCount 1, only the attackee receives the actions. With 3, up to two other
            // eligible agents are drawn and the attackee is appended, giving at most three
            // targets. Either way the trigger fires just this once.
            if (1 == searchCount)
            {
                // The list is not cleared before this Add; this branch runs only on the single
                // visit to TRIGGER.
                agents.Add(attackee);
                Process(level, actions, attacker, attackee, position, direction, agents);
            }
            else if (searchCount > 1)
            {
                System.Collections.Generic.IDictionary<ulong, IAgent> agentsx = CombatManager.Agents;
                if (null != agentsx)
                {
                    agents.Clear();
                    foreach (IAgent agent in agentsx.Values)
                    {
                        agents.Add(agent);
                    }
                }

                // The search-type check always gets false as its target flag here; this class has
                // no configured target flag.
                CheckSearchType(searchType, attacker, attackee, agents, false);
                Parallel(level, conditions, attacker, attackee, position, agents);
                // One slot is kept for the attackee, so searchCount - 1 others are drawn; fewer
                // remain if filtering left fewer.
                RandomSelect(agents, searchCount - 1);
                // Added after filtering and selection, so the attackee receives the actions
                // whatever the search type and conditions say about it.
                agents.Add(attackee);
                Process(level, actions, attacker, attackee, position, direction, agents);
            }

            // END is set even when searchCount is below 1 and nothing ran.
            ChangeState(TriggerState.END);
            return TriggerResult.EXECUTING;
        }

        TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }

        /// <summary>
        /// Trims the list in place to n random members and returns the same list. n of zero or less
        /// empties it, while an empty list or n at least the count is left unchanged. Otherwise it
        /// picks one index, or shuffles with Fisher-Yates and cuts everything after position n.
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
                // The int Random.Range excludes agentCount, so pos stays a valid index.
                pos = Random.Range(0, agentCount);
                IAgent agent = agents[pos];

                agents.Clear();
                agents.Add(agent);

                return agents;
            }

            for (int i = 0; i < agentCount; i++)
            {
                // Draws from the not-yet-fixed suffix starting at i, so every ordering is equally
                // likely.
                pos = Random.Range(0, agentCount - i) + i;

                IAgent agent = agents[i];
                agents[i] = agents[pos];
                agents[pos] = agent;
            }

            agents.RemoveRange(n, agentCount - n);

            return agents;
        }

        /// <summary>
        /// Drops each agent for which the condition returns true, walking backwards so RemoveAt
        /// does not skip entries.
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
        /// An agent remains only if every condition returns false for it.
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
        /// Every agent in the list, the appended attackee included, gets all actions in array
        /// order; agents are visited from last to first.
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
        /// Removes agents rejected by CombatUtility.CheckSearchType, iterating backwards so removal
        /// cannot skip entries.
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

        /// <summary>
        /// Rolls a hit count from cumulative weights. Each criticals entry is resolved with the
        /// level into a value, multiplied by 100, and added to a running sum stored in
        /// criticalValues. With values 50 and 50 the sums are 5000 and 10000. percent then falls in
        /// 1..9999, giving 1 below 5000 and 2 from 5000 up.
        /// </summary>
        int CalculateSearchCount(int[] criticals, int criticalLevel)
        {
            int criticalCount = criticals.Length;
            int[] criticalValues = new int[criticalCount];
            int sumValue = 0;

            for (int i = 0; i < criticalCount; i++)
            {
				sumValue += (int)(CombatReflection.Reflect(criticals[i], criticalLevel).value / 100f * PERCENTSCALE);
                criticalValues[i] = sumValue;
            }

            // The int overload of Random.Range excludes sumValue, so when sumValue exceeds 1 the
            // roll stays below the last cumulative sum.
            int percent = Random.Range(1, sumValue);
            for (int i = 0; i < criticalCount; i++)
            {
                // Because the test is strict, an entry whose weight scales to 0 repeats the
                // previous sum and can never be chosen.
                if (percent < criticalValues[i])
                {
                    return i + 1;
                }
            }

            // A count of 1 (the attackee alone) is returned when no cumulative sum exceeds the
            // roll.
            return 1;
        }
    }
}
