/*
 * Spawns and recycles copies of prefabs, keyed by prefab name. CreatePrefabPool registers a
 * PrefabPool under its prefab's name, points it back at this pool and preloads it. Spawn and
 * Despawn then route each call to that PrefabPool, and the timed Despawn overloads wait in a
 * coroutine first. Destroying the component clears every PrefabPool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The project's own pool (PoolManager creates it): one PrefabPool per prefab name; copies live
/// under group when reparent is set.
/// </summary>
public class SpawnPool : MonoBehaviour
{
    public string poolname;
    public Transform group;
    public bool reparent;

    Dictionary<string, PrefabPool> prefabpools = new Dictionary<string, PrefabPool>();

    public void Create(string poolname, bool reparent)
    {
        this.poolname = poolname;
        this.reparent = reparent;
        group = transform;
    }

    public bool ContainsKey(string prefabname)
    {
        return prefabpools.ContainsKey(prefabname);
    }

    public void CreatePrefabPool(PrefabPool prefabPool)
    {
        prefabPool.spawnpool = this;
        // Dictionary.Add throws if a pool with the same name is already registered, so each prefab
        // is registered once.
        prefabpools.Add(prefabPool.transform.name, prefabPool);
        prefabPool.Preload();
    }

    public Transform Spawn(string prefabname, Vector3 position, Quaternion rotation, Transform parent)
    {
        // An unregistered name throws KeyNotFoundException; a null parent leaves the copy where
        // its PrefabPool placed it.
        Transform t = prefabpools[prefabname].Spawn(position, rotation);
        if (parent != null)
            t.parent = parent;
        return t;
    }

    /// <summary>
    /// Only a copy this pool has out is despawned; anything else is left as it is.
    /// </summary>
    public void Despawn(Transform t)
    {
        foreach (PrefabPool prefabPool in prefabpools.Values)
        {
            if (prefabPool.Spawned.Contains(t))
            {
                prefabPool.Despawn(t, reparent);
                return;
            }
        }
    }

    public void Despawn(Transform t, Transform parent)
    {
        Despawn(t);
        // Reparenting comes after the despawn, so the given parent overrides whatever reparent
        // did.
        t.parent = parent;
    }

    public void Despawn(Transform t, float seconds)
    {
        // The wait runs as a coroutine on this component, so destroying it or deactivating its
        // GameObject first drops the pending despawn.
        StartCoroutine(DespawnLater(t, seconds, null));
    }

    public void Despawn(Transform t, float seconds, Transform parent)
    {
        StartCoroutine(DespawnLater(t, seconds, parent));
    }

    IEnumerator DespawnLater(Transform t, float seconds, Transform parent)
    {
        yield return new WaitForSeconds(seconds);
        if (parent == null)
            Despawn(t);
        else
            Despawn(t, parent);
    }

    public void DespawnAll()
    {
        foreach (PrefabPool prefabPool in prefabpools.Values)
        {
            // A snapshot is iterated, so Despawn may change Spawned without breaking the loop.
            foreach (Transform t in new List<Transform>(prefabPool.Spawned))
                prefabPool.Despawn(t, reparent);
        }
    }

    void OnDestroy()
    {
        foreach (PrefabPool prefabPool in prefabpools.Values)
            prefabPool.Clear();
        prefabpools.Clear();
    }
}
