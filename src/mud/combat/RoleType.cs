namespace mud.combat
{
    /// <summary>
    /// INVALID is zero, so an unassigned role reads as invalid. Values are implicit, so inserting a
    /// member renumbers every member after it.
    /// </summary>
    public enum RoleType
    {
        /// <summary>
        /// invalid role type.
        /// </summary>
        INVALID,
        /// <summary>
        /// player.
        /// </summary>
        PLAYER,
        /// <summary>
        /// monster.
        /// </summary>
        MONSTER,
        /// <summary>
        /// boss.
        /// </summary>
        BOSS,
        /// <summary>
        /// mine.
        /// </summary>
        MINE,
        /// <summary>
        /// 箭塔.
        /// </summary>
        TOWER,
        /// <summary>
        /// 召唤物.
        /// </summary>
        SUMMON,
    }
}
