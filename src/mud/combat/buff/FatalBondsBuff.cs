/*
 * Shares damage among a group of agents linked through a common FatalBondsChainManager. Each
 * FatalBondsBuff holds the manager and turns its modifier into a share fraction in OnStart. It
 * forwards every DAMAGE event it receives to ApplyFatalBondsDamage, which sends a pure-damage copy
 * of that share to every other member of the chain. The buff's timer only decides how long it
 * lives: its trigger applies nothing, and forwarding depends on the manager and the fraction, not
 * on the state.
 */
using UnityEngine;
using System.Collections.Generic;

using mud.combat.agent;
using mud.combat.attribute;
using mud.combat.modifier;
using mud.resource;
using mud.animation;
using mud.effect;
using mud.navigation.obstacle;
using mud.utility;
using mud.utility.fsm;

namespace mud.combat.buff
{
    public class FatalBondsBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private float duration;
        private int modifierID;
        private int interruptTypes;

        /// <summary>
        /// Fraction of the damage passed on; it stays 0 until OnStart runs, so damage arriving
        /// earlier forwards nothing.
        /// </summary>
        private float fatalBonds;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        private FatalBondsChainManager fatalBondsChainManager;

        private bool triggered;

        private float timeout;

        public FatalBondsBuff(IBuffConfig config)
        {
            FatalBondsBuffConfig cfg = (FatalBondsBuffConfig)config;
            this.buffType = BuffType.FATALBONDS;
            this.buffState = BuffState.START;
            this.buffID = cfg.buffID;
            this.delay = cfg.delay;
            this.duration = cfg.duration;
            this.modifierID = cfg.modifier;
            this.interruptTypes = cfg.interruptTypes;
            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
            this.fatalBondsChainManager = null;
            this.triggered = false;
            this.timeout = 0;
        }

        public override IAgent Owner
        {
            get
            {
                return owner;
            }

            set
            {
                owner = value;
            }
        }

        public override IAgent Agent
        {
            get
            {
                return agent;
            }

            set
            {
                agent = (IAgent)value;
            }
        }

        public override Vector3 Position
        {
            get
            {
                return position;
            }

            set
            {
                position = value;
            }
        }

