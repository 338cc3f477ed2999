using UnityEngine;

namespace mud.combat.physics
{
    /// <summary>
    /// Base for collision shape configs; shapeType selects the shape built.
    /// </summary>
    public abstract class IShapeConfig
    {
        public ShapeType shapeType;
    }

    public class CircleConfig : IShapeConfig
    {
        public float radius;
    }

    public class PolygonConfig : IShapeConfig
    {
        public Vector3[] vertexes;
    }
}
