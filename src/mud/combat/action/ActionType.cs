namespace mud.combat.action
{
    /// <summary>
    /// 表现类型枚举.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// Buff表现类.
        /// </summary>
        BUFF,
        /// <summary>
        /// 光环表现类.
        /// </summary>
        AURA,
        /// <summary>
        /// 动画表现类.
        /// </summary>
        ANIMATION,
        /// <summary>
        /// 定向动画表现类.
        /// </summary>
        FIXEDANIMATION,
        /// <summary>
        /// 导弹表现类 - 直线导弹.
        /// </summary>
        MISSILE,
        /// <summary>
        /// 追踪导弹表现类.
        /// </summary>
        TRACEMISSILE,
        /// <summary>
        /// 贝塞尔曲线导弹表现类.
        /// </summary>
        BEZIERMISSILE
    }
}
