using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Batches the objects of a loaded scene that carry the given tag.
/// </summary>
public class OptimizationUtility
{
    public static void OptimizationScene(GameObject root, string tag)
    {
        if (root == null)
            return;
        List<GameObject> statics = new List<GameObject>();
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            if (t.gameObject.tag == tag)
                statics.Add(t.gameObject);
        }
        StaticBatchingUtility.Combine(statics.ToArray(), root);
    }
}
