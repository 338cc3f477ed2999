/*
 * Buff that takes no action of its own: each Excute call advances START, UPDATE, TRIGGER and END
 * by one step, and the fourth call reports it finished. It keeps the same owner, agent, position
 * and level properties and the same event handling as the other buffs, so death, debuff, mission
 * completion or a matching interrupt skip ahead to END.
 */
using mud;
using mud.combat;
using mud.combat.agent;
using mud.utility.text;


using UnityEngine;

namespace mud.combat.buff
{
    public class TextBuff : IBuff
    {
        private BuffState buffState = BuffState.START;

        // config
        private float delay;
        private int interruptTypes;

        // variable
        private IAgent owner = null;
        private IAgent agent = null;
        private Vector3 position = Vector3.zero;
        private int level = 0;        
        private bool triggered = false;
        private float timeout = 0f;

        public TextBuff(IBuffConfig config)
        {
            // Only buffID and interruptTypes are read from the config, and config must be a
            // TextBuffConfig for the cast to give a value.
            TextBuffConfig tbc = config as TextBuffConfig;

            this.buffType = BuffType.TEXT;
            this.buffState = BuffState.START;
            this.buffID = tbc.buffID;            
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
        /// Returns true in INVALID and END, and false while it steps through the earlier states.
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
        /// Events of any other type are ignored.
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
            // The event is treated as an InterruptEvent, and its type is tested against
            // interruptTypes before the buff ends.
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

        /// <summary>
        /// There is no timer: unlike the delayed buffs, each state moves on at the next call
        /// without any condition.
        /// </summary>
        private bool OnStart()
        {
            ChangeState(BuffState.UPDATE);

            return false;
        }

        private bool OnUpdate()
        {
            ChangeState(BuffState.TRIGGER);

            return false;
        }

        /// <summary>
        /// TRIGGER does no work and goes straight to END, whose call then returns true.
        /// </summary>
        private bool OnTrigger()
        {
            ChangeState(BuffState.END);

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }
        #endregion
    }
}
