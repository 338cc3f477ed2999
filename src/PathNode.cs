/*
 * Scene component holding a node's links to other path nodes and drawing them as green editor
 * lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathNode : MonoBehaviour
{
    public List<GameObject> nodeList = new List<GameObject>();
    /// <summary>
    /// Overwritten by PathData.loadPath with a sequential index.
    /// </summary>
    public int id;
    public bool isBossColTag;
    public int sID;
    void Start()
    {

    }

    void OnDrawGizmos()
    {
        foreach (GameObject obj in nodeList)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(this.transform.position, obj.transform.position);
        }
    }

    void Update()
    {

    }
}
