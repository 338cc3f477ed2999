/*
 * One-shot buff run through Excute as a small state machine. START records when the delay ends and
 * UPDATE waits for it. TRIGGER calls agent.Attributes.ModifySkillLevel with levelBuffType and this
 * buff's level, then moves straight to END, which returns true to mark the buff finished. Nothing
 * is undone in OnEnd, so the change outlives the buff. Death, debuff, mission completion or a
 * matching interrupt before the delay expires move to END, and the skill level is never changed.
 */
using mud.combat;
using mud.combat.agent;

using UnityEngine;

namespace mud.combat.buff
{
    /// <summary>
    /// After the delay it sets the agent's level of the skill named by levelBuffType to this buff's
    /// level. Modelled on CommonBuff.
    /// </summary>
    public class LevelBuff : IBuff
    {
        private BuffState buffState;
        private float delay;
        private int interruptTypes;
        /// <summary>
        /// Chooses which skill ModifySkillLevel changes; copied from the config and never altered.
        /// </summary>
        private LevelBuffType levelBuffType;

        private float timeout;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        /// <summary>
        /// Starts at 0 and is set only through the Level property; if the caller never assigns it,
        /// TRIGGER passes 0.
        /// </summary>
        private int level;

        public LevelBuff(IBuffConfig config)
        {
            // A direct cast, so a config of another type throws InvalidCastException.
            LevelBuffConfig MyConfig = (LevelBuffConfig)config;

            this.buffType = BuffType.LEVEL;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.interruptTypes = MyConfig.interruptTypes;
            this.levelBuffType = MyConfig.levelBuffType;

            this.timeout = 0.0f;

            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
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
                    {
                        return true;
                    }
                case BuffState.START:
                    {
                        return OnStart();
                    }
                case BuffState.UPDATE:
                    {
                        return OnUpdate();
                    }
                case BuffState.TRIGGER:
                    {
                        return OnTrigger();
                    }
                case BuffState.END:
                    {
                        return OnEnd();
                    }
                default:
                    {
                        // Unknown states count as finished.
                        return true;
                    }
            }
        }

        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    {
                        OnDead(e);
                        break;
                    }
                case EventType.DEBUFF:
                    {
                        OnDebuff(e);
                        break;
                    }
                case EventType.INTERRUPT:
                    {
                        OnInterrupt(e);
                        break;
                    }
                case EventType.MISSIONCOMPLETE:
                    {
                        OnMissionComplete(e);
                        break;
                    }
                default:
                    {
                        break;
                    }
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
            InterruptEvent interruptEvent = (InterruptEvent)e;

            // Only interrupt types that CheckInterruptType accepts for interruptTypes cancel the
            // buff; others leave it running.
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)(interruptEvent.interruptType)))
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
            this.buffState = state;
        }

        private bool OnStart()
        {
            // Example: delay 2 started at 5.0 gives timeout 7.0, while a delay of 0 makes the
            // first UPDATE move to TRIGGER.
            timeout = delay + Time.realtimeSinceStartup;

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
            // agent must be set before the delay expires since it is used unchecked. The call
            // happens exactly once because the state leaves TRIGGER right after.
            agent.Attributes.ModifySkillLevel(levelBuffType, level);

            ChangeState(BuffState.END);

            return false;
        }

        private bool OnEnd()
        {
            // Returning true on every call means Excute keeps reporting finished if it is called
            // again after END.
            return true;
        }
    }
}
