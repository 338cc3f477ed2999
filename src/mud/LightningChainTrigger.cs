/*
 * Runs a chain effect that hops over time. After a delay it applies actions1 to the attackee, then
 * every repeatRate seconds jumps to a random agent not yet hit and applies actions2. Execute
 * dispatches on triggerState and is meant to be polled: each TRIGGER performs one hop and then
 * either returns to UPDATE with a new timeout or moves to END. Agents already hit are remembered
 * by Key in triggeredAgents and excluded from later hops. Before they execute, BUFF actions get a
 * Decay value: decay1 on the first hit, and decay2 times the hop number afterwards.
 */
using UnityEngine;
using System;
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
			// LightningChainTrigger
			public class LightningChainTrigger : ITrigger
			{
				private TriggerState triggerState;
				private float delay;
				private bool target;
				private float repeatRate;
				/// <summary>
				/// Hops remaining after the first hit; OnTrigger counts it down as hops are made.
				/// </summary>
				private float repeatCount;
				private int interruptTypes;
				private SearchType searchType;
				/// <summary>
				/// Decay handed to BUFF actions on the first hit. For later hops, decay2 is
				/// multiplied by decay2Count.
				/// </summary>
				private float decay1;
				private IAction[] actions1;
				private float decay2;
				private IAction[] actions2;
				private ICondition[] conditions2;
				private IAgent attacker;
				private IAgent attackee;
				private Vector3 position;
				private Vector3 direction;
				private int level;
				private float timeout;
				/// <summary>
				/// Hop number used as the decay2 multiplier. It starts at 1 and rises after each
				/// later hop.
				/// </summary>
				private int decay2Count;
				/// <summary>
				/// True until the first hit is made; OnTrigger uses it to choose between actions1
				/// and actions2.
				/// </summary>
				private bool first;
				private List<IAgent> agents;
				/// <summary>
				/// Keys of the agents hit so far, read by CheckLightningChain to exclude them from
				/// later hops.
				/// </summary>
				private List<ulong> triggeredAgents;

				// Constructor
				public LightningChainTrigger(ITriggerConfig config)
				{
					// The cast throws if config is not a LightningChainTriggerConfig.
					LightningChainTriggerConfig lightningChainTriggerConfig = (LightningChainTriggerConfig)config;

					this.triggerType = TriggerType.LIGHTNINGCHAIN;
					this.triggerState = TriggerState.START;
					this.delay = lightningChainTriggerConfig.delay;
					this.target = lightningChainTriggerConfig.target;
					this.repeatRate = lightningChainTriggerConfig.repeatRate;
					this.repeatCount = lightningChainTriggerConfig.repeatCount;
					this.interruptTypes = lightningChainTriggerConfig.interruptTypes;
					this.searchType = lightningChainTriggerConfig.searchType;
					this.decay1 = lightningChainTriggerConfig.decay1;
					// Each configured action and condition is turned into a live instance through
					// CombatReflection, keeping the config order.
					int len = lightningChainTriggerConfig.actions1.Length;
					this.actions1 = new IAction[len];
					for(int i = 0; i < len; i++)
					{
						this.actions1[i] = CombatReflection.Reflect(lightningChainTriggerConfig.actions1[i]);
					}
					this.decay2 = lightningChainTriggerConfig.decay2;
					len = lightningChainTriggerConfig.actions2.Length;
					this.actions2 = new IAction[len];
					for(int i = 0; i < len; i++)
					{
						this.actions2[i] = CombatReflection.Reflect(lightningChainTriggerConfig.actions2[i]);
					}
					len = lightningChainTriggerConfig.conditions2.Length;
					this.conditions2 = new ICondition[len];
					for(int i = 0; i < len; i++)
					{
						this.conditions2[i] = CombatReflection.Reflect(lightningChainTriggerConfig.conditions2[i]);
					}
					this.attacker = null;
					this.attackee = null;
					this.position = Vector3.zero;
					this.direction = Vector3.zero;
					this.level = 0;
					this.timeout = 0.0f;
					this.decay2Count = 1;
					this.first = true;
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
					// Returns EXECUTING while hops remain or a wait is pending, and CONTINUE in
					// END, INVALID or any unlisted state.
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
					// Only interrupts whose type is in the configured mask stop the chain; any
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
					// Arms the delay before the first hit and marks the next TRIGGER as the first
					// one.
					this.timeout = this.delay + Time.realtimeSinceStartup;
					this.first = true;
					this.ChangeState(TriggerState.UPDATE);
					return TriggerResult.EXECUTING;
				}

				// OnUpdate
				private TriggerResult OnUpdate()
				{
					// Because the test uses <=, a zero delay or repeatRate fires on the very next
					// Execute call.
					if(this.timeout <= Time.realtimeSinceStartup)
					{
						this.ChangeState(TriggerState.TRIGGER);
					}
					return TriggerResult.EXECUTING;
				}

				// OnTrigger
				private TriggerResult OnTrigger()
				{
					if(this.first)
					{
						this.OnTrigger(true, this.decay1);
						this.first = false;
						// A repeatCount of 0 or less ends right after the first hit. Otherwise the
						// next hop waits repeatRate seconds.
						if(this.repeatCount <= 0)
						{
							this.ChangeState(TriggerState.END);
						}
						else
						{
							this.timeout = this.repeatRate + Time.realtimeSinceStartup;
							this.ChangeState(TriggerState.UPDATE);
						}
					}
					else
					{
						// Example: with decay2 set to 0.2, the first hop after the hit gets decay
						// 0.2, the second 0.4 and the third 0.6.
						this.OnTrigger(false, this.decay2 * this.decay2Count);
						// Trace with repeatCount 3: hops run at counts 3, 2 and 1, and the last
						// one ends, so three hops follow the first hit. A count of 1.5 gives two
						// hops (at 1.5, then at 0.5).
						if(this.repeatCount <= 1)
						{
							this.ChangeState(TriggerState.END);
						}
						else
						{
							this.decay2Count++;
							this.repeatCount--;
							// The wait is measured from when this hop runs.
							this.timeout = this.repeatRate + Time.realtimeSinceStartup;
							this.ChangeState(TriggerState.UPDATE);
						}
					}
					return TriggerResult.EXECUTING;
				}

				// OnTrigger
				private void OnTrigger(bool first, float decay)
				{
					if(first)
					{
						// With no attackee the first hit is skipped and nothing is added to
						// triggeredAgents.
						if(this.attackee != null)
						{
							this.Process(this.level, this.actions1, this.attacker, this.attackee, this.attackee, this.position, decay);
							this.triggeredAgents.Add(this.attackee.Key);
						}
					}
					else
					{
						// Candidates are rebuilt from every registered agent for each hop.
						IDictionary<ulong, IAgent> agentMap = CombatManager.Agents;
						if(agentMap != null)
						{
							this.agents.Clear();
							foreach(IAgent agent in agentMap.Values)
							{
								this.agents.Add(agent);
							}
						}
						// The filters run in this order: search type relative to the current
						// attacker and attackee, then removal of agents already hit, then removal
						// of agents that any condition in conditions2 matches.
						this.CheckSearchType(this.searchType, this.attacker, this.attackee, this.agents, this.target);
						this.CheckLightningChain(this.attacker, this.agents, this.triggeredAgents);
						this.Parallel(this.level, this.conditions2, this.attacker, this.attackee, this.position, this.agents);
						int len = this.agents.Count;
						if(len > 0)
						{
							// Random.Range with int bounds excludes the upper bound, so the index
							// falls in 0..len-1.
							IAgent agent = this.agents[UnityEngine.Random.Range(0, len)];
							if(agent != null)
							{
								this.Process(this.level, this.actions2, this.attacker, this.attackee, agent, this.position, decay);
								// The chosen agent becomes the origin for the next hop's search,
								// and its Key is recorded so it is not hit again.
								this.attackee = agent;
								this.triggeredAgents.Add(agent.Key);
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
				/// Sets Decay on BUFF actions before each one runs. The direction passed on is this
				/// trigger's Direction.
				/// </summary>
				private void Process(int level, IAction[] actions, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, float decay)
				{
					for(int i = 0; actions != null && i < actions.Length; i++)
					{
						if(actions[i].actionType == ActionType.BUFF)
						{
							((BuffAction)actions[i]).Decay = decay;
						}
						actions[i].Execute(level, attacker, attackee, target, position, this.direction);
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

				/// <summary>
				/// Drops agents whose Key is already in triggeredAgents. If the attacker is null,
				/// nothing is removed.
				/// </summary>
				private void CheckLightningChain(IAgent attacker, List<IAgent> agents, List<ulong> triggeredAgents)
				{
					if(agents != null && attacker != null && triggeredAgents != null)
					{
						int count = agents.Count;
						for(int i = count - 1; i >= 0; i--)
						{
							if(triggeredAgents.Contains(agents[i].Key))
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
