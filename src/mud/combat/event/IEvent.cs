/*
 * Plain data classes for combat events: a shared base carrying the event and broadcast type, and
 * one subclass per kind holding that kind's payload. Receivers switch on eventType and then cast
 * to the subclass, so eventType must match the class the event was built as.
 */
using mud.combat.aura;
using mud.combat.buff;

namespace mud.combat
{
    /// <summary>
    /// Base of every combat event. Events are classes, so a buff that receives one can edit it in
    /// place before the managers after it read it.
    /// </summary>
    public abstract class IEvent
    {
        public EventType eventType;
        public BroadcastType broadcastType;
    }

    public class DamageEvent : IEvent
    {
        /// <summary>
        /// Agents are named by ulong values, so an event holds no reference to an agent object.
        /// </summary>
        public ulong attacker;
        public ulong attackee;
        /// <summary>
        /// critical and miss are separate flags, and nothing here prevents both being set.
        /// </summary>
        public bool critical;
        public bool miss;
        public int value;
        public DamageType damageType;
    }

    public class HealEvent : IEvent
    {
        public ulong attacker;
        public ulong attackee;
        public bool critical;
        public int value;
    }

    public class InterruptEvent : IEvent
    {
        public InterruptType interruptType;
    }

    public class DeadEvent : IEvent
    {
    }

    public class CorpseEvent : IEvent
    {
    }

    public class DebuffEvent : IEvent
    {
        public BuffType buffType;
    }

    public class DeauraEvent : IEvent
    {
        public int auraID;
        public AuraType auraType;
    }

    public class UseSkillEvent : IEvent
    {
        public SkillType skillType;
        public ulong attacker;
        public ulong attackee;
    }

    public class ChangeMoveSpeedEvent : IEvent
    {
        public float speed;
    }

    public class ChangeAttackSpeedEvent : IEvent
    {
        public float speed;
    }

    public class MissionCompleteEvent : IEvent
    {
        public bool success;
    }
}
