using UnityEngine;
using System.Collections;

namespace mud.utility
{
	/// <summary>
	/// The front every spawn goes through. Preload pools a prefab once under its name (built in,
	/// else the main asset of its asset bundle); Spawn of a name never preloaded gives null.
	/// </summary>
	public static class ResourceUtility
	{
		public static SpawnPool CreateResourcePool(bool reparent)
		{
			return ResourceCache.CreateResourcePool(reparent);
		}

		public static bool DestoryResourcePool()
		{
			return ResourceCache.DestoryResourcePool();
		}

		public static IEnumerator Preload(string name)
		{
			if(string.IsNullOrEmpty(name) || ResourceCache.ContainsPrefabPool(name))
				yield break;

			Transform transform = BuiltinResourceManager.GetTransform(name);
			if(transform == null)
			{
				yield return CoroutineUtility.Instance.StartCoroutine(ResourceLoader.Load(name));

				WWW www = ResourceLoader.GetWWW(name);
				if(www == null || !string.IsNullOrEmpty(www.error) || www.assetBundle == null)
					yield break;

				GameObject go = www.assetBundle.mainAsset as GameObject;
				if(go == null)
					yield break;
				transform = go.transform;
			}

			ResourceCache.CreatePrefabPool(transform);
		}

		public static bool ContainsKey(string name)
		{
			return ResourceCache.ContainsPrefabPool(name);
		}

		public static Transform Spawn(string name)
		{
			return ResourceCache.Spawn(name);
		}

		public static Transform Spawn(string name, Vector3 position, Quaternion rotation)
		{
			return ResourceCache.Spawn(name, position, rotation);
		}

		public static Transform Spawn(string name, Transform parent)
		{
			return ResourceCache.Spawn(name, parent);
		}

		public static void Despawn(Transform t)
		{
			ResourceCache.Despawn(t);
		}

		public static void Despawn(Transform t, float seconds)
		{
			ResourceCache.Despawn(t, seconds);
		}
	}
}
