/*
 * Moves physical attack from the target to the owner for a while, and only when a random roll
 * succeeds. OnStart reads the owner's EssenceShiftLevel, resolves the configured modifier at that
 * level and keeps its value in ATK. After the delay, one roll decides whether the transfer
 * happens. If it does, ATK is added to the owner and taken from the agent until the duration
 * deadline or an event moves the buff to END. There the same two calls are repeated with their
 * flag set to true.
 */
using UnityEngine;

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
    public class EssenceShiftBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private float duration;
        private float probability;
        private int modifierID;
        private int interruptTypes;

        /// <summary>
        /// Transfer amount fixed in OnStart, so the END calls use exactly the value applied at
        /// trigger time even if the owner's level changes meanwhile.
        /// </summary>
        private float ATK;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;
        /// <summary>
        /// Guards OnEnd, so a buff that ended before a successful roll gives nothing back.
        /// </summary>
        bool triggered;

        private float timeout;

        public EssenceShiftBuff(IBuffConfig config)
        {
            EssenceShiftBuffConfig cfg = (EssenceShiftBuffConfig)config;
            this.buffType = BuffType.ESSENCESHIFT;
            this.buffState = BuffState.START;
            this.buffID = cfg.buffID;
            this.delay = cfg.delay;
            this.duration = cfg.duration;
            this.probability = cfg.probability;
            this.modifierID = cfg.modifier;
            this.interruptTypes = cfg.interruptTypes;
            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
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
        /// Returns true from END, INVALID or an unknown state and false from every other phase. The
        /// fixed ATK and the triggered flag keep that final END call matched to the trigger.
        /// </summary>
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
            timeout = delay + Time.realtimeSinceStartup;
            triggered = false;
            // An owner whose essence shift level is zero or below ends the buff at once with no
            // attribute change. Otherwise the level field is overwritten with the owner's level,
            // replacing any value set through Level.
            if (owner.Attributes.EssenceShiftLevel <= 0)
            {
                ChangeState(BuffState.END);
                return false;
            }
            level = owner.Attributes.EssenceShiftLevel;
            Modifier modifier = (Modifier)CombatReflection.Reflect(modifierID, level);
            ATK = modifier.value;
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
            // Random.Range over floats yields a value between 1 and 10000, so probability is read
            // on that scale: 2500 succeeds roughly one time in four, and 10000 or more always
            // succeeds. A failed roll goes straight to END with triggered still false.
            if (!triggered && probability >= Random.Range(1f, 10000f))
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
                // The owner gains ATK and the agent loses it, both as numerical physical changes
                // credited to the owner; each side is skipped when its reference is null.
                if (owner != null)
                {
                    owner.Attributes.ModifyAttribute(ModifierType.PHYSICS, AttributeType.NUMERICAL, ATK, false, owner);
                }
                if (agent != null)
                {
                    agent.Attributes.ModifyAttribute(ModifierType.PHYSICS, AttributeType.NUMERICAL, -ATK, false, owner);
                }
            }
            else
            {
                ChangeState(BuffState.END);
            }
            return false;
        }

        private bool OnEnd()
        {
            // Mirrors the trigger calls with the same signs and the flag switched to true, and
            // runs only if the transfer was applied.
            if (triggered)
            {
                if (owner != null)
                {
                    owner.Attributes.ModifyAttribute(ModifierType.PHYSICS, AttributeType.NUMERICAL, ATK, true, owner);
                }
                if (agent != null)
                {
                    agent.Attributes.ModifyAttribute(ModifierType.PHYSICS, AttributeType.NUMERICAL, -ATK, true, owner);
                }
            }
            return true;
        }
    }
}
