/*
 * Runs a chained effect. After a delay it applies actions1 to the current attackee, then jumps
 * repeatCount times to a random other agent and applies actions2 there, all inside a single
 * Execute call. Execute dispatches on triggerState and is meant to be polled: START arms a timer,
 * UPDATE waits for it, and TRIGGER performs every jump and then moves to END. Each jump refills
 * the shared agents list from CombatManager.Agents and narrows it by search type, by chain
 * membership and by conditions2. One FatalBondsChainManager is shared by all jumps and handed to
 * every BUFF action, so agents already in the chain are skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using mud.combat.action;
using mud.combat.agent;
using mud.combat.buff;
using mud.combat.condition;

namespace mud
{
	namespace combat
	{
		namespace trigger
		{
			// FatalBondsTrigger
			public class FatalBondsTrigger : ITrigger
			{
				/// <summary>
				/// Current step of the state machine. Execute reads it; ChangeState and the event
				/// handlers write it.
				/// </summary>
				private TriggerState triggerState;
				private float delay;
				private bool target;
				/// <summary>
				/// Number of jumps after the first hit. Because it is a float, the loop in
				/// OnTrigger runs once for each whole number below it, e.g. 2.5 gives three jumps
				/// (i = 0, 1, 2).
				/// </summary>
				private float repeatCount;
				/// <summary>
				/// Mask of interrupt types that end this trigger, tested by
				/// CombatUtility.CheckInterruptType in OnInterrupt.
				/// </summary>
				private int interruptTypes;
				private SearchType searchType;
				/// <summary>
				/// actions1 hit the initial attackee; actions2 and conditions2 are used for every
				/// later jump.
				/// </summary>
				private IAction[] actions1;
				private IAction[] actions2;
				private ICondition[] conditions2;
				private IAgent attacker;
				/// <summary>
				/// The current link of the chain. OnTrigger moves it to each newly chosen agent, so
				/// the next search is made relative to that agent.
				/// </summary>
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
				/// Scratch list of candidate agents, refilled and filtered on each jump.
				/// </summary>
				private List<IAgent> agents;
				private List<ulong> triggeredAgents;

				// Constructor
				public FatalBondsTrigger(ITriggerConfig config)
				{
					// The cast throws if config is not a FatalBondsTriggerConfig.
					FatalBondsTriggerConfig fatalBondsTriggerConfig = (FatalBondsTriggerConfig)config;

					this.triggerType = TriggerType.FATALBONDS;
					this.triggerState = TriggerState.START;
					this.delay = fatalBondsTriggerConfig.delay;
					this.target = fatalBondsTriggerConfig.target;
					this.repeatCount = fatalBondsTriggerConfig.repeatCount;
					this.interruptTypes = fatalBondsTriggerConfig.interruptTypes;
					this.searchType = fatalBondsTriggerConfig.searchType;
					// Each configured action and condition is turned into a live instance through
					// CombatReflection, in the same order as in the config.
					int len = fatalBondsTriggerConfig.actions1.Length;
					this.actions1 = new IAction[len];
					for(int i = 0; i < len; i++)
					{
						this.actions1[i] = CombatReflection.Reflect(fatalBondsTriggerConfig.actions1[i]);
					}
					len = fatalBondsTriggerConfig.actions2.Length;
					this.actions2 = new IAction[len];
					for(int i = 0; i < len; i++)
					{
						this.actions2[i] = CombatReflection.Reflect(fatalBondsTriggerConfig.actions2[i]);
					}
					len = fatalBondsTriggerConfig.conditions2.Length;
					this.conditions2 = new ICondition[len];
					for(int i = 0; i < len; i++)
					{
						this.conditions2[i] = CombatReflection.Reflect(fatalBondsTriggerConfig.conditions2[i]);
					}
					// The combat context starts empty and is filled through the public properties
					// before the trigger runs.
					this.attacker = null;
					this.attackee = null;
					this.position = Vector3.zero;
					this.direction = Vector3.zero;
					this.level = 0;
					this.timeout = 0.0f;
					this.agents = new List<IAgent>();
					this.triggeredAgents = new List<ulong>();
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
					// Returns EXECUTING while the trigger still has work, and CONTINUE in END,
					// INVALID or any unlisted state.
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
					// Only interrupts whose type is in the configured mask stop the trigger; any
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
					// Example: a delay of 1.5 at time 10.0 sets timeout to 11.5, and the first
					// UPDATE at or after 11.5 moves on to TRIGGER.
					this.timeout = this.delay + Time.realtimeSinceStartup;
					this.ChangeState(TriggerState.UPDATE);
					return TriggerResult.EXECUTING;
				}

				// OnUpdate
				private TriggerResult OnUpdate()
				{
					// Because the test uses <=, a delay of zero or less fires on the next Execute
					// call after START.
					if(this.timeout <= Time.realtimeSinceStartup)
					{
						this.ChangeState(TriggerState.TRIGGER);
					}
					return TriggerResult.EXECUTING;
				}

				// OnTrigger
				private TriggerResult OnTrigger()
				{
					// A fresh chain manager is made for each firing, so agents hit in an earlier
					// firing are not excluded.
					FatalBondsChainManager fatalBondsChainManager = new FatalBondsChainManager();
					this.OnTrigger(true, fatalBondsChainManager);
					// The int counter is compared with the float repeatCount; e.g. 2 gives two
					// jumps and 0 gives none.
					for(int i = 0; i < this.repeatCount; i++)
					{
						this.OnTrigger(false, fatalBondsChainManager);
					}
					// END is reached in the same call that did all the jumps, so the next Execute
					// returns CONTINUE.
					this.ChangeState(TriggerState.END);
					return TriggerResult.EXECUTING;
				}

				// OnTrigger
				private void OnTrigger(bool first, FatalBondsChainManager fatalBondsChainManager)
				{
					if(fatalBondsChainManager == null)
						return;

					if(first)
					{
						// With no attackee the first hit is skipped and the chain starts empty, so
						// later jumps may pick any agent that passes the filters.
						if(this.attackee != null)
						{
							this.Process(this.level, this.actions1, this.attacker, this.attackee, this.attackee, this.position, this.direction, fatalBondsChainManager);
							fatalBondsChainManager.Add(this.attackee);
						}
					}
					else
					{
						// The list is cleared first so that agents from an earlier jump do not
						// carry over into this snapshot of every registered agent.
						this.agents.Clear();
						IDictionary<ulong, IAgent> agentMap = CombatManager.Agents;
						if(agentMap != null)
						{
							foreach(IAgent agent in agentMap.Values)
							{
								this.agents.Add(agent);
							}
						}
						// The filters run in this order on the same list: search type relative to
						// the current attacker and attackee, then removal of agents already in the
						// chain, then removal of agents that any condition in conditions2 matches.
						this.CheckSearchType(this.searchType, this.attacker, this.attackee, this.agents, this.target);
						this.CheckFatalBondsChain(this.attacker, this.agents, fatalBondsChainManager);
						this.Parallel(this.level, this.conditions2, this.attacker, this.attackee, this.position, this.agents);
						int len = this.agents.Count;
						if(len > 0)
						{
							// Random.Range with int bounds excludes the upper bound, so the index
							// falls in 0..len-1.
							IAgent agent = this.agents[UnityEngine.Random.Range(0, len)];
							if(agent != null)
							{
								this.Process(this.level, this.actions2, this.attacker, this.attackee, agent, this.position, this.direction, fatalBondsChainManager);
								// Moving attackee here makes the chosen agent the origin for the
								// next jump's search and the attackee passed to that jump's
								// actions.
								this.attackee = agent;
								fatalBondsChainManager.Add(agent);
							}
						}
					}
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
				/// BUFF actions get the shared chain manager set before they execute, so each of
				/// them works with the same record of agents in the chain.
				/// </summary>
				private void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction, FatalBondsChainManager fatalBondsChainManager)
				{
					for(int i = 0; actions != null && i < actions.Length; i++)
					{
						if(actions[i].actionType == ActionType.BUFF)
						{
							((BuffAction)actions[i]).FatalBondsChain = fatalBondsChainManager;
						}
						actions[i].Execute(level, attacker, attackee, target, position, direction);
					}
				}

				/// <summary>
				/// Keeps only the agents that CombatUtility.CheckSearchType accepts for this
				/// attacker, attackee and target flag, removing the rest from the back.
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

				/// <summary>
				/// Drops agents already recorded in the chain manager. If the attacker is null, the
				/// list is left as it is.
				/// </summary>
				private void CheckFatalBondsChain(IAgent attacker, List<IAgent> agents, FatalBondsChainManager fatalBondsChainManager)
				{
					if(agents != null && attacker != null && fatalBondsChainManager != null)
					{
						int count = agents.Count;
						for(int i = count - 1; i >= 0; i--)
						{
							if(fatalBondsChainManager.Contains(agents[i]))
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
