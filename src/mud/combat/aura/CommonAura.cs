/*
 * Implements a radius aura as a small state machine that Excute steps through. START applies the
 * modifier and schedules timers, UPDATE runs the timers, and END applies the modifier with resume
 * set and reports completion. The aura whose owner is also its attackee is the source: every 0.5 s
 * it copies itself onto matching live agents within the radius, and every 2 s it softly removes
 * copies from matching agents outside it. Copies sit on other agents with the same owner and do
 * not spread further. Preload must run before the first Excute, because applying reads the
 * modifier.
 */
using System.Collections.Generic;
using mud.combat.agent;
using mud.combat.modifier;
using mud.combat.trigger;
using mud.combat.utility;
using UnityEngine;

namespace mud.combat.aura
{
    public class CommonAura : IAura
    {
        /// <summary>
        /// Seconds between spread passes and between out-of-range passes; TTL is the starting count
        /// for soft removal.
        /// </summary>
        private static readonly float PERIOD1 = 0.5f;
        private static readonly float PERIOD2 = 2.0f;
        private static readonly int TTL = 2;

        private AuraState auraState;

        private float radius;
        private SearchType searchType;
        private int interruptTypes;

        private IAuraConfig config;

        /// <summary>
        /// timeout1 and timeout2 hold the next spread and out-of-range pass times, timeout3 the
        /// time of a pending soft removal, and ttl the soft-removal count; ttl stays 0 until
        /// OnStart, so soft removal before then does nothing.
        /// </summary>
        private float timeout1;
        private float timeout2;
        private float timeout3;
        private float ttl;

        private List<IAgent> agents;

        private IAgent owner;
        public override IAgent Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        private IAgent attacker;
        public override IAgent Attacker
        {
            get { return attacker; }
            set { attacker = value; }
        }

        private IAgent attackee;
        public override IAgent Attackee
        {
            get { return attackee; }
            set { attackee = value; }
        }

        private int level;
        public override int Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// The config must be a CommonAuraConfig or the cast throws. The radius is stored squared
        /// for CheckDistance, and the modifier stays null until Preload.
        /// </summary>
        public CommonAura(IAuraConfig config)
        {
            CommonAuraConfig auraConfig = (CommonAuraConfig)config;

            this.auraType = AuraType.COMMON;
            this.auraState = AuraState.START;
            this.auraID = auraConfig.auraID;
            this.radius = auraConfig.radius * auraConfig.radius;
            this.searchType = auraConfig.searchType;
            this.interruptTypes = auraConfig.interruptTypes;
            this.modifierID = auraConfig.modifier;
            this.modifier = null;
            this.config = config;

            timeout1 = 0.0f;
            timeout2 = 0.0f;
            agents = new List<IAgent>();

            owner = null;
            attacker = null;
            attackee = null;
            level = 0;

        }

        /// <summary>
        /// Builds the modifier from its ID and the current level, so Level must be set first, as
        /// AddAuraToAgent does.
        /// </summary>
        public override void Preload()
        {
            modifier = CombatReflection.Reflect(this.modifierID, this.level);
        }

        /// <summary>
        /// Only END returns true, which tells AuraManager.Excute to drop the aura; INVALID and
        /// unknown states keep it listed and do nothing.
        /// </summary>
        public override bool Excute()
        {
            switch (auraState)
            {
                case AuraState.INVALID:
                    return false;
                case AuraState.START:
                    return OnStart();
                case AuraState.UPDATE:
                    return OnUpdate();
                case AuraState.END:
                    return OnEnd();
                default:
                    return false;
            }
        }

