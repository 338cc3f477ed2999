/*
 * Timed crowd-control buff run as a state machine. The caller repeatedly calls Excute, which
 * dispatches on buffState and returns true only once the buff is finished (INVALID, or after END
 * has run), and false while it is still waiting or active. OnEvent can force END at any time on
 * death, debuff, mission completion or a matching interrupt. The Imprisonment counter is raised at
 * most once, on the first TRIGGER, and lowered in OnEnd only when triggered is set. That keeps the
 * count balanced whether the buff ends early or runs its full time.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.buff
{
    /// <summary>
    /// Holds the agent in place for the duration after the delay: the Imprisonment counter stops
    /// moving and casting, and an IMPRISONMENT interrupt goes to the agent. Modelled on StunBuff;
    /// no agent state handles imprisonment, so no state message is sent.
    /// </summary>
    public class ImprisonmentBuff : IBuff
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
        /// Separates the first TRIGGER visit, which applies the hold, from the second, which ends
        /// it; it also tells OnEnd whether there is a count to give back.
        /// </summary>
        private bool triggered;
        /// <summary>
        /// Absolute time in Time.realtimeSinceStartup seconds: first the end of the delay, then the
        /// end of the hold.
        /// </summary>
        private float timeout;

        public ImprisonmentBuff(IBuffConfig config)
        {
            // config must be an ImprisonmentBuffConfig: with as, any other type leaves this null
            // and reading buffID throws.
            ImprisonmentBuffConfig imprisonmentBuffConfig = config as ImprisonmentBuffConfig;

            buffType = BuffType.IMPRISONMENT;
            buffState = BuffState.START;

            buffID = imprisonmentBuffConfig.buffID;
            delay = imprisonmentBuffConfig.delay;
            duration = imprisonmentBuffConfig.duration;

            interruptTypes = imprisonmentBuffConfig.interruptTypes;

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
            // Example: delay 0.5 started at 10.0 gives timeout 10.5. TRIGGER is entered on the
            // first update at or after 10.5 and acts on the following Excute call.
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
                // Back to UPDATE so the same timeout check now waits out duration; when it expires
                // TRIGGER runs again and, with triggered set, moves to END.
                ChangeState(BuffState.UPDATE);

                InterruptEvent imprisonmentEvent = new InterruptEvent();
                imprisonmentEvent.eventType = EventType.INTERRUPT;
                imprisonmentEvent.broadcastType = BroadcastType.P2P;
                imprisonmentEvent.interruptType = InterruptType.IMPRISONMENT;
                // agent must be set before the delay runs out, as it is used here without a check.
                agent.OnEvent(imprisonmentEvent);

                agent.Imprisonment += 1;
            }
            else
            {
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            if (triggered == true)
            {
                agent.Imprisonment -= 1;
            }

            return true;
        }
    }
}
