/*
 * Plain data holders for the path graph: loadPath fills BallNode corners and TriangleNode shared
 * edges into each Triangle_P.
 */
using System.Collections.Generic;
using UnityEngine;

public class CornorNode
{
  public Vector2 Pos;
  public int Pid;
  public CornorNode(Vector2 pos, int pid)
  {
    Pos = pos;
    Pid = pid;
  }
}
public class TriangleNode
{
  public Vector2 p1;
  public Vector2 p2;

  public int tid;
}
public class TriangleBorderNode
{
  public TriangleNode Trianglenode;
  public bool Isborder;
  public Vector2 Pos;
  public float Distance;
  public TriangleBorderNode(TriangleNode node, bool isborder, Vector2 pos)
  {
    Trianglenode = node;
    Isborder = isborder;
    Pos = pos;
    Distance = 0;
  }
}

public class BallNode
{
  /// <summary>
  /// Planar position built from world x and z; _y keeps the height.
  /// </summary>
  public Vector2 pos;
  public int id;

  public float _y;
  public BallNode(Vector2 p, int i, float y)
  {
    pos = p;
    id = i;
    _y = y;
  }
}


public class Triangle_P
{
  public int id;
  public int sID;

  public List<BallNode> threePos = new List<BallNode>();

  /// <summary>
  /// One entry per neighbouring triangle sharing an edge, with tid naming that neighbour.
  /// </summary>
  public List<TriangleNode> crossList = new List<TriangleNode>();
}

public class TrianglePathNode
{
  public Vector2 pos;
  public int id;
  public TrianglePathNode(Vector2 p, int i)
  {
    pos = p;
    id = i;
  }
}
