namespace mud.combat.trigger
{
    /// <summary>
    /// 搜寻技能类型.
    /// </summary>
    public enum SearchType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 自己.
        /// </summary>
        SELF,
        /// <summary>
        /// 敌人.
        /// </summary>
        ENEMY,
        /// <summary>
        /// 队友.
        /// </summary>
        TEAMMATE,
        /// <summary>
        /// 全部.
        /// </summary>
        ALL
    }
    /// <summary>
    /// 触发器返回结果类型.
    /// </summary>
    public enum TriggerResult
    {
        /// <summary>
        /// 无效结果.
        /// </summary>
        INVALID,
        /// <summary>
        /// 执行中, 通常用在触发器的START回调上.
        /// </summary>
        EXECUTING,
        /// <summary>
        /// 触发继续, 通常用在触发逐个目标完成时. 它会使触发进入内部的触发节点.
        /// </summary>
        CONTINUE,
        /// <summary>
        /// 触发中断, 通常用在预设条件达成时. 它会使触发进入自身的END回调.
        /// </summary>
        BREAK,
    }
    /// <summary>
    /// 触发器状态枚举.
    /// </summary>
    public enum TriggerState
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
        /// 触发.
        /// </summary>
        TRIGGER,
        /// <summary>
        /// 结束.
        /// </summary>
        END
    }
    /// <summary>
    /// 触发器类型.
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// 无效触发器类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 定时触发器.
        /// </summary>
        TIMER,
        /// <summary>
        /// 单个触发器.
        /// </summary>
        SINGLE,
        /// <summary>
        /// 单个暴击触发器.
        /// </summary>
        SINGLE_CRITICAL,
        /// <summary>
        /// 区域弹射触发器.
        /// </summary>
        REGION,
        /// <summary>
        /// 区域随机触发器.
        /// </summary>
        ROT,
        /// <summary>
        /// 区域随机触发器目标个数为1.
        /// </summary>
        REGION_RANDOM,
        /// <summary>
        /// 区域随机暴击触发器目标个数为1.
        /// </summary>
        REGION_RANDOM_CRITICAL,
        /// <summary>
        /// 区域随机数量触发器.
        /// </summary>
        RROT,
        /// <summary>
        /// 闪电链式触发器.
        /// </summary>
        LIGHTNINGCHAIN,
        /// <summary>
        /// 束缚之拳.
        /// </summary>
        FATALBONDS,
        /// <summary>
        /// 作为范围攻击的Trigger不当作Break处理.
        /// </summary>
        BREAK
    }
}
