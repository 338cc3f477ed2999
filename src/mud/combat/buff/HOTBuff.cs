/*
 * Heals the target repeatedly: one heal from the first modifier after the delay, then repeatCount
 * heals from the second modifier spaced repeatRate seconds apart. Both modifiers are resolved once
 * in OnStart at the owner's level, and ApplyHeal picks percentage or flat healing from each
 * modifier's attribute type. Every Excute call runs one phase: UPDATE waits on a realtime
 * deadline, and TRIGGER applies a heal and then either rearms or moves to END.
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
    public class HOTBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private float repeatRate;
        /// <summary>
        /// Number of second-modifier heals still to come, counted down as they are applied; zero or
        /// below leaves the first heal as the only one.
        /// </summary>
        private float repeatCount;
        private int interruptTypes;
        private int modifierID1;
        private int modifierID2;

        /// <summary>
        /// Realtime deadline for the next heal: the delay end first, then the end of each
        /// repeatRate interval.
        /// </summary>
        private float timeout;
        Modifier modifier1;
        Modifier modifier2;
        /// <summary>
        /// True until the first heal has been applied; it makes OnTrigger choose modifier1 over
        /// modifier2.
        /// </summary>
        bool first;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        public HOTBuff(IBuffConfig config)
        {
            HOTBuffConfig cfg = (HOTBuffConfig)config;
            this.buffType = BuffType.HOT;
            this.buffState = BuffState.START;
            this.buffID = cfg.buffID;
            this.delay = cfg.delay;
            this.repeatRate = cfg.repeatRate;
            this.repeatCount = cfg.repeatCount;
            this.interruptTypes = cfg.interruptTypes;
            this.modifierID1 = cfg.modifier1;
            this.modifierID2 = cfg.modifier2;
            this.modifier1 = null;
            this.modifier2 = null;
            this.timeout = 0;
            this.first = true;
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

        /// <summary>
        /// An event that forces END stops the remaining heals; heals already applied are not
        /// undone.
        /// </summary>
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
            // Requires Owner to be set before the first Excute; the level used is the owner's, not
            // this buff's Level.
            modifier1 = (Modifier)CombatReflection.Reflect(modifierID1, owner.Level);
            modifier2 = (Modifier)CombatReflection.Reflect(modifierID2, owner.Level);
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
            // Trace with repeatCount 3: the first visit applies modifier1 and rearms. Later visits
            // apply modifier2 while the count drops 3 to 2 to 1, and the visit that finds 1
            // applies modifier2 a third time and ends, giving four heals in all.
            if (first)
            {
                ApplyHeal(modifier1);
                first = false;
                if (repeatCount <= 0)
                {
                    // With no repeats, END comes straight after the first heal.
                    ChangeState(BuffState.END);
                }
                else
                {
                    timeout = repeatRate + Time.realtimeSinceStartup;
                    ChangeState(BuffState.UPDATE);
                }
            }
            else
            {
                ApplyHeal(modifier2);
                if (repeatCount <= 1)
                {
                    ChangeState(BuffState.END);
                }
                else
                {
                    repeatCount--;
                    timeout = repeatRate + Time.realtimeSinceStartup;
                    ChangeState(BuffState.UPDATE);
                }
            }
            return false;
        }

        private bool OnEnd()
        {
            return true;
        }

        public void ApplyHeal(Modifier modifier)
        {
            // PERCENT modifiers go to CalculateHealOverPercent, and any other attribute type goes
            // to CalculateHeal as a flat amount. Both receive owner then agent.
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
