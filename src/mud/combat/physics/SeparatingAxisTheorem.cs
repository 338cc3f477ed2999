/*
 * Tests overlap between shapes on the ground plane, and every helper reads only x and z. Collision
 * dispatches by shapeType to a circle-circle distance test or to polygon-circle and
 * polygon-polygon separating-axis tests. Any pair involving another shape type returns false. The
 * shape classes below keep their geometry in world coordinates, and their Position setters move
 * it.
 */
using UnityEngine;

namespace mud.combat.physics
{
	public class SeparatingAxisTheorem
	{
		public SeparatingAxisTheorem()
		{
			
		}
		
		/// <summary>
		/// Projects all vertices onto axis and returns the smallest and largest dot products
		/// through min and max. The axis need not be unit length, as long as both shapes are
		/// projected onto the same one.
		/// </summary>
		public static void ProjectPolygon(Vector3 axis, Polygon polygon, ref float min, ref float max)
		{
			float dotProduct = Vector3Utility.Dot(axis, polygon.vertexes[0]);
			min = dotProduct;
			max = dotProduct;
			for (int i = 0; i < polygon.vertexCount; i++)
			{
				dotProduct = Vector3Utility.Dot(axis, polygon.vertexes[i]);
				if (dotProduct < min)
				{
					min = dotProduct;
				}
				else if (dotProduct > max)
				{
					max = dotProduct;
				}
			}
		}
		
		public static void ProjectCircle(Vector3 axis, Circle circle, ref float min, ref float max)
		{
			float dotProduct = Vector3Utility.Dot(axis, circle.center);
			// Length returns the squared length, so the root scales the radius by the axis length
			// to match the unnormalised dot products. With axis (3,0,4) and radius 1, the interval
			// is center·axis ± 5.
			float length = Mathf.Sqrt(Vector3Utility.Length(axis));
			min = dotProduct - circle.radius * length;
			max = dotProduct + circle.radius * length;
		}
		
		public static float IntervalDistance(float minA, float maxA, float minB, float maxB)
		{
			// A positive result means a gap between the intervals; zero or negative means overlap.
			// For example, [0,2] and [3,5] give 3 - 2 = 1.
			return (minA < minB) ? minB - maxA : minA - maxB;
		}
		
		public static bool PolygonPolygonCollision(Polygon a, Polygon b)
		{
			Vector3 edge;
			Vector3 axis;
			
			float minA = 0.0f;
			float maxA = 0.0f;
			
			float minB = 0.0f;
			float maxB = 0.0f;
			
			int i = 0;
			// j trails i as the previous vertex, so each edge joins neighbouring vertices and the
			// first edge closes the polygon from the last vertex.
			int j = a.vertexCount - 1;
			
			for (; i < a.vertexCount + b.vertexCount; i++)
			{
				if (i < a.vertexCount)
				{
					edge = a.vertexes[i] - a.vertexes[j];
				}
				else
				{
					if (i == a.vertexCount)
					{
						// Indices run across both polygons. At the switch, j jumps to b's last
						// vertex; with 3 and 4 vertices, i = 3 pairs b[0] with b[3].
						j = a.vertexCount + b.vertexCount - 1;
					}
					edge = b.vertexes[i - a.vertexCount] - b.vertexes[j - a.vertexCount];
				}

				// Each edge normal is a candidate axis. One axis with a gap proves there is no
				// overlap, and if none has a gap the polygons are reported as colliding.
				axis = Vector3Utility.Perpendicular(edge);
				ProjectPolygon(axis, a, ref minA, ref maxA);
				ProjectPolygon(axis, b, ref minB, ref maxB);
				if (IntervalDistance(minA, maxA, minB, maxB) > 0.0f)
				{
					return false;
				}
				j = i;
			}
			return true;
		}
		
		public static bool PolygonCircleCollision(Polygon p, Circle c)
		{
			Vector3 edge;
			Vector3 axis;
			
			float minA = 0.0f;
			float maxA = 0.0f;
			
			float minB = 0.0f;
			float maxB = 0.0f;
			
			int i = 0;
			int j = p.vertexCount - 1;
			
			for (; i < p.vertexCount; i++)
			{
				edge = p.vertexes[i] - p.vertexes[j];
				axis = Vector3Utility.Perpendicular(edge);
				
				ProjectPolygon(axis, p, ref minA, ref maxA);
				ProjectCircle(axis, c, ref minB, ref maxB);
				
				if (IntervalDistance(minA, maxA, minB, maxB) > 0.0f)
				{
					return false;
				}
				j = i;
			}
			
			// Axes from each vertex toward the circle center catch circles near a corner that the
			// edge normals alone would miss.
			for (int k = 0; k < p.vertexCount; k++)
			{
				axis = c.center - p.vertexes[k];
				ProjectPolygon(axis, p, ref minA, ref maxA);
				ProjectCircle(axis, c, ref minB, ref maxB);
				if (IntervalDistance(minA, maxA, minB, maxB) > 0.0f)
				{
					return false;
				}
			}
			return true;
		}
		
		public static bool CircleCircleCollision(Circle c1, Circle c2)
		{
			// Touching counts as a collision: centers 3 apart with radii 1 and 2 give 9 <= 9.
			return Vector3Utility.DistanceSquare(c1.center, c2.center) <= (c1.radius + c2.radius) * (c1.radius + c2.radius);
		}
		
