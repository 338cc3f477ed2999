namespace mud.combat
{
    /// <summary>
    /// INVALID is zero, so an unset target is invalid. Values are implicit, so inserting a member
    /// shifts every later one wherever targets are stored as numbers.
    /// </summary>
    public enum SkillTarget
    {
        /// <summary>
        /// 无效目标.
        /// </summary>
        INVALID,
        /// <summary>
        /// SELF.
        /// </summary>
        SELF,
        /// <summary>
        /// 自身位置为中心的选择敌人的方式.
        /// </summary>
        SELFDISTANCE,
        /// <summary>
        /// ENEMY.
        /// </summary>
        ENEMY,
        /// <summary>
        /// 队友的.
        /// </summary>
        TEAMMATE,
        /// <summary>
        /// 敌人队友的.
        /// </summary>
        ANY,
        /// <summary>
        /// 自身位置为中心.
        /// </summary>
        SELFPOSITION,
        /// <summary>
        /// 敌方位置为中心.
        /// </summary>
        ENEMYPOSITION,
        /// <summary>
        /// 队友位置为中心
        /// </summary>
        TEAMMATEPOSITION,
        /// <summary>
        /// 双方位置为中心.
        /// </summary>
        ANYPOSITION,
        /// <summary>
        /// 闪现.
        /// </summary>
        BLINK,
    }
    /// <summary>
    /// INVALID is zero; the other members choose how the cast hint is drawn.
    /// </summary>
    public enum SkillTipsType
    {
        INVALID,
        NO = INVALID,
        /// <summary>
        /// 固定位置圆形.
        /// </summary>
        CIRCLE_FIXED,
        /// <summary>
        /// 可指定位置圆形.
        /// </summary>
        CIRCLE_ASSIGN,
        /// <summary>
        /// 可指定位置扇形.
        /// </summary>
        SECTOR_ASSIGN,
        /// <summary>
        /// 矢量指示线.
        /// </summary>
        DIRECTION,
    }
    /// <summary>
    /// With INVALID pinned to 0, GENERAL is 1, COMMON 2, ULTIMATE 3 and RUNE 4.
    /// </summary>
    public enum SkillType
    {
        INVALID = 0,
        /// <summary>
        /// 普通.
        /// </summary>
        GENERAL,
        /// <summary>
        /// 通用.
        /// </summary>
        COMMON,
        /// <summary>
        /// 大招.
        /// </summary>
        ULTIMATE,
        /// <summary>
        /// 符文.
        /// </summary>
        RUNE,
    }
}
