/*
 * Applies a single heal to the target after a configured delay. OnStart stamps the deadline and
 * resolves the modifier at this buff's Level. UPDATE waits on Time.realtimeSinceStartup, and
 * TRIGGER heals once and moves straight to END, so the following Excute returns true. A DEAD,
 * DEBUFF, MISSIONCOMPLETE or accepted INTERRUPT event during the delay moves the buff to END
 * before the heal, so no heal happens.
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
    public class HealBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private int interruptTypes;
        private int modifierID;

        /// <summary>
        /// Resolved in OnStart and null until then; ApplyHeal dereferences it.
        /// </summary>
        Modifier modifier;
        private float timeout;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        /// <summary>
        /// Must be set through Level before the first Excute, since OnStart resolves the modifier
        /// with it; it defaults to 0.
        /// </summary>
        private int level;

        public HealBuff(IBuffConfig config)
        {
            HealBuffConfig cfg = (HealBuffConfig)config;
            this.buffType = BuffType.HEAL;
            this.buffState = BuffState.START;
            this.buffID = cfg.buffID;
            this.delay = cfg.delay;
            this.interruptTypes = cfg.interruptTypes;
            this.modifierID = cfg.modifier;
            this.modifier = null;
            this.timeout = 0;
            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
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
        /// One phase per call; END returns true, and START, UPDATE and TRIGGER return false.
        /// </summary>
        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return false;
                case BuffState.START:
                    return OnStart();
                case BuffState.UPDATE:
                    return OnUpdate();
                case BuffState.TRIGGER:
                    return OnTrigger();
                case BuffState.END:
                    return OnEnd();
                default:
                    return false;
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
            // Only interrupt types that CombatUtility.CheckInterruptType accepts against
            // interruptTypes cancel the pending heal.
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
            // Example: delay 2 at realtime 5.0 gives a deadline of 7.0, and the heal lands on the
            // call after UPDATE first sees 7.0 reached.
            timeout = delay + Time.realtimeSinceStartup;
            this.modifier = (Modifier)CombatReflection.Reflect(modifierID, level);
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
            // No repeat and no triggered flag: after this heal the buff always ends, and OnEnd has
            // nothing to undo.
            ApplyHeal(this.modifier);
            ChangeState(BuffState.END);
            return false;
        }

        /// <summary>
        /// Public, unlike the other phase handlers, but it only returns true and changes no state.
        /// </summary>
        public bool OnEnd()
        {
            return true;
        }

        public void ApplyHeal(Modifier modifier)
        {
            // PERCENT modifiers heal through CalculateHealOverPercent, and every other attribute
            // type uses CalculateHeal with the raw value; both receive owner then agent.
            if (modifier.attributeType == AttributeType.PERCENT)
            {
                CombatUtility.CalculateHealOverPercent((IAgent)owner, (IAgent)agent, modifier.value);
            }
            else
            {
                CombatUtility.CalculateHeal((IAgent)owner, (IAgent)agent, modifier.value);
            }
        }
    }
}
