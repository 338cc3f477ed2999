/*
 * Placement settings for a combat effect, copied field by field from a LayoutConfig, with the
 * layout type kept on the shared base.
 */
using UnityEngine;

namespace mud.combat.layout
{
    public abstract class ILayout {
        public LayoutType layoutType;
    }

    public class Layout : ILayout
    {
        public Transform parent;
        public Vector3 position;
        public bool reparent;
        public bool syncRotation;
        public float offset;
        public Vector3 vectorOffset;
        public Vector3 eulerAngles;
        public Vector3 localScale;

        public Layout(ILayoutConfig config) {
            // The cast throws unless config is a LayoutConfig; parent and position are not in the
            // config and start as null and zero.
            LayoutConfig c = (LayoutConfig)config;

            layoutType      = c.layoutType;

            parent          = null;
            position        = Vector3.zero;

            reparent        = c.reparent;
            syncRotation    = c.syncRotation;
            offset          = c.offset;
            vectorOffset    = c.vectorOffset;
            eulerAngles     = c.eulerAngles;
            localScale      = c.localScale;
        }
    }
}
