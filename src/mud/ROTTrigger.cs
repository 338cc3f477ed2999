/*
 * Applies actions repeatedly to a whole group of agents. After a delay, each tick gathers every
 * registered agent, keeps those that match the search type and that no condition excludes, and
 * runs every action on each of them. Execute dispatches on triggerState and is meant to be polled:
 * each TRIGGER tick rearms the timeout with repeatRate and returns to UPDATE until repeatCount is
 * used up, then moves to END. It picks no single target and keeps no record of agents hit, so the
 * same agent can be affected on every tick.
 */
using UnityEngine;
using System.Collections.Generic;
using mud.combat.action;
using mud.combat.agent;
using mud.combat.condition;

namespace mud
{
	namespace combat
	{
		namespace trigger
		{
			public class ROTTrigger : ITrigger
			{
				private TriggerState triggerState;
				private float delay;
				private float repeatRate;
				/// <summary>
				/// Ticks remaining; decremented once per tick.
				/// </summary>
				private int repeatCount;
				private int interruptTypes;
				private bool target;
				private SearchType searchType;
				private IAction[] actions;
				private ICondition[] conditions;
				private IAgent attacker;
				private IAgent attackee;
				private Vector3 position;
				private Vector3 direction;
				private int level;
				/// <summary>
				/// Absolute time, in Time.realtimeSinceStartup seconds, at which UPDATE hands over
				/// to TRIGGER.
				/// </summary>
				private float timeout;
				/// <summary>
				/// Scratch list of target agents, refilled and filtered on each tick.
				/// </summary>
				private List<IAgent> agents;

				// Constructor
				public ROTTrigger(ITriggerConfig config)
				{
					// The cast throws if config is not a ROTTriggerConfig.
					ROTTriggerConfig rotTriggerConfig = (ROTTriggerConfig)config;

					this.triggerType = TriggerType.ROT;
					this.triggerState = TriggerState.START;
					this.delay = rotTriggerConfig.delay;
					this.repeatRate = rotTriggerConfig.repeatRate;
					this.repeatCount = rotTriggerConfig.repeatCount;
					this.interruptTypes = rotTriggerConfig.interruptTypes;
					this.target = rotTriggerConfig.target;
					this.searchType = rotTriggerConfig.searchType;
					// Each configured action and condition is turned into a live instance through
					// CombatReflection.
					int len = rotTriggerConfig.actions.Length;
					this.actions = new IAction[len];
					for(int i = 0; i < len; i++)
					{
						this.actions[i] = CombatReflection.Reflect(rotTriggerConfig.actions[i]);
					}
					len = rotTriggerConfig.conditions.Length;
					this.conditions = new ICondition[len];
					for(int i = 0; i < len; i++)
					{
						this.conditions[i] = CombatReflection.Reflect(rotTriggerConfig.conditions[i]);
					}
					this.attacker = null;
					this.attackee = null;
					this.position = Vector3.zero;
					this.direction = Vector3.zero;
					this.level = 0;
					this.timeout = 0.0f;
					this.agents = new List<IAgent>();
				}

				public override IAgent Attacker
				{
					get
					{
						return this.attacker;
					}
					set
					{
						this.attacker = value;
					}
				}

				public override IAgent Attackee
				{
					get
					{
						return this.attackee;
					}
					set
					{
						this.attackee = value;
					}
				}

				public override Vector3 Position
				{
					get
					{
						return this.position;
					}
					set
					{
						this.position = value;
					}
				}

				public override Vector3 Direction
				{
					get
					{
						return this.direction;
					}
					set
					{
						this.direction = value;
					}
				}

				public override int Level
				{
					get
					{
						return this.level;
					}
					set
					{
						this.level = value;
					}
				}

				// Execute
				public override TriggerResult Execute()
				{
					// Returns EXECUTING while ticks remain, and CONTINUE in END, INVALID or any
					// unlisted state.
					switch(this.triggerState)
					{
						case TriggerState.INVALID:
							return TriggerResult.CONTINUE;
						case TriggerState.START:
							return this.OnStart();
						case TriggerState.UPDATE:
							return this.OnUpdate();
						case TriggerState.TRIGGER:
							return this.OnTrigger();
						case TriggerState.END:
							return this.OnEnd();
						default:
							return TriggerResult.CONTINUE;
					}
				}

