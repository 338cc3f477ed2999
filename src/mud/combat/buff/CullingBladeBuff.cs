/*
 * After a delay, compares the target agent's health with a percentage threshold. At or below the
 * threshold, the agent is sent pure damage equal to its whole current HP; above it, a configured
 * spell is cast instead. The decision is made once in TRIGGER, and then the buff ends. The spell
 * is built once at construction and used for that single cast.
 */
using mud.combat;
using mud.combat.agent;
using mud.combat.effect;
using mud.combat.spell;

using UnityEngine;

namespace mud.combat.buff
{
    public class CullingBladeBuff : IBuff
    {
        // configuration: attribute
        private BuffState buffState;
        private float delay;
        /// <summary>
        /// Health threshold in percent of maximum HP, on the same 0 to 100 scale that scale
        /// produces; e.g. 25 means a quarter of maximum health or less.
        /// </summary>
        private float percent;
        private int interruptTypes;
        /// <summary>
        /// Resolved once in the constructor and handed to CombatManager.OnSpell when health is
        /// above the threshold.
        /// </summary>
        private ISpell spell;

        // configuration: environment
        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        private float timeout;
        /// <summary>
        /// Turns the HP fraction into a percentage so it can be compared with percent.
        /// </summary>
        private static float scale = 100.0f;

        /// <summary>
        /// Throws InvalidCastException unless config is a CullingBladeBuffConfig.
        /// </summary>
        public CullingBladeBuff(IBuffConfig config)
        {
            CullingBladeBuffConfig MyConfig = (CullingBladeBuffConfig)config;

            this.buffType = BuffType.CULLINGBLADE;
            this.buffState = BuffState.START;

            this.buffID = MyConfig.buffID;
            this.delay = MyConfig.delay;
            this.percent = MyConfig.percent;
            this.interruptTypes = MyConfig.interruptTypes;
            this.spell = CombatReflection.Reflect(MyConfig.spell);

            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;

            this.timeout = 0.0f;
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
        /// Returns true only from END, INVALID or an unknown state.
        /// </summary>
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
            // Assumes INTERRUPT events are InterruptEvent instances.
            InterruptEvent interruptEvent = (InterruptEvent)e;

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

        /// <summary>
        /// Reads current and maximum HP when the delay expires, not when the buff was applied, so
        /// damage or healing in between changes the outcome.
        /// </summary>
        private bool OnTrigger()
        {
            float hp = agent.Attributes.HP;
            float mhp = agent.Attributes.MHP.Total;

            // Guards the division. With zero maximum HP, neither the kill nor the spell happens
            // and the buff just ends.
            if (!Mathf.Approximately(mhp, 0.0f))
            {
                // e.g. HP 150 of MHP 1000 gives 15. With percent 20 that means the kill; with
                // percent 10 the spell is cast.
                float _percent = hp / mhp * scale;

                if (_percent <= percent)
                {
                    DamageEvent damage_event = new DamageEvent();
                    damage_event.eventType = EventType.DAMAGE;
                    damage_event.critical = false;
                    damage_event.miss = false;
                    // Minus the current HP, truncated toward zero; e.g. HP 150.7 gives -150.
                    damage_event.value = -(int)hp;
                    damage_event.attacker = owner.Key;
                    damage_event.attackee = agent.Key;
                    damage_event.damageType = DamageType.PURE;

                    // Delivered as an event addressed to the agent, without going through the
                    // CombatUtility damage calculations that the other buffs use.
                    CombatManager.OnEvent(agent.Key, damage_event);
                }
                else
                {
                    CombatManager.OnSpell(spell, level, owner.Key, agent.Key, position, Vector3.zero);
                }
            }

            // Reached on every path, including zero MHP, so the buff acts at most once.
            ChangeState(BuffState.END);

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }
    }
}
