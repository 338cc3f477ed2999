/*
 * Stuns a combat agent for a configured duration after a delay. Each Excute call runs one step.
 * START sets the delay deadline and UPDATE waits for it. The first TRIGGER notifies the agent
 * through a state message and an interrupt event and raises its Stun counter, and the second moves
 * to END. END lowers the counter if it was raised and returns true. Death, debuff,
 * mission-complete and matching interrupt events jump straight to END.
 */
using UnityEngine;
using mud.combat.agent;
using mud.utility.fsm;

namespace mud.combat.buff
{
    public class StunBuff : IBuff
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
        /// triggered records that Stun was raised, so END knows whether to lower it.
        /// </summary>
        private bool triggered;
        private float timeout;

        public StunBuff(IBuffConfig config)
        {
            StunBuffConfig stunBuffConfig = config as StunBuffConfig;

            buffType = BuffType.STUN;
            buffState = BuffState.START;

            buffID = stunBuffConfig.buffID;
            delay = stunBuffConfig.delay;
            duration = stunBuffConfig.duration;

            interruptTypes = stunBuffConfig.interruptTypes;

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

            // Only interrupt types that CheckInterruptType accepts for this buff's interruptTypes
            // end it early; for example, a stun buff can list STUN so a later stun sent to the
            // agent replaces it.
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
            // Real-time deadline; for example, delay 0.2 at time 8.0 gives a timeout of 8.2.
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
                // triggered and the UPDATE state are set before the agent is notified. Even if the
                // interrupt event below reaches this buff and ends it, OnEnd will still balance
                // the increment that follows.
                triggered = true;
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);

                // Sends the agent a state message whose id is StateType.BUFF and whose buffType is
                // this buff's type.
                StateMessageBuff stunMessage = new StateMessageBuff();
                stunMessage.id = (int)StateType.BUFF;
                stunMessage.buffType = buffType;
                agent.OnMessage(stunMessage);

                // A point-to-point interrupt of type STUN handed to the agent's OnEvent; any buff
                // of these kinds that receives it ends if its interruptTypes accept STUN.
                InterruptEvent stunEvent = new InterruptEvent();
                stunEvent.eventType = EventType.INTERRUPT;
                stunEvent.broadcastType = BroadcastType.P2P;
                stunEvent.interruptType = InterruptType.STUN;
                agent.OnEvent(stunEvent);

                // A counter rather than a flag, so overlapping stuns stack. For example, two buffs
                // take it to 2, and it stays above 0 until both have ended.
                agent.Stun += 1;
            }
            else
            {
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            // If an event forced END during the delay, the counter was never raised and is left
            // alone.
            if (triggered == true)
            {
                agent.Stun -= 1;
            }

            return true;
        }
    }
}
