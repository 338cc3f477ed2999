namespace mud.combat
{
    /// <summary>
    /// ORIGIN is zero, so an unset slot resolves to the origin, not to an invalid value. MAX
    /// follows BORN and equals the slot count, 10. LayoutType inserts WORLD_ORIGIN at 7, so from
    /// DAMAGE on the two enums differ by one and cannot be cast into each other. The names after
    /// MAX are the bone names CombatSlot fills, given the values of the slots they stand for.
    /// </summary>
    public enum SlotType
    {
        /// <summary>
        /// init position.
        /// </summary>
        ORIGIN,
        /// <summary>
        /// 头顶位置.
        /// </summary>
        OVERHEAD,
        /// <summary>
        /// 中下部位置.
        /// </summary>
        CHEST,
        /// <summary>
        /// 头部位置.
        /// </summary>
        HEAD,
        /// <summary>
        /// 武器位置.
        /// </summary>
        WEAPON,
        /// <summary>
        /// 武器1位置.
        /// </summary>
        WEAPON_1,
        /// <summary>
        /// 武器2位置.
        /// </summary>
        WEAPON_2,
        /// <summary>
        /// 伤害位置.
        /// </summary>
        DAMAGE,
        /// <summary>
        /// 瞬移位置.
        /// </summary>
        SHIFTING,
        /// <summary>
        /// The model's parent.
        /// </summary>
        BORN,
        /// <summary>
        /// 最大值.
        /// </summary>
        MAX,
        TOTTEM2 = OVERHEAD, TOTTEM3 = CHEST, TOTTEM4 = HEAD, TOTTEM5 = DAMAGE, TOTTEM6 = SHIFTING,
        WEAPON1 = WEAPON_1, WEAPON2 = WEAPON_2, CENTER = ORIGIN
    }
    /// <summary>
    /// COMMON is zero, so a default animation is the one that follows the host's facing.
    /// </summary>
    public enum SpellAnimationType
    {
        /// <summary>
        /// 公共动画, 即执行动画的宿主发生朝向性变化的动画.
        /// </summary>
        COMMON,
        /// <summary>
        /// 固定动画, 即执行动画的宿主在执行动画的方向一定的动画.
        /// </summary>
        FIXED
    }
    /// <summary>
    /// With INVALID pinned to 0, IMMOVABLE is 1, REMOVABLE 2, CONTINUOUS 3 and SHORT 4.
    /// </summary>
    public enum SpellCastingType
    {
        INVALID = 0,
        /// <summary>
        /// 施放时不可移动, 在Spell执行时.
        /// </summary>
        IMMOVABLE,
        /// <summary>
        /// 施放时可移动, 在Spell执行时.
        /// </summary>
        REMOVABLE,
        /// <summary>
        /// 持续施放, 在Spell开始但未执行时.
        /// </summary>
        CONTINUOUS,
        /// <summary>
        /// A short cast that player moves may break (Agent.CanManualMove).
        /// </summary>
        SHORT,
    }
}
