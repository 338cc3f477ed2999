namespace mud.combat.aura
{
    /// <summary>
    /// 光环状态枚举.
    /// </summary>
    public enum AuraState
    {
        /// <summary>
        /// 无效状态.
        /// </summary>
        INVALID,
        /// <summary>
        /// 开始.
        /// </summary>
        START,
        /// <summary>
        /// 更新.
        /// </summary>
        UPDATE,
        /// <summary>
        /// 结束.
        /// </summary>
        END
    }
    /// <summary>
    /// 光环类型 - 用于区分AuraType.
    /// </summary>
    public enum AuraType
    {
        /// <summary>
        /// 无效Aura类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 通用光环.
        /// </summary>
        COMMON,
        /// <summary>
        /// 光环最大类型值.
        /// </summary>
        MAX
    }
}
