using UnityEngine;

namespace mud.combat.layout
{
    /// <summary>
    /// Base for placement configs; LayoutConfig is the only kind.
    /// </summary>
    public abstract class ILayoutConfig
    {
    }

    /// <summary>
    /// The vectors are fields so XMLSpell can set their components; localScale starts at one, so
    /// a layout without a LocalScale element keeps its effect's size.
    /// </summary>
    public class LayoutConfig : ILayoutConfig
    {
        public LayoutType layoutType;
        public bool reparent;
        public bool syncRotation;
        public float offset;
        public Vector3 vectorOffset;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;
    }
}
