namespace mud.combat.region
{
    /// <summary>
    /// INVALID is zero. RECTANGLE here is 3 and CIRCLE 5, while ShapeType has them at 2 and 1, so
    /// casting between the two enums mixes up shapes.
    /// </summary>
    public enum RegionType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 单体位置.
        /// </summary>
        SINGLE,
        /// <summary>
        /// 线性区域.
        /// </summary>
        LINE,
        /// <summary>
        /// 正方形区域.
        /// </summary>
        RECTANGLE,
        /// <summary>
        /// 扇形区域.
        /// </summary>
        SECTOR,
        /// <summary>
        /// 圆形区域.
        /// </summary>
        CIRCLE,
        /// <summary>
        /// 地图区域.
        /// </summary>
        MAP
    }
}
