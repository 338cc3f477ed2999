namespace mud.combat.condition
{
    /// <summary>
    /// INVALID is zero; the other members choose the centre a condition searches around.
    /// </summary>
    public enum ConditionSearchType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 以攻击者为中心.
        /// </summary>
        ATTACKER,
        /// <summary>
        /// 以受击者为中心.
        /// </summary>
        ATTACKEE,
        /// <summary>
        /// 以定位点为中心.
        /// </summary>
        POSITION,
    }
    /// <summary>
    /// INVALID is zero, REGION 1 and LEVELFIGHT 2.
    /// </summary>
    public enum ConditionType
    {
        INVALID,
        REGION,
        LEVELFIGHT,
    }
}
