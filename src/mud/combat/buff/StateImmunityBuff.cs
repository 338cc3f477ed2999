/*
 * After a delay, gives a combat agent immunity for a configured duration by raising and later
 * lowering its StateImmunity counter. Each Excute call runs one step. START sets the delay
 * deadline and UPDATE waits for it. The first TRIGGER adds one to the counter and stamps the
 * duration deadline, and the second moves to END. END takes back the one it added and returns
 * true. Death, debuff, mission-complete and matching interrupt events end the buff early, with the
 * same undo rule.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.buff
{
    public class StateImmunityBuff : IBuff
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
        /// triggered records that StateImmunity was raised, so END knows whether to lower it.
        /// </summary>
        private bool triggered;
        private float timeout;

        public StateImmunityBuff(IBuffConfig config)
        {
            StateImmunityBuffConfig stateImmunityBuffConfig = config as StateImmunityBuffConfig;

            buffType = BuffType.STATEIMMUNITY;
            buffState = BuffState.START;

            buffID = stateImmunityBuffConfig.buffID;
            delay = stateImmunityBuffConfig.delay;
            duration = stateImmunityBuffConfig.duration;

            interruptTypes = stateImmunityBuffConfig.interruptTypes;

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
        /// false while the buff is still waiting or active.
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
            // For example, delay 0.5 at time 20.0 means the trigger comes on the first tick at or
            // after 20.5.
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
                // The second deadline runs from the tick the immunity is applied, not from the
                // start: delay 0.5 and duration 3.0 applied at 20.5 end on the first tick at or
                // after 23.5.
                timeout = duration + Time.realtimeSinceStartup;

                ChangeState(BuffState.UPDATE);

                // Adds to a counter that other buffs share, so two overlapping immunity buffs take
                // it to 2, and it stays above 0 until both have ended.
                agent.StateImmunity += 1;
            }
            else
            {
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            // An END forced during the delay finds triggered false and leaves the counter
            // untouched.
            if (triggered == true)
            {
                agent.StateImmunity -= 1;
            }

            return true;
        }
    }
}
