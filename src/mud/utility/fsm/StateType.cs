namespace mud.utility.fsm
{
    /// <summary>
    /// State ids as the agents name them; each equals its StateMessageID.
    /// </summary>
    public enum StateType
    {
        NONE = StateMessageID.none,
        IDLE = StateMessageID.idle,
        FREE = StateMessageID.free,
        MOVE = StateMessageID.move,
        SKILL = StateMessageID.skill,
        BUFF = StateMessageID.buff,
        DEAD = StateMessageID.dead,
        CORPSE = StateMessageID.corpse
    }

    /// <summary>
    /// The same ids as CombatManager names them.
    /// </summary>
    public enum FSEvent
    {
        NONE = StateMessageID.none,
        IDLE = StateMessageID.idle,
        FREE = StateMessageID.free,
        MOVE = StateMessageID.move,
        SKILL = StateMessageID.skill,
        BUFF = StateMessageID.buff,
        DEAD = StateMessageID.dead,
        CORPSE = StateMessageID.corpse
    }
}
