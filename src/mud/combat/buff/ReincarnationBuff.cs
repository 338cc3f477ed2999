/*
 * After a configured delay, sets a combat agent's Reincarnate and ReincarnateHPPercent values
 * once, taking the percentage from a level-dependent modifier. START resolves the modifier through
 * CombatReflection and sets the delay deadline. UPDATE waits, and TRIGGER writes both values and
 * goes straight to END, which returns true. Nothing is undone at END, so the values stay on the
 * agent after the buff finishes. Death, debuff, mission-complete and matching interrupt events
 * skip to END, and if one comes before the trigger, the agent is left unchanged.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.modifier;

namespace mud.combat.buff
{
    public class ReincarnationBuff : IBuff
    {
        private BuffState buffState = BuffState.START;

        private float delay;

        /// <summary>
        /// Config ID passed to CombatReflection together with the level at START; the resolved
        /// Modifier supplies the percentage.
        /// </summary>
        private int modifierID;

        private int interruptTypes;

        /// <summary>
        /// Null until START runs, so OnTrigger depends on START having resolved it first.
        /// </summary>
        private Modifier modifier;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        private bool triggered;
        private float timeout;

        public ReincarnationBuff(IBuffConfig config)
        {
            ReincarnationBuffConfig reincarnationBuffConfig = config as ReincarnationBuffConfig;

            buffType = BuffType.REINCARNATION;
            buffState = BuffState.START;

            buffID = reincarnationBuffConfig.buffID;
            delay = reincarnationBuffConfig.delay;

            modifierID = reincarnationBuffConfig.modifier;

            interruptTypes = reincarnationBuffConfig.interruptTypes;

            modifier = null;

            owner = null;
            agent = null;
            position = Vector3.zero;
            level = 0;

            triggered = false;

            timeout = 0.0f;
        }

        public override IAgent Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public override IAgent Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        public override Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public override int Level
        {
            get { return level; }
            set { level = value; }
        }

        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return OnInvalid();
                case BuffState.START:
                    return OnStart();
                case BuffState.UPDATE:
                    return OnUpdate();
                case BuffState.TRIGGER:
                    return OnTrigger();
                case BuffState.END:
                    return OnEnd();
            }
            return true;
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
            InterruptEvent interruptEvent = e as InterruptEvent;

            // A matching interrupt during the delay means the agent's values are never written.
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)interruptEvent.interruptType) == true)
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

        private bool OnInvalid()
        {
            return true;
        }

        private bool OnStart()
        {
            // Uses level as it stands now, so Level must be set before the first Excute call; a
            // later change has no effect.
            modifier = CombatReflection.Reflect(modifierID, level);

            timeout = delay + Time.realtimeSinceStartup;
            triggered = false;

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
            // For example, a modifier.value of 40 gives a ReincarnateHPPercent of 0.4. Both values
            // are assigned rather than added, so a later buff of this kind overwrites them.
            agent.Reincarnate = 1;
            agent.ReincarnateHPPercent = modifier.value/100.0f;

            // There is no duration: the buff finishes on the tick after it applies.
            ChangeState(BuffState.END);

            return false;
        }

        /// <summary>
        /// Has nothing to undo; the values set in OnTrigger stay on the agent.
        /// </summary>
        private bool OnEnd()
        {
            return true;
        }
    }
}