				// OnEvent
				public override bool OnEvent(IEvent e)
				{
					// Event types not listed here are ignored, and the method returns true in
					// every case.
					switch(e.eventType)
					{
						case EventType.DEAD:
							this.OnDead(e);
							break;
						case EventType.INTERRUPT:
							this.OnInterrupt(e);
							break;
						case EventType.MISSIONCOMPLETE:
							this.OnMissionComplete(e);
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
					InterruptEvent interruptEvent = (InterruptEvent)e;
					// Only interrupts whose type is in the configured mask stop the ticks; any
					// other interrupt leaves its state unchanged.
					if(CombatUtility.CheckInterruptType(this.interruptTypes, (int)interruptEvent.interruptType))
					{
						this.ChangeState(TriggerState.END);
					}
				}

				private void OnMissionComplete(IEvent e)
				{
					this.ChangeState(TriggerState.END);
				}

				// ChangeState
				private void ChangeState(TriggerState state)
				{
					this.triggerState = state;
				}

				// OnStart
				private TriggerResult OnStart()
				{
					// Example: a delay of 2 at time 5.0 sets timeout to 7.0, so the first tick
					// runs on the first UPDATE at or after 7.0.
					this.timeout = this.delay + Time.realtimeSinceStartup;
					this.ChangeState(TriggerState.UPDATE);
					return TriggerResult.EXECUTING;
				}

				// OnUpdate
				private TriggerResult OnUpdate()
				{
					if(this.timeout <= Time.realtimeSinceStartup)
					{
						this.ChangeState(TriggerState.TRIGGER);
					}
					return TriggerResult.EXECUTING;
				}

				// OnTrigger
				private TriggerResult OnTrigger()
				{
					// Example: a repeatCount of 3 runs three ticks, and the fourth entry into
					// TRIGGER sees 0 and ends without acting. A starting count of 0 ends without
					// any tick.
					if(this.repeatCount < 1)
					{
						this.ChangeState(TriggerState.END);
						return TriggerResult.EXECUTING;
					}
					this.repeatCount--;

					// The next tick is scheduled before the actions run, so the interval is
					// counted from the start of this tick.
					this.timeout = this.repeatRate + Time.realtimeSinceStartup;
					this.ChangeState(TriggerState.UPDATE);

					// The candidate list is rebuilt from every registered agent on each tick.
					IDictionary<ulong, IAgent> agentMap = CombatManager.Agents;
					if(agentMap != null)
					{
						this.agents.Clear();
						foreach(IAgent agent in agentMap.Values)
						{
							this.agents.Add(agent);
						}
					}
					// Search type filtering runs first, then every agent that a condition returns
					// true for is dropped, and then the actions run on each agent left.
					this.CheckSearchType(this.searchType, this.attacker, this.attackee, this.agents, this.target);
					this.Parallel(this.level, this.conditions, this.attacker, this.attackee, this.position, this.agents);
					this.Process(this.level, this.actions, this.attacker, this.attackee, this.position, this.direction, this.agents);

					return TriggerResult.EXECUTING;
				}

				private TriggerResult OnEnd()
				{
					return TriggerResult.CONTINUE;
				}

				/// <summary>
				/// Removes every agent for which the condition returns true. The loop runs backward
				/// so that RemoveAt does not shift the agents still to be checked.
				/// </summary>
				private void Parallel(int level, ICondition condition, IAgent attacker, IAgent attackee, Vector3 position, List<IAgent> agents)
				{
					if(agents != null)
					{
						int count = agents.Count;
						for(int i = count - 1; i >= 0; i--)
						{
							if(condition.Execute(level, attacker, attackee, position, agents[i]))
							{
								agents.RemoveAt(i);
							}
						}
					}
				}

				/// <summary>
				/// Applies the conditions one after another to the same shrinking list, so an agent
				/// survives only if no condition returns true for it.
				/// </summary>
				private void Parallel(int level, ICondition[] conditions, IAgent attacker, IAgent attackee, Vector3 position, List<IAgent> agents)
				{
					for(int i = 0; conditions != null && i < conditions.Length; i++)
					{
						this.Parallel(level, conditions[i], attacker, attackee, position, agents);
					}
				}

				/// <summary>
				/// Runs every action in config order against a single target.
				/// </summary>
				private void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction)
				{
					for(int i = 0; actions != null && i < actions.Length; i++)
					{
						actions[i].Execute(level, attacker, attackee, target, position, direction);
					}
				}

				/// <summary>
				/// Visits agents from last to first, so the actions reach the agents in the reverse
				/// of their list order.
				/// </summary>
				private void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, Vector3 position, Vector3 direction, List<IAgent> agents)
				{
					if(agents != null)
					{
						int count = agents.Count;
						for(int i = count - 1; i >= 0; i--)
						{
							this.Process(level, actions, attacker, attackee, agents[i], position, direction);
						}
					}
				}

				/// <summary>
				/// Keeps only the agents that CombatUtility.CheckSearchType accepts for this
				/// attacker, attackee and target flag.
				/// </summary>
				private void CheckSearchType(SearchType searchType, IAgent attacker, IAgent attackee, List<IAgent> agents, bool target)
				{
					if(agents != null)
					{
						int count = agents.Count;
						for(int i = count - 1; i >= 0; i--)
						{
							if(!CombatUtility.CheckSearchType(searchType, attacker, attackee, agents[i], target))
							{
								agents.RemoveAt(i);
							}
						}
					}
				}
			}
		}
	}
}
