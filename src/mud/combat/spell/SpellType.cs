namespace mud.combat.spell
{
    /// <summary>
    /// COMMON is the only member besides INVALID; all four listed skill kinds share it.
    /// </summary>
    public enum SpellType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 普通类技能.
        /// 1:单体攻击(可以是闪现技能).
        /// 2:范围攻击.
        /// 3:Buff技能.
        /// 4:治疗术.
        /// </summary>
        COMMON,
    }
}