        public override int Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
            }
        }

        /// <summary>
        /// Must be assigned before the first Excute call, because OnStart ends the buff at once
        /// while it is still null.
        /// </summary>
        public FatalBondsChainManager FatalBondsChain
        {
            get
            {
                return fatalBondsChainManager;
            }
            set
            {
                fatalBondsChainManager = value;
            }
        }

        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return true;
                case BuffState.START:
                    return OnStart();
                case BuffState.UPDATE:
                    return OnUpdate();
                case BuffState.TRIGGER:
                    return OnTrigger();
                case BuffState.END:
                    return OnEnd();
                default:
                    return true;
            }
        }

        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.DEBUFF:
                    OnDebuff(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
                // DAMAGE is handled in every state, not only after the trigger.
                case EventType.DAMAGE:
                    OnDamageEvent(e);
                    break;
            }
        }

        private void OnDead(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnDebuff(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent evt = (InterruptEvent)e;
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)evt.interruptType))
            {
                ChangeState(BuffState.END);
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void ChangeState(BuffState state)
        {
            buffState = state;
        }

        private bool OnStart()
        {
            if (fatalBondsChainManager == null)
            {
                ChangeState(BuffState.END);
                return false;
            }
            timeout = delay + Time.realtimeSinceStartup;
            triggered = false;
            Modifier modifier = (Modifier)CombatReflection.Reflect(modifierID, level);
            // Example: a modifier value of 30 gives a fraction of 0.3.
            fatalBonds = modifier.value / 100f;
            ChangeState(BuffState.UPDATE);
            return false;
        }

        private bool OnUpdate()
        {
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);
            }
            return false;
        }

        private bool OnTrigger()
        {
            // Nothing is applied here; the first visit only starts the duration countdown and the
            // second ends the buff.
            if (!triggered)
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
            }
            else
            {
                ChangeState(BuffState.END);
            }
            return false;
        }

        /// <summary>
        /// No cleanup: the buff takes back no attribute change and leaves chain membership as it
        /// is.
        /// </summary>
        private bool OnEnd()
        {
            return true;
        }

        private void OnDamageEvent(IEvent e)
        {
            if (fatalBondsChainManager == null)
            {
                return;
            }
            fatalBondsChainManager.ApplyFatalBondsDamage(e, fatalBonds);
        }
    }

    /// <summary>
    /// Keeps the linked agents, never null and at most one per Key, and carries out the damage
    /// sharing for every buff that holds it.
    /// </summary>
    public class FatalBondsChainManager
    {
        private List<IAgent> fatalBondsChain;
        /// <summary>
        /// True only while ApplyFatalBondsDamage is sending its copies, so calls made during that
        /// loop return early.
        /// </summary>
        private bool sharing;

        public FatalBondsChainManager()
        {
            fatalBondsChain = new List<IAgent>();
        }

        public void Add(IAgent agent)
        {
            if (agent != null)
            {
                // A null agent, or one whose Key is already listed, is ignored, so the list holds
                // at most one entry per Key.
                int size = fatalBondsChain.Count;
                for (int i = size - 1; i >= 0; i--)
                {
                    if (fatalBondsChain[i] != null && fatalBondsChain[i].Key == agent.Key)
                    {
                        return;
                    }
                }
                fatalBondsChain.Add(agent);
            }
        }

        public void Remove(IAgent agent)
        {
            if (agent != null)
            {
                int size = fatalBondsChain.Count;
                // Scans from the end so that RemoveAt does not shift entries not yet checked;
                // every entry with the agent's Key is removed.
                for (int i = size - 1; i >= 0; i--)
                {
                    if (fatalBondsChain[i] != null && fatalBondsChain[i].Key == agent.Key)
                    {
                        fatalBondsChain.RemoveAt(i);
                    }
                }
            }
        }

        public bool Contains(IAgent agent)
        {
            if (agent != null)
            {
                int size = fatalBondsChain.Count;
                // Linear search with the same Key comparison; a null agent gives false.
                for (int i = 0; i < size; i++)
                {
                    if (fatalBondsChain[i] != null && fatalBondsChain[i].Key == agent.Key)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ApplyFatalBondsDamage(IEvent e, float percent)
        {
            DamageEvent @event = (DamageEvent)e;
            // The copies sent below reach the other members' buffs too; they are not shared again.
            if (@event.miss || sharing)
            {
                return;
            }
            // Example: an event value of -500 against a living attackee with 200 HP and a fraction
            // of 0.3 gives min(500, 200) × 0.3 = 60, so every other member receives a DamageEvent
            // of -60. A dead or unknown attackee skips the HP cap.
            float value = Mathf.Abs(@event.value);
            IAgent attackee = CombatManager.GetAgent(@event.attackee);
            if (attackee != null && !attackee.Dead)
            {
                value = Mathf.Min(value, attackee.Attributes.HP);
            }
            value *= percent;

            // A zero share, including the zero fraction before OnStart, stops here without sending
            // anything.
            if (value <= 0.0f)
            {
                return;
            }

            sharing = true;
            int size = fatalBondsChain.Count;
            for (int i = 0; i < size; i++)
            {
                // The damaged agent itself is skipped. Each other member gets a non-critical,
                // non-missing PURE event from the original attacker, with the share truncated to
                // an int.
                if (fatalBondsChain[i].Key != @event.attackee)
                {
                    DamageEvent evt = new DamageEvent();
                    evt.eventType = EventType.DAMAGE;
                    evt.critical = false;
                    evt.miss = false;
                    evt.value = -(int)value;
                    evt.attacker = @event.attacker;
                    evt.attackee = fatalBondsChain[i].Key;
                    evt.damageType = DamageType.PURE;
                    CombatManager.OnEvent(fatalBondsChain[i].Key, evt);
                }
            }
            // Cleared after the loop so the next separate damage event can be shared.
            sharing = false;
        }
    }
}
