/*
 * A shield buff that rewrites incoming damage events on its agent and fires a spell when a hit
 * reaches the shield value. The shield value comes from the configured modifier at the buff's
 * level when START runs. The state machine then waits out delay, then duration, and finishes;
 * DEAD, DEBUFF, MISSIONCOMPLETE and matching interrupts end it early. DAMAGE events are handled in
 * OnDamageEvent whenever they arrive, whatever the current state.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.modifier;
using mud.combat.spell;
using mud.combat.trigger;
using mud.combat.utility;

namespace mud.combat.buff
{
    public class AphoticShieldBuff : IBuff
    {
        private BuffState buffState;

        private float delay;
        private float duration;

        private int modifierID;
        private int interruptTypes;

        private ISpell spell;

        private IAgent owner;
        public override IAgent Owner {
            get { return owner; }
            set { owner = value; }
        }

        private IAgent agent;
        public override IAgent Agent {
            get { return agent; }
            set { agent = value; }
        }

        private Vector3 position;
        public override Vector3 Position {
            get { return position; }
            set { position = value; }
        }

        private int level;
        public override int Level {
            get { return level; }
            set { level = value; }
        }

        private bool triggered;
        private float timeout;

        private int aphoticShield;

        public AphoticShieldBuff(IBuffConfig config)
        {
            AphoticShieldBuffConfig aphoticShieldBuffConfig = (AphoticShieldBuffConfig)config;

            this.buffType = BuffType.APHOTICSHIELD;
            this.buffState = BuffState.START;

            this.buffID = aphoticShieldBuffConfig.buffID;
            this.delay = aphoticShieldBuffConfig.delay;
            this.duration = aphoticShieldBuffConfig.duration;

            this.modifierID = aphoticShieldBuffConfig.modifier;
            this.interruptTypes = aphoticShieldBuffConfig.interruptTypes;

            // The spell is resolved once here and reused for every hit that reaches the shield.
            this.spell = CombatReflection.Reflect(aphoticShieldBuffConfig.spell);

            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;

            this.triggered = false;
            this.timeout = 0.0f;

            this.aphoticShield = 0;
        }

        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    // Unlike the visual buffs, INVALID and unknown states return true, so such a
                    // buff is dropped at once.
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
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.DAMAGE:
                    OnDamageEvent(e);
                    break;
                default:
                    break;
            }

            switch (e.eventType)
            {
                case EventType.DEBUFF:
                    OnDebuff(e);
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
                default:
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
            InterruptEvent ie = (InterruptEvent)e;
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)ie.interruptType))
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

            // Level must be set before the first Excute, because the shield amount is read here
            // from the modifier for that level. The value is truncated to int, so 99.8 becomes 99.
            Modifier modifier = CombatReflection.Reflect(this.modifierID, this.level);
            this.aphoticShield = (int)modifier.value;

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

        /// <summary>
        /// The first pass arms the duration wait and returns to UPDATE; the second pass moves to
        /// END.
        /// </summary>
        private bool OnTrigger()
        {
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

        private bool OnEnd()
        {
            // Nothing is cleaned up on END; returning true only reports the buff as finished.
            return true;
        }

        private void OnDamageEvent(IEvent e)
        {
            DamageEvent damageEvent = (DamageEvent)e;
            // Missed hits pass through unchanged.
            if (damageEvent.miss)
                return;

            // The size of the hit is compared with the shield, whatever the sign of the incoming
            // value.
            int value = Mathf.Abs(damageEvent.value);
            // aphoticShield is set only in OnStart, so every hit is measured against the same
            // amount. With a shield of 100, a hit of 150 is rewritten to -50 and the spell fires;
            // a hit of exactly 100 becomes 0 and the spell still fires; a hit of 40 becomes 0 and
            // nothing fires.
            if (value >= aphoticShield)
            {
                damageEvent.value = aphoticShield - value;
                // The spell is cast from the owner onto the shielded agent at the buff's stored
                // position.
                CombatManager.OnSpell(this.spell, level, owner.Key, this.agent.Key, position, Vector3.zero);
            }
            else
            {
                damageEvent.value = 0;
            }
        }
    }
}
