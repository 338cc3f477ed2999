/*
 * Tracks the instances of one prefab transform in a spawned list and a despawned list, reusing the
 * oldest despawned instance before instantiating a new one. Despawn deactivates an instance and
 * may start a culling coroutine on the owning SpawnPool, which destroys despawned instances in
 * batches until the count drops to cullabove. Preload creates up to preloadamount instances at
 * once or across frames, then despawns them so they wait inactive. spawnpool must be assigned
 * before Spawn, Despawn or Preload, since they use its group, reparent flag and coroutine runner.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PrefabPool
{
    public Transform transform;
    internal GameObject gameobject;
    public bool reparent;
    public bool preload;
    public float preloaddelay;
    public int preloadamount;
    public bool preloadtime;
    public int preloadframes;
    public bool culldespawned;
    public int cullabove;
    public float culldelay;
    public int cullcountperpass;
    public SpawnPool spawnpool;

    /// <summary>
    /// Index 0 of despawned is the oldest entry, and both reuse and culling take from there.
    /// </summary>
    List<Transform> spawned = new List<Transform>();
    List<Transform> despawned = new List<Transform>();
    /// <summary>
    /// Rises when an instance is instantiated or added active, and falls only when culling destroys
    /// one; it drives the cull threshold and the name suffix.
    /// </summary>
    int totalcount;
    /// <summary>
    /// Prevents a second culling coroutine from starting while one is running.
    /// </summary>
    bool cullingactive;

    public PrefabPool(Transform transform)
    {

        this.transform = transform;
        gameobject = this.transform.gameObject;
        totalcount = 0;
    }

    public List<Transform> Spawned
    {
        get { return spawned; }
    }

    public List<Transform> Despawned
    {
        get { return despawned; }
    }

    /// <summary>
    /// Unity's overloaded equality makes destroyed objects compare equal to null, so
    /// already-destroyed instances are skipped.
    /// </summary>
    internal void Clear()
    {
        totalcount = 0;
        transform = null;
        gameobject = null;
        spawnpool = null;
        foreach (Transform child in despawned)
            if (child != null)
                GameObject.Destroy(child.gameObject);
        despawned.Clear();
        foreach (Transform child in spawned)
            if (child != null)
                GameObject.Destroy(child.gameObject);
        spawned.Clear();
    }

    internal bool Despawn(Transform transform, bool reparent)
    {
        spawned.Remove(transform);
        despawned.Add(transform);
        if (reparent)
            transform.parent = spawnpool.group;
        else
            transform.parent = null;

        transform.gameObject.SetActive(false);

        // With cullabove 5 and totalcount 8, culling starts on the first despawn that finds it
        // inactive.
        if (!cullingactive && culldespawned && totalcount > cullabove)
        {
            cullingactive = true;
            spawnpool.StartCoroutine(CullDespawned());
        }

        return true;
    }

    /// <summary>
    /// With culldelay 2, cullabove 5, cullcountperpass 2 and totalcount 8, it waits 2s, destroys
    /// two (6), waits, destroys one (5), waits once more, then clears cullingactive.
    /// </summary>
    internal IEnumerator CullDespawned()
    {
        yield return new WaitForSeconds(culldelay);
        while (totalcount > cullabove)
        {
            for (int i = 0; i < cullcountperpass; i++)
            {
                if (totalcount <= cullabove)
                    break;

                if (despawned.Count > 0)
                {
                    Transform t = despawned[0];
                    despawned.RemoveAt(0);
                    GameObject.Destroy(t.gameObject);
                    totalcount--;
                }
                else
                {
                    // With nothing despawned the pass ends early, and the outer loop keeps waiting
                    // while the count stays above cullabove.
                    break;
                }
            }
            yield return new WaitForSeconds(culldelay);
        }
        cullingactive = false;
    }
    internal Transform Spawn(Vector3 position, Quaternion rotation)
    {
        Transform t;
        if (despawned.Count == 0)
        {
            if (position == Vector3.zero)
                position = spawnpool.group.position;

            if (rotation == Quaternion.identity)
                rotation = spawnpool.group.rotation;

            t = (Transform)GameObject.Instantiate(transform, position, rotation);
            // Named before the increment, so the first instance gets the suffix "001".
            Rename(t);

            if (spawnpool.reparent)
                t.parent = spawnpool.group;
            else
                t.parent = null;
            
            spawned.Add(t);
            totalcount++;
        }
        else
        {
            t = despawned[0];
            despawned.RemoveAt(0);
            spawned.Add(t);
            t.position = position;
            t.rotation = rotation;
            t.gameObject.SetActive(true);
        }

        return t;
    }

    public Transform Spawn()
    {
        return Spawn(Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Adopts an existing instance; only the active branch raises totalcount.
    /// </summary>
    internal void AddUnpooled(Transform t, bool despawn)
    {
        Rename(t);

        if (despawn)
        {
            t.gameObject.SetActive(false);
            despawned.Add(t);
        }
        else
        {
            spawned.Add(t);
            totalcount++;
        }
    }

    internal void Preload()
    {

        if (!preload || transform == null)
            return;
 

        if (preloadtime)
        {
            // Caps the frame count so there are no more frames than instances to preload.
            if (preloadframes > preloadamount)
                preloadframes = preloadamount;
            spawnpool.StartCoroutine(PreloadOverTime());
        }
        else
        {
            // Instances stay spawned until the loop ends, so once the despawned list is empty each
            // Spawn creates a new one and raises totalcount toward preloadamount.
            List<Transform> preloaded = new List<Transform>();
            while (totalcount < preloadamount)
            {
                Transform t = Spawn();
                if (t == null)
                    break;
                preloaded.Add(t);
            }
            foreach (Transform t in preloaded)
                Despawn(t, spawnpool.reparent);
        }
    }

    IEnumerator PreloadOverTime()
    {
        yield return new WaitForSeconds(preloaddelay);
        // With preloadamount 10 and totalcount 0 over 3 frames, perframe is 3 and remainder 1,
        // giving 3, 3 and 4; the yield after each Spawn waits one frame, so 10 instances take 10
        // frames.
        int amount = preloadamount - totalcount;

        if (amount <= 0)
            yield break;

        int remainder = amount % preloadframes;
        int perframe = amount / preloadframes;
        List<Transform> preloaded = new List<Transform>();
        for (int i = 0; i < preloadframes; i++)
        {
            int thisframe = perframe;
            if (i == preloadframes - 1)
                thisframe += remainder;
            for (int n = 0; n < thisframe; n++)
            {
                Transform t = Spawn();
                if (t != null)
                    preloaded.Add(t);
                yield return null;
            }
            // Stops early if the count passes the target, such as when other spawns happened
            // during the waits.
            if (totalcount > preloadamount)
                break;
        }
        foreach (Transform p in preloaded)
            Despawn(p, spawnpool.reparent);
    }

    public bool Contains(Transform transform)
    {
        return (spawned.Contains(transform) || despawned.Contains(transform));
    }

    private void Rename(Transform transform)
    {
        // The "#000" format pads to three digits: totalcount 41 appends "042".
        transform.name += (totalcount+1).ToString("#000");
    }
}
