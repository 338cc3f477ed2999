namespace mud.utility
{
    /// <summary>
    /// Takes its arguments as an untyped Hashtable, so sender and handler must agree on keys and
    /// value types.
    /// </summary>
    public delegate void SIGNAL(System.Collections.Hashtable args);
    public delegate void UpdateCallBack();
    /// <summary>
    /// MAX follows UPDATE and equals 7, the number of update kinds, so it works as a count of them.
    /// </summary>
    public enum UpdateCallBackType
    {
        /// <summary>
        /// 渲染器的更新函数.
        /// </summary>
        RENDER,
        /// <summary>
        /// 物理系统的更新函数.
        /// </summary>
        PHYSICS,
        /// <summary>
        /// 慢逻辑的更新函数.
        /// </summary>
        SLOWLOGIC,
        /// <summary>
        /// 中速逻辑的更新函数.
        /// </summary>
        LOGIC,
        /// <summary>
        /// 快逻辑的更新函数.
        /// </summary>
        FASTLOGIC,
        /// <summary>
        /// 用于倒计时心跳的更新函数.
        /// </summary>
        HEARTBEAT,
        /// <summary>
        /// 隐含的更新函数, 不隶属于上面的类型, 外部手动调.
        /// </summary>
        UPDATE,
        /// <summary>
        /// 心跳间隔类型更新函数最大值.
        /// </summary>
        MAX
    }
}
