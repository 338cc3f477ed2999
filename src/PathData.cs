/*
 * Builds a triangle navigation graph from scene objects tagged PathNode. Their neighbour links
 * become a two-way graph, every three mutually linked nodes form a triangle, and triangles sharing
 * two corners are linked through that edge. Each loadPath call rebuilds the shared instance's list
 * and dictionary.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PathData
{
    public static PathData instance=new PathData();

    /// <summary>
    /// Triangles in discovery order; each triangle's id equals its index here.
    /// </summary>
    public List<Triangle_P> _triangleList = new List<Triangle_P>();
    public List<Triangle_P> triangleList
    {
        get
        {
            return _triangleList;
        }
    }

    /// <summary>
    /// Same triangles keyed by id, filled last in loadPath, so keys run from 0 to Count-1.
    /// </summary>
    public Dictionary<int, Triangle_P> _triangleDict = new Dictionary<int, Triangle_P>();
    public Dictionary<int, Triangle_P> triangleDict
    {
        get
        {
            return _triangleDict;
        }
    }

    /// <summary>
    /// Every tagged object and every object in a nodeList must carry a PathNode, or GetComponent
    /// returns null and a loop throws. Node ids are reassigned from 0 in the order the tag search
    /// returns objects.
    /// </summary>
    public void loadPath()
    {
        _triangleList.Clear();
        _triangleDict.Clear();

        GameObject[] allNode = GameObject.FindGameObjectsWithTag("PathNode");

        Dictionary<GameObject, List<GameObject>> dic = new Dictionary<GameObject, List<GameObject>>();
        int nodeid=0;
        foreach (GameObject go in allNode)
        {
            if (Debug.isDebugBuild)
                Debug.Log("go " + go.name);
            dic.Add(go, new List<GameObject>());
            PathNode pn = go.GetComponent<PathNode>();
            pn.id = nodeid++;
            List<GameObject> removeList = new List<GameObject>();
            foreach (GameObject nd in pn.nodeList)
            {
                // When nd was handled earlier and already lists go, go drops nd; e.g. if A and B
                // list each other, B loses A here.
                if (dic.ContainsKey(nd) && dic[nd].Contains(go))
                {
                    removeList.Add(nd);
                }
                else
                {
                    dic[go].Add(nd);
                }
            }

            // Removal waits until after the loop because changing nodeList while enumerating it
            // throws.
            foreach (GameObject nd in removeList)
            {
                pn.nodeList.Remove(nd);

            }
        }

        foreach (GameObject go in allNode)
        {
            PathNode pn = go.GetComponent<PathNode>();
            foreach(GameObject nd in pn.nodeList)
            {
                if (pn.nodeList.Contains(nd))
                    continue;
                pn.nodeList.Add(nd);
            }
        }

        // Removes self-links (ids are unique, so equal ids mean the same node) and adds the
        // reverse of every other link. Afterwards each edge appears in both nodes' lists, so B
        // gets A back.
        foreach (GameObject go in allNode)
        {
            List<GameObject> itemList = new List<GameObject>();
            PathNode pn = go.GetComponent<PathNode>();
            foreach (GameObject nd in pn.nodeList)
            {
                PathNode pn2 = nd.GetComponent<PathNode>();
                if (pn2.id == pn.id)
                {
                    itemList.Add(nd);
                }
                else
                {
                    if (!pn2.nodeList.Contains(go))
                    {
                        pn2.nodeList.Add(go);
                    }
                }
            }

            foreach (GameObject nd in itemList)
            {
                pn.nodeList.Remove(nd);
            }
        }



        // Walks go to nd to nd2 and closes a triangle when nd2 links back to go. nd2 can be go
        // itself, but that fails the check because self-links are gone.
        foreach (GameObject go in allNode)
        {
            PathNode pn = go.GetComponent<PathNode>();
            foreach (GameObject nd in pn.nodeList)
            {
                PathNode pn2 = nd.GetComponent<PathNode>();
                foreach (GameObject nd2 in pn2.nodeList)
                {
                    PathNode pn3 = nd2.GetComponent<PathNode>();
                    if (pn3.nodeList.Contains(go))
                    {
                        Triangle_P cp = new Triangle_P();
                        
                        cp.threePos.Add(new BallNode(new Vector2(go.transform.position.x, go.transform.position.z), pn.id,go.transform.position.y));
                        cp.threePos.Add(new BallNode(new Vector2(nd.transform.position.x, nd.transform.position.z), pn2.id, nd.transform.position.y));
                        cp.threePos.Add(new BallNode(new Vector2(nd2.transform.position.x, nd2.transform.position.z), pn3.id, nd2.transform.position.y));

                        cp.id = _triangleList.Count;

                        // Each triangle is reached six times, once per start node and direction;
                        // isNew keeps the first.
                        if (isNew(cp))
                        {
                            cp.id = _triangleList.Count;
                            _triangleList.Add(cp);
                        }
                    }
                }
            }
        }

        // Also pairs each triangle with itself, which shares three corners and fails the ci == 2
        // test.
        for (int i = 0; i < _triangleList.Count; i++)
        {
            for (int j = 0; j < _triangleList.Count; j++)
            {
                int ci = 0;
                List<Vector2> cpioslist = new List<Vector2>();
                foreach (BallNode node in _triangleList[i].threePos)
                {
                    bool ishavepos = false;
                    foreach (BallNode node2 in _triangleList[j].threePos)
                    {
                        if (node.id == node2.id)
                        {
                            ishavepos = true;
                            break;
                        }
                    }

                    if (ishavepos)
                    {
                        ci++;
                        cpioslist.Add(node.pos);
                    }
                        
                }

                // Two shared ids mean a common edge; e.g. {0,1,2} and {1,2,3} share 1 and 2, so
                // each records that edge pointing at the other.
                if (ci == 2)
                {
                    TriangleNode pn = new TriangleNode();
                    pn.p1 = cpioslist[0];
                    pn.p2 = cpioslist[1];
                    pn.tid = _triangleList[j].id;

                    _triangleList[i].crossList.Add(pn);
                }
            }
        }

        foreach (Triangle_P cp in _triangleList)
        {
            _triangleDict.Add(cp.id, cp);
        }
    }

    /// <summary>
    /// Returns false when a stored triangle already holds all three node ids of t, in any order.
    /// </summary>
    private bool isNew(Triangle_P t)
    {
        foreach (Triangle_P cp in _triangleList)
        {
            // hp counts vertices of t not found in cp; t {2,0,1} against cp {0,1,2} reaches 0.
            int hp = 3;
            for (int i = 0; i < 3; i++)
            {
                int nid = t.threePos[i].id;
                for (int j = 0; j < 3; j++)
                {
                    if (nid == cp.threePos[j].id)
                    {
                        hp--;
                        break;
                    }
                }
            }
            if (hp == 0)
                return false;
        }
        return true;
    }
}
