/*
 * Builds colliders with a fresh key and a circle or polygon shape at a position. No transform,
 * team or callback is set.
 */
using UnityEngine;
using mud.utility;

namespace mud.combat.physics
{
	public static class PhysicsUtility
	{
		public static Collider CreateCollider(Vector3 position, float radius)
		{
			Collider collider = new Collider();
			collider.key = KeyGenerator.Key;
			
			Circle circle = new Circle();
			circle.shapeType = ShapeType.CIRCLE;
			circle.center = position;
			circle.radius = radius;
			circle.Position = position;
			collider.shape = circle;
			return collider;
		}

		public static Collider CreateCollider(Vector3 position, Vector3[] vertexes)
		{
			Collider collider = new Collider();
			collider.key = KeyGenerator.Key;

			Polygon polygon = new Polygon();
			polygon.shapeType = ShapeType.POLYGON;
			// Position is set while vertexCount is still 0, so the vertices are stored as given.
			// Later Position changes shift them by the difference from this value.
			polygon.Position = position;
			polygon.vertexes = vertexes;
			polygon.vertexCount = polygon.vertexes.Length;
			collider.shape = polygon;
			
			return collider;
		}
	}
}
