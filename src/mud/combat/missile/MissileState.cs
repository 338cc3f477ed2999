namespace mud.combat.missile
{
    /// <summary>
    /// 导弹状态枚举.
    /// </summary>
    public enum MissileState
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
        /// 飞行时.
        /// </summary>
        MISSILE,
        /// <summary>
        /// 飞行结束,触发事件.
        /// </summary>
        EVENT,
        /// <summary>
        /// 结束.
        /// </summary>
        END
    }
    /// <summary>
    /// 导弹类型.
    /// </summary>
    public enum MissileType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 直线导弹.
        /// </summary>
        MISSILE,
        /// <summary>
        /// 追踪导弹.
        /// </summary>
        TRACEMISSILE,
        /// <summary>
        /// 贝塞尔导弹.
        /// </summary>
        BEZIERMISSILE
    }
    /// <summary>
    /// 导弹表现类型枚举.
    /// </summary>
    public enum ProjectileType
    {
        /// <summary>
        /// 无效表现类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 音效表现, 在轨迹上.
        /// </summary>
        AUDIO,
        /// <summary>
        /// 粒子表现, 跟随导弹.
        /// </summary>
        PARTICLE,
        /// <summary>
        /// 动画表现, 跟随导弹.
        /// </summary>
        ANIMATION,
        /// <summary>
        /// 模型表现, 跟随导弹.
        /// </summary>
        MESH,
        /// <summary>
        /// 轨迹表现.
        /// </summary>
        TRAIL,
        /// <summary>
        /// 烟雾轨迹表现.
        /// </summary>
        SMOKETRAIL,
        /// <summary>
        /// 烟雾云表现.
        /// </summary>
        SMOKEPLUME,
        /// <summary>
        /// 平滑轨迹表现.
        /// </summary>
        SMOOTHTRAIL,
    }
}