		public static bool RectangleCircleCollision(Rectangle rectangle, Circle circle)
		{
			// First a quick test against the box grown by the radius on every side. It uses x for
			// left and right and z for bottom and top, with top above bottom.
			if (circle.center.x > rectangle.left - circle.radius && circle.center.x < rectangle.right + circle.radius && circle.center.z > rectangle.bottom - circle.radius && circle.center.z < rectangle.top + circle.radius)
			{
				float r = circle.radius * circle.radius;
				// In a corner zone the grown box is too generous, so the circle must also reach
				// that corner. Center (-1,0,2) against corner (0,0,1) is 2 squared away, which
				// fails for radius 1.
				if (circle.center.x < rectangle.left && circle.center.z > rectangle.top)
				{
					Vector3 p1 = new Vector3(rectangle.left, 0, rectangle.top);
					if (Vector3Utility.DistanceSquare(p1, circle.center) > r)
					{
						return false;
					}
				}
				if (circle.center.x > rectangle.right && circle.center.z > rectangle.top)
				{
					Vector3 p2 = new Vector3(rectangle.right, 0, rectangle.top);
					if (Vector3Utility.DistanceSquare(p2, circle.center) > r)
					{
						return false;
					}
				}
				if (circle.center.x < rectangle.left && circle.center.z < rectangle.bottom)
				{
					Vector3 p3 = new Vector3(rectangle.left, 0, rectangle.bottom);
					if (Vector3Utility.DistanceSquare(p3, circle.center) > r)
					{
						return false;
					}
				}
				if (circle.center.x > rectangle.right && circle.center.z < rectangle.bottom)
				{
					Vector3 p4 = new Vector3(rectangle.right, 0, rectangle.bottom);
					if (Vector3Utility.DistanceSquare(p4, circle.center) > r)
					{
						return false;
					}
				}
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public static bool Collision(IShape a, IShape b)
		{
			if (a.shapeType == ShapeType.CIRCLE)
			{
				if (b.shapeType == ShapeType.CIRCLE)
				{
					return CircleCircleCollision((Circle)a, (Circle)b);
				}
				else if (b.shapeType == ShapeType.POLYGON)
				{
					return PolygonCircleCollision((Polygon)b, (Circle)a);
				}
			}
			else if (a.shapeType == ShapeType.POLYGON)
			{
				if (b.shapeType == ShapeType.CIRCLE)
				{
					return PolygonCircleCollision((Polygon)a, (Circle)b);
				}
				else if (b.shapeType == ShapeType.POLYGON)
				{
					return PolygonPolygonCollision((Polygon)a, (Polygon)b);
				}
			}
			
			return false;
		}
	}
	
	public abstract class IShape
	{
		/// <summary>
		/// Selects the test that Collision runs. It must match the subclass, or the casts there
		/// throw.
		/// </summary>
		public ShapeType shapeType;
		protected Vector3 position;
		public abstract Vector3 Position
		{
			set;
			get;
		}
	}
	
	public class Polygon : IShape
	{
		public Vector3[] vertexes;
		public int vertexCount;
		
		public Polygon()
		{
		}

		public override Vector3 Position
		{
			get
			{
				return position;
			}
			set
			{
				// Moves every vertex by the change from the old position, so vertexes stay in
				// world coordinates. vertexCount must already be set for them to move.
				Vector3 offset = value - position;
				for (int i = 0; i < vertexCount; ++i)
				{
					vertexes[i] += offset;
				}
				position = value;
			}
		}
	}
	
	public class Circle : IShape
	{
		public Vector3 center;
		public float radius;

		public Circle()
		{
		}

		public override Vector3 Position
		{
			get
			{
				return position;
			}
			set
			{
				// center is the value the collision tests read, so it is kept equal to position.
				center = value;
				position = value;
			}
		}
	}
	
	public class Rectangle : IShape
	{
		public float left;
		public float right;
		public float top;
		public float bottom;
		
		public Rectangle()
		{
		}
		
		public override Vector3 Position
		{
			get
			{
				return position;
			}
			set
			{
				// Only position changes; left, right, top and bottom stay where they are.
				position = value;
			}
		}
	}
	
	public class Vector3Utility
	{
		public Vector3Utility()
		{
			
		}
		
		/// <summary>
		/// Dot product on the ground plane; y is ignored.
		/// </summary>
		public static float Dot(Vector3 v1, Vector3 v2)
		{
			return v1.x * v2.x + v1.z * v2.z;
		}
		
		public static float Length(Vector3 v)
		{
			return v.x * v.x + v.z * v.z;
		}
		
		public static float DistanceSquare(Vector3 p1, Vector3 p2)
		{
			return (p1.x - p2.x) * (p1.x - p2.x) + (p1.z - p2.z) * (p1.z - p2.z);
		}
		
		public static Vector3 Perpendicular(Vector3 v)
		{
			// Turns a vector a quarter turn in the xz plane to give an edge normal; (1,0,0)
			// becomes (0,0,1).
			return new Vector3(-v.z, 0, v.x);
		}
	}
}
