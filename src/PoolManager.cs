/*
 * Keeps a registry of SpawnPool components keyed by pool name. Create either builds a new root
 * GameObject or takes a caller's object, adds a SpawnPool to it, calls the pool's own Create and
 * registers it. Destroy and DestroyAll remove both the GameObject and the registry entry, and the
 * indexer and ContainsKey give lookups by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager
{
    Dictionary<string, SpawnPool> spawnpools = new Dictionary<string, SpawnPool>();

    public PoolManager() {}

    public SpawnPool Create(string poolname, bool reparent)
    {
        // An empty name or one already registered yields null, so each name maps to at most one
        // pool.
        if (string.IsNullOrEmpty(poolname) || spawnpools.ContainsKey(poolname))
            return null;

        GameObject go = new GameObject(poolname + "Pool");
        go.transform.parent = null;
        SpawnPool pool = go.AddComponent<SpawnPool>();
        if (pool != null)
        {
            pool.Create(poolname, reparent);
            // Registered under the name the pool holds after its own Create, not necessarily the
            // argument.
            spawnpools.Add(pool.poolname, pool);
        }

        return pool;
    }

    public SpawnPool Create(string poolname, GameObject go, bool reparent)
    {
        if (string.IsNullOrEmpty(poolname) || go == null || spawnpools.ContainsKey(poolname))
            return null;

        // Renames the caller's object, e.g. "Enemies" becomes "EnemiesPool".
        go.name = poolname + "Pool";
        SpawnPool pool = go.AddComponent<SpawnPool>();
        if (pool != null)
        {
            pool.Create(poolname, reparent);
            spawnpools.Add(pool.poolname, pool);
        }
 
        return pool;
    }

    public bool Destroy(string poolname)
    {
        if (!spawnpools.ContainsKey(poolname))
            return false;

        // Unity defers GameObject destruction to the end of the frame, but the entry is removed
        // immediately.
        GameObject.Destroy(spawnpools[poolname].gameObject);
        spawnpools.Remove(poolname);
        return true;
    }

    public void DestroyAll()
    {
        foreach (KeyValuePair<string, SpawnPool> k in spawnpools)
        {
            GameObject.Destroy(k.Value.gameObject);
        }

        // Cleared after the loop, since removing entries inside the foreach would invalidate the
        // enumerator.
        spawnpools.Clear();
    }

    public int Count { get { return spawnpools.Count; } }
    public bool ContainsKey(string poolname) { return spawnpools.ContainsKey(poolname); }
    /// <summary>
    /// Unknown keys return null instead of throwing KeyNotFoundException.
    /// </summary>
    public SpawnPool this[string key] { get { return (spawnpools.ContainsKey(key)) ? spawnpools[key] : null; } }
}
