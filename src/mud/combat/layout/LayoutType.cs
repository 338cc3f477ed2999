namespace mud.combat.layout
{
    /// <summary>
    /// 挂点类型.
    /// </summary>
    public enum LayoutType
    {
        /// <summary>
        /// 脚底的节点.
        /// </summary>
        ORIGIN,
        /// <summary>
        /// 身体上半.
        /// </summary>
        OVERHEAD,
        /// <summary>
        /// 身体中下.
        /// </summary>
        CHEST,
        /// <summary>
        /// 头部.
        /// </summary>
        HEAD,
        /// <summary>
        /// 手中的武器.
        /// </summary>
        WEAPON,
        /// <summary>
        /// 右手武器.
        /// </summary>
        WEAPON_1,
        /// <summary>
        /// 左手武器.
        /// </summary>
        WEAPON_2,
        /// <summary>
        /// 地图坐标的父节点.
        /// </summary>
        WORLD_ORIGIN,
        /// <summary>
        /// 伤害节点.
        /// </summary>
        DAMAGE,
        /// <summary>
        /// 瞬移节点.
        /// </summary>
        SHIFTING,
    }
}
