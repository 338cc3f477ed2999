/*
 * Holds the physics colliders. Each Excute applies queued additions and removals, moves shapes to
 * their transforms, tests every ordered pair, and calls the first collider's callback on overlap.
 * Register and Remove only queue their work, so the list stays fixed during the pair loop even
 * when callbacks register or remove colliders.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mud.combat.physics
{
	public class CollisionManager
	{
		public List<Collider> colliders = new List<Collider>();
		public List<ulong> removes = new List<ulong>();
		private List<Collider> adds = new List<Collider>();

		public CollisionManager()
		{
		}
		
		public void Clear()
		{
			colliders.Clear();
			removes.Clear();
			adds.Clear();
		}
		
		public void Excute()
		{
			Add();
			Remove();
			Update();
			int count = colliders.Count;
			// Each unordered pair is visited twice, once per order, so both sides get their own
			// callback. A collider paired with itself is rejected by the team check.
			for (int a = count - 1; a >= 0; a--)
			{
				for (int b = count - 1; b >= 0; b--)
				{
					Collision(colliders[a], colliders[b]);
				}
			}
		}

		private void Update()
		{
			int count = colliders.Count;
			for (int i = 0; i < count; ++i)
			{
				colliders[i].Update();
			}
		}
		
		private void Collision(Collider a, Collider b)
		{
			if (!Exclusion(a, b))
			{
				return;
			}

			if (!SeparatingAxisTheorem.Collision(a.shape, b.shape))
			{
				return;
			}
			
			if (a.onCollision != null)
			{
				// The callback's result is stored in a.collider. Once it is true, Exclusion
				// rejects every later pair involving a, in this step and in later ones.
				a.collider = a.onCollision(b);
				Debuger.LogError("physics collision " + a.entityType);
				Debuger.LogError("physics collision " + b.entityType);
			}
		}
		
		public void Register(Collider collider)
		{
			if (collider == null)
			{
				return;
			}

			adds.Add(collider);
		}
		
		private void Add()
		{
			int count = adds.Count;
			// Pending colliders join in reverse order of registration.
			for (int i = count - 1; i >= 0; i--)
			{
				colliders.Add(adds[i]);
			}
			
			adds.Clear();
		}
		
		public void Remove(ulong key)
		{
			removes.Add(key);
		}
		
		private void Remove()
		{
			int countA = removes.Count;
			for (int i = countA - 1; i >= 0; i--)
			{
				int countB = colliders.Count;
				for (int j = countB - 1; j >= 0; j--)
				{
					// Every collider with the key is removed, including duplicates.
					if (colliders[j].key == removes[i])
					{
						colliders.RemoveAt(j);
					}
				}
			}
			
			removes.Clear();
		}

		private bool Exclusion(Collider a, Collider b)
		{
			if (a.teamID == b.teamID)
			{
				return false;
			}
			
			if (a.collider)
			{
				return false;
			}
			
			if (b.collider)
			{
				return false;
			}
			
			// The entity table decides last, and the order of a and b matters to it.
			return EntityExclusion.Exclusion(a.entityType, b.entityType);
		}
	}
}
