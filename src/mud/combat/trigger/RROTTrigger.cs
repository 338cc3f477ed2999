/*
 * Runs a set of actions again and again on agents chosen at random, as a small state machine
 * advanced by repeated calls to Execute. After the configured delay it enters TRIGGER. There it
 * copies the agents from CombatManager.Agents, drops those failing the search-type check, drops
 * those for which any condition returns true, keeps at most searchCount of the rest at random and
 * runs every action on each one. Each firing uses up one repeat and re-arms the timer with
 * repeatRate, so UPDATE and TRIGGER alternate until repeatCount runs out. A DEAD or
 * MISSIONCOMPLETE event, or a matching INTERRUPT, moves the state to END early.
 */
namespace mud.combat.trigger
{
    using System.Collections.Generic;
    using UnityEngine;
    using mud.combat.action;
    using mud.combat.agent;
    using mud.combat.condition;

    public class RROTTrigger : ITrigger
    {
        /// <summary>
        /// Current step of the state machine; Execute dispatches on it and every change goes
        /// through ChangeState.
        /// </summary>
        TriggerState triggerState;

        #region config
        float delay;
        float repeatRate;
        /// <summary>
        /// Remaining firings. OnTrigger decrements this field in place and nothing resets it, so
        /// the instance runs its cycle only once.
        /// </summary>
        int repeatCount;
        int interruptTypes;
        /// <summary>
        /// Forwarded unchanged to CombatUtility.CheckSearchType for every candidate agent.
        /// </summary>
        bool target;
        SearchType searchType;
        /// <summary>
        /// Most agents hit per firing; a value of zero or less hits nobody, because RandomSelect
        /// then clears the list.
        /// </summary>
        int searchCount;
        /// <summary>
        /// Both arrays are built once in the constructor by CombatReflection from the config
        /// entries.
        /// </summary>
        IAction[] actions;
        ICondition[] conditions;
        #endregion

        /// <summary>
        /// Attacker, attackee, position, direction and level are set through the properties and
        /// passed unchanged to the conditions and actions.
        /// </summary>
        IAgent attacker;
        IAgent attackee;
        Vector3 position;
        Vector3 direction;

        int level;
        /// <summary>
        /// Absolute time on the Time.realtimeSinceStartup clock at which UPDATE hands over to
        /// TRIGGER.
        /// </summary>
        float timeout;

        /// <summary>
        /// Scratch list of candidates, reused and refilled on each firing.
        /// </summary>
        List<IAgent> agents;

        /// <summary>
        /// The config must be an RROTTriggerConfig or the cast throws InvalidCastException; its
        /// actions and conditions arrays are read without null checks.
        /// </summary>
        public RROTTrigger(ITriggerConfig config)
        {
            RROTTriggerConfig rROTTriggerConfig = (RROTTriggerConfig)config;

            triggerType = TriggerType.RROT;
            triggerState = TriggerState.START;

            delay = rROTTriggerConfig.delay;
            repeatRate = rROTTriggerConfig.repeatRate;
            repeatCount = rROTTriggerConfig.repeatCount;
            interruptTypes = rROTTriggerConfig.interruptTypes;
            target = rROTTriggerConfig.target;
            searchType = rROTTriggerConfig.searchType;
            searchCount = rROTTriggerConfig.searchCount;

            int actionLength = rROTTriggerConfig.actions.Length;
            actions = new IAction[actionLength];
            for (int i = 0; i < actionLength; i++)
            {
                actions[i] = CombatReflection.Reflect(rROTTriggerConfig.actions[i]);
            }
            int conditionLength = rROTTriggerConfig.conditions.Length;
            conditions = new ICondition[conditionLength];
            for (int i = 0; i < conditionLength; i++)
            {
                conditions[i] = CombatReflection.Reflect(rROTTriggerConfig.conditions[i]);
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
        /// Advances at most one state per call. EXECUTING means the trigger is still active.
        /// CONTINUE comes back once the state is END, INVALID or unknown.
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
        /// DEAD and MISSIONCOMPLETE always end the trigger, INTERRUPT ends it only when its type
        /// matches interruptTypes, and other types are ignored; the result is true in every case.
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
            // An INTERRUPT event must be an InterruptEvent, or this cast throws.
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
            // With delay 2 and a clock reading of 10, the first Execute at or after time 12
            // reaches TRIGGER.
            timeout = delay + Time.realtimeSinceStartup;
            ChangeState(TriggerState.UPDATE);
            return TriggerResult.EXECUTING;
        }

        TriggerResult OnUpdate()
        {
            // The switch happens here, but the firing itself waits for the next Execute call.
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(TriggerState.TRIGGER);
            }
            return TriggerResult.EXECUTING;
        }

        TriggerResult OnTrigger()
        {
            // With repeatCount 3, the firings leave it at 2, 1 and 0, and the fourth visit ends
            // the trigger, so there are exactly three firings. With 0, nothing fires.
            if (repeatCount < 1)
            {
                ChangeState(TriggerState.END);
                return TriggerResult.EXECUTING;
            }

            --repeatCount;
            // The next wait is timed from this firing, so later firings come repeatRate apart.
            timeout = repeatRate + Time.realtimeSinceStartup;
            ChangeState(TriggerState.UPDATE);

            System.Collections.Generic.IDictionary<ulong, IAgent> agentsx = CombatManager.Agents;
            if (null != agentsx)
            {
                // A copy is taken because the filtering steps below remove entries from the list.
                agents.Clear();
                foreach (IAgent agent in agentsx.Values)
                {
                    agents.Add(agent);
                }
            }

            // Eligibility filtering runs before the random pick, so the searchCount picks are
            // drawn only from agents that passed.
            CheckSearchType(searchType, attacker, attackee, agents, target);
            Parallel(level, conditions, attacker, attackee, position, agents);
            RandomSelect(agents, searchCount);
            Process(level, actions, attacker, attackee, position, direction, agents);

            return TriggerResult.EXECUTING;
        }

        TriggerResult OnEnd()
        {
            return TriggerResult.CONTINUE;
        }

        /// <summary>
        /// Trims the list in place to n random members and returns the same list. n of zero or less
        /// empties it; an empty list, or n at least the count, leaves it as is. For n of 1 one
        /// index is drawn. Otherwise a Fisher-Yates shuffle runs and the tail is cut, so with 5
        /// agents and n = 3 the last 2 shuffled entries go.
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
                // The int overload of Random.Range excludes its upper bound, so pos is always a
                // valid index.
                pos = Random.Range(0, agentCount);
                IAgent agent = agents[pos];

                agents.Clear();
                agents.Add(agent);

                return agents;
            }

            for (int i = 0; i < agentCount; i++)
            {
                // Swaps in an entry from the unfixed suffix i..agentCount-1, giving every ordering
                // the same chance.
                pos = Random.Range(0, agentCount - i) + i;

                IAgent agent = agents[i];
                agents[i] = agents[pos];
                agents[pos] = agent;
            }

            agents.RemoveRange(n, agentCount - n);

            return agents;
        }

        /// <summary>
        /// Removes each agent for which the condition returns true, so a condition works as an
        /// exclusion test. The loop runs backwards so that RemoveAt cannot shift entries not yet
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
        /// An agent survives only if every condition returns false for it.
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
        /// Each remaining agent receives the whole action list in array order, with agents visited
        /// from the end of the list to the start.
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
        /// Keeps only agents accepted by CombatUtility.CheckSearchType for this attacker, attackee
        /// and target flag, walking backwards so removal is safe while iterating.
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
