/*
 * Routes all prefab pooling through one spawn pool, kept under the fixed key "Resource" inside a
 * single pool manager that the static constructor creates. CreateResourcePool must run before
 * CreatePrefabPool, and a prefab pool must be registered before Spawn returns anything but null.
 * Spawn, Despawn and DespawnAll check that the resource pool exists on every call, so after
 * DestoryResourcePool they return null or do nothing.
 */
using UnityEngine;

namespace mud.utility
{
	/// <summary>
	/// Resource cache.
	/// </summary>
	public static class ResourceCache
	{
		static PoolManager poolManager;

		/// <summary>
		/// Runs once before any member is first used, so poolManager is already set when the other
		/// methods run.
		/// </summary>
		static ResourceCache()
		{
			poolManager = new PoolManager();
		}

		public static void Destroy()
		{
			poolManager.DestroyAll();
		}

		public static SpawnPool CreateResourcePool(bool reparent = true)
		{
			return poolManager.Create("Resource", reparent);
		}

		public static bool DestoryResourcePool()
		{
			return poolManager.Destroy("Resource");
		}

		/// <summary>
		/// Creates a prefab pool inside the resource pool.
		/// if needed, you need to add to your code
		/// CreateResourcePool();
		/// </summary>
		/// <param name="transform">Transform.</param>
		public static void CreatePrefabPool(Transform transform, bool reparent = true)
		{
			// A null prefab is ignored.
			if(transform == null)
            	return;

			SpawnPool spawnPool = poolManager["Resource"];
			if(spawnPool == null)
				return;

			// Prefab pools are keyed by transform name, so a second prefab with the same name is
			// skipped and the first one stays registered.
			if(spawnPool.ContainsKey(transform.name))
				return;

			PrefabPool prefabPool = new PrefabPool(transform);
			prefabPool.reparent = reparent;
			// Nothing is preloaded, so instances are created only when Spawn asks for them.
			prefabPool.preload = false;
			prefabPool.preloaddelay = 0.0f;
			prefabPool.preloadamount = 0;
			prefabPool.preloadtime = false;
			prefabPool.preloadframes = 0;
			// Culling of despawned instances is on, with the cull threshold 1, the delay 60 and 3
			// culled per pass.
			prefabPool.culldespawned = true;
			prefabPool.cullabove = 1;
			prefabPool.culldelay = 60.0f;
			prefabPool.cullcountperpass = 3;
			
			spawnPool.CreatePrefabPool(prefabPool);
		}

		public static bool ContainsPrefabPool(string prefabname)
		{
			// An empty name returns false without looking the pool up.
			if(string.IsNullOrEmpty(prefabname))
				return false;

			SpawnPool spawnPool = poolManager["Resource"];
			if(spawnPool == null)
				return false;

			return spawnPool.ContainsKey(prefabname);
		}

		public static Transform Spawn(string prefabname, Vector3 position, Quaternion rotation, Transform parent)
		{
		    // The ContainsKey check runs before the indexer, so a missing resource pool returns
		    // null here.
		    if(string.IsNullOrEmpty(prefabname) || !poolManager.ContainsKey("Resource"))
		        return null;
			
			SpawnPool spawnPool = poolManager["Resource"];
		    if(spawnPool == null)
		        return null;
			
			// An unregistered prefab name returns null instead of being passed to the spawn pool.
			if(!spawnPool.ContainsKey(prefabname))
			    return null;

			return spawnPool.Spawn(prefabname, position, rotation, parent);
		}

		/// <summary>
		/// These shorter overloads fill in the origin, the identity rotation and no parent, then
		/// call the full Spawn.
		/// </summary>
		public static Transform Spawn(string prefabname, Vector3 position, Quaternion rotation)
		{
			return Spawn(prefabname, position, rotation, null);
		}

		public static Transform Spawn(string prefabname, Transform parent)
		{
			return Spawn(prefabname, Vector3.zero, Quaternion.identity, parent);
		}

		public static Transform Spawn(string prefabname)
		{
			return Spawn(prefabname, Vector3.zero, Quaternion.identity, null);
		}

		public static void  Despawn(Transform t)
		{
		    // A null transform, or a missing or null resource pool, makes the call do nothing.
		    if(t == null || !poolManager.ContainsKey("Resource"))
		        return;
			
			SpawnPool spawnPool = poolManager["Resource"];
		    if(spawnPool == null)
		        return;
			
			spawnPool.Despawn(t);
		}

		public static void Despawn (Transform t, Transform parent)
		{
		    if(t == null || !poolManager.ContainsKey("Resource"))
		        return;
			
			SpawnPool spawnPool = poolManager["Resource"];
		    if(spawnPool == null)
		        return;
			
			spawnPool.Despawn(t, parent);
		}

		/// <summary>
		/// The delay in seconds goes to the spawn pool unchanged.
		/// </summary>
		public static void Despawn (Transform t, float seconds)
		{
		    if(t == null || !poolManager.ContainsKey("Resource"))
		        return;
			
			SpawnPool spawnPool = poolManager["Resource"];
		    if(spawnPool == null)
		        return;
			
			spawnPool.Despawn(t, seconds);
		}

		public static void Despawn (Transform t, float seconds, Transform parent)
		{
		    if(t == null || !poolManager.ContainsKey("Resource"))
		        return;
			
			SpawnPool spawnPool = poolManager["Resource"];
		    if(spawnPool == null)
		        return;
			
			spawnPool.Despawn(t, seconds, parent);
		}

		public static void DespawnAll()
		{
			// Returns every spawned instance of the resource pool at once; it does nothing if
			// there is no pool.
			if(!poolManager.ContainsKey("Resource"))
	             return;

	        SpawnPool spawnPool = poolManager["Resource"];
	        if(spawnPool == null)
	            return;
			
			spawnPool.DespawnAll();
		}
	}
}
