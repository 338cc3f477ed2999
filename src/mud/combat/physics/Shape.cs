using UnityEngine;

namespace mud.combat.physics
{
    /// <summary>
    /// Collision handler that gets the other Unity collider and returns a bool.
    /// </summary>
    public delegate bool OnCollision(Collider other);
    /// <summary>
    /// INVALID is zero, so an unset shape is invalid. CIRCLE is 1 and RECTANGLE 2.
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 圆形.
        /// </summary>
        CIRCLE,
        /// <summary>
        /// 矩形.
        /// </summary>
        RECTANGLE,
        /// <summary>
        /// 多边形.
        /// </summary>
        POLYGON
    }
}
