/*
 * Static entry point to one shared CollisionManager. Colliders are registered and removed through
 * it, and Enable hooks or unhooks its Excute in the physics update callbacks.
 */
using mud.utility;
using UnityEngine;

namespace mud.combat.physics
{
	public static class Physics
	{
		private static CollisionManager collisionManager;
		private static bool enable;
		
		static Physics()
		{
			collisionManager = new CollisionManager();
		}
		
		public static bool Enable
		{
			get
			{
				return enable;
			}
			set
			{
				enable = value;
				if (enable)
				{
					UpdateUtility.Push(UpdateCallBackType.PHYSICS, new UpdateCallBack(Excute));
				}
				else
				{
					UpdateUtility.Pop(UpdateCallBackType.PHYSICS, new UpdateCallBack(Excute));
				}
			}
		}
		
		public static void Clear()
		{
			collisionManager.Clear();
		}
		
		public static void Excute()
		{
			collisionManager.Excute();
		}

		public static void Register(Collider collider)
		{
			collisionManager.Register(collider);
		}
		
		public static void Remove(ulong id)
		{
			// Key 0 is ignored; a missile's key holds 0 until it registers a collider.
			if (id == 0)
			{
				return;
			}
			
			collisionManager.Remove(id);
		}
	}
}
