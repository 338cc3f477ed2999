/*
 * Gives a combat agent physical immunity for a configured time after a delay by raising and later
 * lowering the agent's PhysicalImmunity counter. Each Excute call runs one step. START sets the
 * delay deadline and UPDATE waits for it. The first TRIGGER adds one to the counter and sets the
 * duration deadline, and the second moves to END. END takes back the one it added and returns
 * true. Death, debuff, mission-complete and matching interrupt events jump straight to END, which
 * subtracts only if the increment happened.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.buff
{
    public class PhysicalImmunityBuff : IBuff
    {
        private BuffState buffState = BuffState.START;

        private float delay;
        private float duration;

        private int interruptTypes;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        /// <summary>
        /// triggered records that the counter was raised, so END knows whether to undo it.
        /// </summary>
        private bool triggered;
        private float timeout;

        public PhysicalImmunityBuff(IBuffConfig config)
        {
            PhysicalImmunityBuffConfig physicalImmunityBuffConfig = config as PhysicalImmunityBuffConfig;

            buffType = BuffType.PHYSICALIMMUNITY;
            buffState = BuffState.START;

            buffID = physicalImmunityBuffConfig.buffID;
            delay = physicalImmunityBuffConfig.delay;
            duration = physicalImmunityBuffConfig.duration;

            interruptTypes = physicalImmunityBuffConfig.interruptTypes;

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

        /// <summary>
        /// Returns true from END, from INVALID and from any state the switch does not list; returns
        /// false while the buff is still running.
        /// </summary>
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

            // Only interrupt types that CheckInterruptType accepts for this buff's interruptTypes
            // end it early.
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
            // Real-time deadline; for example, delay 2.0 at time 30.0 means the trigger comes on
            // the first tick at or after 32.0.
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
            if (triggered == false)
            {
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;

                ChangeState(BuffState.UPDATE);

                // Adds to a counter that other buffs share instead of setting a flag, so
                // overlapping immunity buffs can end in any order. For example, two buffs take it
                // 0→1→2, and it stays above 0 until both END passes have run.
                agent.PhysicalImmunity += 1;
            }
            else
            {
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            // If an event forced END during the delay, nothing was added, so nothing is taken
            // away.
            if (triggered == true)
            {
                agent.PhysicalImmunity -= 1;
            }

            return true;
        }
    }
}
