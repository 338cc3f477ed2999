// Stand-in for the RVO2 library (namespace RVO: Simulator, Vector2), used by ExampleCircle only:
// each doStep moves every agent at its preferred velocity, clamped to its maximum speed. There is
// no collision avoidance.
using System.Collections.Generic;

namespace RVO
{
	public struct Vector2
	{
		float x_, y_;

		public Vector2 (float x, float y) { x_ = x; y_ = y; }

		public float x () { return x_; }

		public float y () { return y_; }

		// Dot product.
		public static float operator * (Vector2 a, Vector2 b) { return a.x_ * b.x_ + a.y_ * b.y_; }
		public static Vector2 operator * (float s, Vector2 v) { return new Vector2(s * v.x_, s * v.y_); }
		public static Vector2 operator * (Vector2 v, float s) { return s * v; }
		public static Vector2 operator / (Vector2 v, float s) { return new Vector2(v.x_ / s, v.y_ / s); }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x_ + b.x_, a.y_ + b.y_); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x_ - b.x_, a.y_ - b.y_); }
		public static Vector2 operator - (Vector2 v) { return new Vector2(-v.x_, -v.y_); }
	}

	public class Simulator
	{
		class Agent
		{
			public Vector2 position, velocity, prefVelocity;
			public float radius, maxSpeed;
		}

		public static Simulator Instance { get; } = new Simulator();

		List<Agent> agents = new List<Agent>();
		Agent defaults;
		float timeStep = 0.25f;
		float globalTime;

		public void setTimeStep (float step) { timeStep = step; }

		/// <summary>
		/// neighborDist, maxNeighbors and both time horizons are ignored here; in RVO2 they set how
		/// far and how many neighbours an agent looks at and how far ahead it avoids them.
		/// </summary>
		public void setAgentDefaults (float neighborDist, int maxNeighbors, float timeHorizon, float timeHorizonObst, float radius, float maxSpeed, Vector2 velocity)
		{
			defaults = new Agent { radius = radius, maxSpeed = maxSpeed, velocity = velocity };
		}

		public int addAgent (Vector2 position)
		{
			if (defaults == null) return -1;
			agents.Add(new Agent { position = position, radius = defaults.radius, maxSpeed = defaults.maxSpeed, velocity = defaults.velocity });
			return agents.Count - 1;
		}

		public void setAgentPrefVelocity (int i, Vector2 v) { agents[i].prefVelocity = v; }

		public Vector2 getAgentPosition (int i) { return agents[i].position; }

		public float getAgentRadius (int i) { return agents[i].radius; }

		public int getNumAgents () { return agents.Count; }

		public float getGlobalTime () { return globalTime; }

		public void doStep ()
		{
			foreach (Agent a in agents)
			{
				Vector2 v = a.prefVelocity;
				float speed = (float)System.Math.Sqrt(v * v);
				a.velocity = speed > a.maxSpeed ? v * (a.maxSpeed / speed) : v;
				a.position = a.position + a.velocity * timeStep;
			}
			globalTime += timeStep;
		}
	}
}