        /// <summary>
        /// A soft removal needs two calls close together. The first, with ttl at 2, records the
        /// time and drops ttl to 1. The second ends the aura, unless more than TTL whole seconds
        /// have passed; in that case ttl goes back to 2 and the next call starts over. For example,
        /// calls at 10.0 s and 12.1 s give passed 2, which is not above 2, so the aura moves to
        /// END, while calls at 10.0 s and 13.5 s give passed 3 and restart the count. A hard
        /// removal calls OnApply with resume set but leaves the state unchanged.
        /// </summary>
        public override void Remove(bool soft)
        {
            if (soft)
            {
                if (ttl == TTL)
                {
                    timeout3 = Time.realtimeSinceStartup;
                    ttl--;
                }
                else if (ttl == 1)
                {
                    int passed = (int)(Time.realtimeSinceStartup - timeout3);
                    if (passed > TTL)
                        ttl++;
                    else
                        ChangeState(AuraState.END);
                }
            }
            else
            {
                OnApply(true);
            }
        }

        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAURE:
                    OnDeaura(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any DEAURE event that reaches this aura ends it; the event's fields are not read here.
        /// </summary>
        private void OnDeaura(IEvent e)
        {
            ChangeState(AuraState.END);
        }

        /// <summary>
        /// When the interrupt type is one this aura listens for, the source aura broadcasts a
        /// DEAURE for its type and ID through CombatManager under the owner's key, while a copy
        /// sends the event only to the agent it sits on.
        /// </summary>
        private void OnInterrupt(IEvent e)
        {
            InterruptEvent ie = (InterruptEvent)e;
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)ie.interruptType))
            {
                DeauraEvent deauraEvent = new DeauraEvent();
                
                deauraEvent.eventType = EventType.DEAURE;
                deauraEvent.auraID = this.auraID;
                deauraEvent.auraType = this.auraType;

                if (owner.Key == attackee.Key)
                {
                    deauraEvent.broadcastType = BroadcastType.BROADCAST;
                    CombatManager.OnEvent(owner.Key, deauraEvent);
                }
                else
                {
                    deauraEvent.broadcastType = BroadcastType.P2P;
                    attackee.OnEvent(deauraEvent);
                }
            }
        }

        private void ChangeState(AuraState state)
        {
            auraState = state;
        }

        /// <summary>
        /// Resets the soft-removal count, schedules the first spread 0.5 s ahead and the first
        /// out-of-range pass 2 s ahead, applies the modifier to the attackee, and returns false so
        /// the aura stays listed.
        /// </summary>
        private bool OnStart()
        {
            this.ttl = TTL;

            timeout1 = PERIOD1 + Time.realtimeSinceStartup;
            timeout2 = PERIOD2 + Time.realtimeSinceStartup;

            OnApply(false);

            ChangeState(AuraState.UPDATE);
            return false;
        }

        /// <summary>
        /// Both timers are checked on every tick, and each pass reschedules its own timer, so a
        /// late tick runs a pass once rather than catching up.
        /// </summary>
        private bool OnUpdate()
        {
            if (timeout1 <= Time.realtimeSinceStartup)
            {
                OnEnter();
            }
            if(timeout2 <= Time.realtimeSinceStartup)
            {
                OnExit();
            }

            return false;
        }

        private bool OnEnd()
        {
            OnApply(true);
            return true;
        }

        /// <summary>
        /// Reschedules first and then snapshots the agent map into the reused list; with no map the
        /// pass is skipped but the timer still advances.
        /// </summary>
        private void OnEnter()
        {
            timeout1 = PERIOD1 + Time.realtimeSinceStartup;

            IDictionary<ulong, IAgent> agentMap = CombatManager.Agents;
            if (agentMap != null)
            {
                agents.Clear();
                foreach (IAgent agent in agentMap.Values)
                {
                    agents.Add(agent);
                }
                OnEnter(this.searchType, this.radius, this.owner, this.attacker, this.attackee, agents);
            }
        }

        /// <summary>
        /// Only the source aura spreads, since a copy's attackee differs from its owner. Each live
        /// agent other than the centre that passes the team test and lies within the radius of the
        /// attackee gets a fresh copy. AuraManager.Aura rejects that copy when an equal or stronger
        /// one of the same kind is already there, so repeated passes do not stack. SELF and INVALID
        /// spread nothing.
        /// </summary>
        private void OnEnter(SearchType searchType, float radius, IAgent owner, IAgent attacker, IAgent attackee, List<IAgent> agents)
        {
            if (owner.Key == attackee.Key && agents != null)
            {
                int count = agents.Count;
                switch (searchType)
                {
                    case SearchType.INVALID:
                        break;
                    case SearchType.SELF:
                        break;
                    case SearchType.ENEMY:
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!agents[i].Dead && attackee.Key != agents[i].Key && attackee.TeamID != agents[i].TeamID && CheckDistance(attackee, agents[i], radius))
                            {
                                AddAuraToAgent(owner, attacker, agents[i], level, config);
                            }
                        }
                        break;
                    case SearchType.TEAMMATE:
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!agents[i].Dead && attackee.Key != agents[i].Key && attackee.TeamID == agents[i].TeamID && CheckDistance(attackee, agents[i], radius))
                            {
                                AddAuraToAgent(owner, attacker, agents[i], level, config);
                            }
                        }
                        break;
                    case SearchType.ALL:
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!agents[i].Dead && attackee.Key != agents[i].Key && CheckDistance(attackee, agents[i], radius))
                            {
                                AddAuraToAgent(owner, attacker, agents[i], level, config);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void OnExit()
        {
            timeout2 = PERIOD2 + Time.realtimeSinceStartup;

            IDictionary<ulong, IAgent> agentMap = CombatManager.Agents;
            if (agentMap != null)
            {
                agents.Clear();
                foreach (IAgent agent in agentMap.Values)
                {
                    agents.Add(agent);
                }
                OnExit(this.searchType, this.radius, this.owner, this.attacker, this.attackee, agents);
            }
        }

        /// <summary>
        /// Mirrors the spread search with the distance test negated. Matching live agents outside
        /// the radius get a soft removal, which their manager matches by type, ID and owner, so
        /// with passes about 2 s apart a copy usually ends on the second pass that finds it
        /// outside.
        /// </summary>
        private void OnExit(SearchType searchType, float radius, IAgent owner, IAgent attacker, IAgent attackee, List<IAgent> agents)
        {
            if (owner.Key == attackee.Key && agents != null)
            {
                int count = agents.Count;
                switch (searchType)
                {
                    case SearchType.INVALID:
                        break;
                    case SearchType.SELF:
                        break;
                    case SearchType.ENEMY:
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!agents[i].Dead && attackee.Key != agents[i].Key && attackee.TeamID != agents[i].TeamID && !CheckDistance(attackee, agents[i], radius))
                            {
                                RemoveAuraFromAgent(agents[i], this);
                            }
                        }
                        break;
                    case SearchType.TEAMMATE:
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!agents[i].Dead && attackee.Key != agents[i].Key && attackee.TeamID == agents[i].TeamID && !CheckDistance(attackee, agents[i], radius))
                            {
                                RemoveAuraFromAgent(agents[i], this);
                            }
                        }
                        break;
                    case SearchType.ALL:
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!agents[i].Dead && attackee.Key != agents[i].Key && !CheckDistance(attackee, agents[i], radius))
                            {
                                RemoveAuraFromAgent(agents[i], this);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Decides from the search type whether this aura's attackee gets the modifier. SELF
        /// applies only on the owner, ENEMY only on agents of another team, and TEAMMATE on agents
        /// of the owner's team, the owner included; ALL never applies here. For example, an ENEMY
        /// aura from a team 1 owner changes nothing on the owner but does change a team 2 agent
        /// carrying a copy. resume is false from OnStart and true from OnEnd and from a hard
        /// removal.
        /// </summary>
        private void OnApply(bool resume)
        {
            bool apply = false;
            switch (searchType)
            {
                case SearchType.INVALID:
                    break;
                case SearchType.SELF:
                    if (owner.Key == attackee.Key)
                        apply = true;
                    break;
                case SearchType.ENEMY:
                    if (owner.TeamID != attackee.TeamID)
                        apply = true;
                    break;
                case SearchType.TEAMMATE:
                    if (owner.TeamID == attackee.TeamID)
                        apply = true;
                    break;
                case SearchType.ALL:
                    break;
                default:
                    break;
            }
            if (apply)
            {
                attackee.Attributes.ModifyAttribute(modifier.modifierType, modifier.attributeType, modifier.value, resume, owner);
            }
        }

        /// <summary>
        /// Compares the squared horizontal distance with the already squared radius, ignoring
        /// height. For example, a radius of 3 is stored as 9, and an offset of (2, 5, 2) becomes
        /// (2, 0, 2), giving 4 + 4 = 8, which is within range.
        /// </summary>
        private bool CheckDistance(IAgent a, IAgent b, float radius)       // radius * radius
        {
            Vector3 dis = a.Position - b.Position;
            dis.y = 0;
            return dis.sqrMagnitude <= radius;
        }

        /// <summary>
        /// Builds a new aura from the same config and gives it this aura's owner, attacker and
        /// level, with the target as attackee. It then preloads the modifier before handing the
        /// aura to the target's manager, which compares modifiers.
        /// </summary>
        private void AddAuraToAgent(IAgent owner, IAgent attacker, IAgent attackee, int level, IAuraConfig config)
        {
            IAura aura = CombatReflection.Reflect(config);
            if (aura != null)
            {
                aura.Owner = owner;
                aura.Attacker = attacker;
                aura.Attackee = attackee;
                aura.Level = level;

                aura.Preload();
                attackee.Auras.Aura(aura);
            }
        }

        private void RemoveAuraFromAgent(IAgent attackee, IAura aura)
        {
            attackee.Auras.Remove(aura, true);
        }
    }
}
