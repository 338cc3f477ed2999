/*
 * Taunts the agent the buff is on for a set time after a delay. Excute is polled and passes
 * through TRIGGER twice: the first pass applies the taunt and re-enters UPDATE with a duration
 * timer, and the second moves to END. Applying the taunt sends the agent a state message and a
 * TAUNT interrupt, adds one to its Taunt counter and records the owner's key as Taunter. END takes
 * the one back only if it was added, so several taunts on one agent can overlap.
 */
using mud;
using mud.combat;
using mud.combat.agent;
using mud.combat.attribute;
using mud.utility.fsm;


using UnityEngine;

namespace mud.combat.buff
{
    public class TauntBuff : IBuff
    {
        private BuffState buffState = BuffState.START;

        // config
        private float delay;
        private float duration;
        private int interruptTypes;

        // variable
        private IAgent owner = null;
        private IAgent agent = null;
        private Vector3 position = Vector3.zero;
        private int level = 0;        
        /// <summary>
        /// Set once the taunt is applied; it decides both which branch TRIGGER takes and whether
        /// END undoes the counter.
        /// </summary>
        private bool triggered = false;
        private float timeout = 0f;

        public TauntBuff(IBuffConfig config)
        {
            TauntBuffConfig tbc = config as TauntBuffConfig;

            this.buffType = BuffType.TAUNT;
            this.buffState = BuffState.START;
            this.buffID = tbc.buffID;
            this.delay = tbc.delay;
            this.duration = tbc.duration;
            this.interruptTypes = tbc.interruptTypes;

            // variable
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
                agent = value;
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
        /// Returns true only in INVALID and END; the other states return false while the timers
        /// run.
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
            }

            return true;
        }

        /// <summary>
        /// Any listed event moves straight to END, which still undoes the counter if the taunt had
        /// been applied.
        /// </summary>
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

        // For OnEvent
        #region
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
            InterruptEvent ie = e as InterruptEvent;

            if (CombatUtility.CheckInterruptType(interruptTypes, (int)ie.interruptType))
            {
                ChangeState(BuffState.END);
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            ChangeState(BuffState.END);
        }
        #endregion

        // For state machine
        #region
        private void ChangeState(BuffState state)
        {
            buffState = state;
        }

        private bool OnStart()
        {
            // Unscaled real time, so scaling game time does not stretch the delay.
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
            if (!triggered)
            {
                triggered = true;
                // The duration reuses UPDATE: when this timer runs out, TRIGGER runs again and
                // takes the else branch. Example: a delay of 1 and a duration of 3 end the taunt
                // about 4 seconds after START.
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);

                // Play
                StateMessageBuff message = new StateMessageBuff();
                message.id = 5;
                message.buffType = BuffType.TAUNT;
                agent.OnMessage(message);

                // The interrupt goes point to point to the taunted agent itself, as an INTERRUPT
                // event with type TAUNT.
                InterruptEvent ie = new InterruptEvent();
                ie.eventType = EventType.INTERRUPT;
                ie.broadcastType = BroadcastType.P2P;
                ie.interruptType = InterruptType.TAUNT;
                agent.OnEvent(ie);

                // Taunt is a counter rather than a flag; Owner must be set by this point because
                // its key is read.
                agent.Taunt += 1;
                agent.Taunter = Owner.Key;
            }
            else
            {
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            // Only the increment made in OnTrigger is removed, so ending during the delay leaves
            // Taunt untouched.
            if (triggered)
            {
                agent.Taunt -= 1;
            }

            return true;
        }
        #endregion
    }
}
