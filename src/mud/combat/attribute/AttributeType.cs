namespace mud.combat.attribute
{
    /// <summary>
    /// 基本属性枚举.
    /// </summary>
    public enum AttributeType
    {
        /// <summary>
        /// 无效.
        /// </summary>
        INVALID,
        /// <summary>
        /// 基本属性值.
        /// </summary>
        BASIC,
        /// <summary>
        /// 比例属性值.
        /// </summary>
        PERCENT,
        /// <summary>
        /// 所有属性枚举的独立属性数值.
        /// </summary>
        NUMERICAL,
    }
}
