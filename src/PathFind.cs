/*
 * Finds routes and casts straight-line moves over a triangulated navigation mesh held in
 * PathData.instance, working on the XZ plane of Unity's world. A route request first locates the
 * start and end triangles with an area test. If one endpoint is off the mesh, a straight-line cast
 * pulls it back onto the mesh. A breadth-first search over triangle adjacency then records each
 * triangle's parent, and the parent chain is turned into a list of shared edges (portals). A
 * recursive funnel pulls a taut line through those portals and emits corner points. The
 * straight-line cast walks from triangle to triangle across the edges the segment crosses and
 * reports where it leaves the mesh. All search state lives in instance lists that clear() resets;
 * the Vector3 find calls clear() itself, but the Vector2 overload expects it to have been called
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathFind
{
    /// <summary>
    /// Result of direction(): the sign of the xmult cross product, with values inside ±eps reported
    /// as InLine; Left is the negative side and Right the positive one.
    /// </summary>
    public enum Direction
    {
        Left = -1,
        InLine,
        Right
    }
    /// <summary>
    /// Set by tryToFindPath once the target triangle enters the open list; find reads it to decide
    /// whether to build the corner path.
    /// </summary>
    private bool isFind = false;
    /// <summary>
    /// Child-to-parent triangle ids written during the breadth-first search; getBestPath3 follows
    /// it from the target until it reaches an id with no entry, which is the start triangle.
    /// </summary>
    public Dictionary<int, int> triangleDict = new Dictionary<int, int>();
    /// <summary>
    /// Output of the last search, read through getPath; it holds the funnel corners and never the
    /// start point.
    /// </summary>
    private List<TrianglePathNode> path = new List<TrianglePathNode>();
    /// <summary>
    /// Triangles already expanded by the breadth-first search.
    /// </summary>
    private List<Triangle_P> closeList = new List<Triangle_P>();
    /// <summary>
    /// FIFO queue of the breadth-first search: the head is expanded and removed, and new neighbours
    /// go to the end.
    /// </summary>
    private List<Triangle_P> openList = new List<Triangle_P>();
    /// <summary>
    /// Triangles of the route from the target back to the start, in that order.
    /// </summary>
    private List<Triangle_P> bestList = new List<Triangle_P>();
    /// <summary>
    /// Shared edges crossed along the route, ordered from the start triangle toward the target; the
    /// funnel code swaps their endpoints in place so that p1 and p2 follow one side convention.
    /// </summary>
    private List<TriangleBorderNode> bordernodelist = new List<TriangleBorderNode>();
    /// <summary>
    /// Corner points produced by the funnel, each paired with a triangle id; PushPath copies them
    /// into path.
    /// </summary>
    public List<CornorNode> cornorlist = new List<CornorNode>();
    /// <summary>
    /// Absolute tolerance used by every near-zero and in-triangle test, so it does not scale with
    /// mesh size.
    /// </summary>
    float eps = (float)0.001;
    /// <summary>
    /// Triangle ids, -1 included, already entered by the straight-line cast, so its branching
    /// recursion cannot bounce between neighbours forever.
    /// </summary>
    List<int> DotOpenList = new List<int>();
    public PathFind()
    {

    }
    /// <summary>
    /// read nav mesh
    /// </summary>
    public void loadPath()
    {

    }
    /// <summary>
    /// add triangle and its parent
    /// </summary>
    /// <param name="id"></param>
    /// <param name="parentID"></param>
    private void pushTriangleParent(int id, int parentID)
    {
        // Overwrites an existing entry; the search only calls this for triangles that are in
        // neither list, so each triangle gets one parent per search.
        if (triangleDict.ContainsKey(id))
        {
            triangleDict[id] = parentID;
        }
        else
        {
            triangleDict.Add(id, parentID);
        }
    }
    /// <summary>
    /// get parent of triangle
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private int getTriangleparent(int id)
    {
        // -1 means no parent was recorded, which is how getBestPath3 recognises the start triangle
        // and stops.
        if (triangleDict.ContainsKey(id))
        {
            return triangleDict[id];
        }
        return -1;
    }
    /// <summary>
    /// if close to zero :true
    /// otherwise false
    /// </summary>
    /// <returns></returns>
    public bool zero(float x)
    {
        // Strict comparison of the absolute value with eps: zero(0.0009) is true, zero(0.001) is
        // false.
        return (x > 0 ? x : -x) < eps;
    }
    /// <summary>
    /// // 向量的叉乘 叉乘的结果
	// p0p1 X p0p2	大于0，p0在v0v1右侧
	// 等于0，共线
	// 小于0，p0在v0v1左侧
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p0"></param>
    /// <returns></returns>
    public float xmult(Vector2 p1, Vector2 p2, Vector2 p0)
    {
        // 2D cross product (p1-p0)x(p2-p0). Example: p0=(0,0), p1=(1,0), p2=(0,1) gives 1*1-0*0 =
        // 1, which is positive.
        return (p1.x - p0.x) * (p2.y - p0.y) - (p2.x - p0.x) * (p1.y - p0.y);
    }
    /// <summary>
    /// True when p is collinear with l1-l2 and lies between them: on each axis the product of the
    /// differences to the two endpoints is non-positive (within eps) only when p sits between them,
    /// and endpoints count as on the segment.
    /// </summary>
    public bool dot_online_in(Vector2 p, Vector2 l1, Vector2 l2)
    {
        return zero(xmult(p, l1, l2)) && (l1.x - p.x) * (l2.x - p.x) < eps && (l1.y - p.y) * (l2.y - p.y) < eps;
    }
    /// <summary>
    /// //判断两点是否在直线同侧。
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="l1"></param>
    /// <param name="l2"></param>
    /// <returns></returns>
    public bool same_side(Vector2 p1, Vector2 p2, Vector2 l1, Vector2 l2)
    {
        // Both cross products must share a sign and their product must exceed eps, so a point on
        // the line, or very near it, counts as not on the same side.
        return xmult(l1, p1, l2) * xmult(l1, p2, l2) > eps;
    }
    /// <summary>
    /// Tests whether the direction vectors u1-u2 and v1-v2 have a near-zero cross product.
    /// </summary>
    public bool parallel(Vector2 u1, Vector2 u2, Vector2 v1, Vector2 v2)
    {
        return zero((u1.x - u2.x) * (v1.y - v2.y) - (v1.x - v2.x) * (u1.y - u2.y));
    }
    /// <summary>
    /// the difference of direction betwwen pend and pinflexion right pos ,left neg ,inline 0
    /// </summary>
    /// <param name="pend"></param>
    /// <param name="pinflexion"></param>
    /// <param name="pstart"></param>
    /// <returns></returns>
    public Direction direction(Vector2 pend, Vector2 pinflexion, Vector2 pstart)
    {
        // Computes (pend-pstart)x(pinflexion-pstart); the funnel calls pass the apex, or a
        // reference vertex, as pinflexion and a portal end as pend.
        float temp = xmult(pend, pinflexion, pstart);
        if (temp > eps)
        {
            return Direction.Right;
        }
        else if (temp < -eps)
        {
            return Direction.Left;
        }
        else
        {
            return Direction.InLine;
        }
    }
    /// <summary>
    /// 三点是否在一条直线上
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <returns></returns>
    private bool dots_inline(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // The tolerance applies to the raw cross product, which grows with the lengths of the
        // vectors, so long edges need a smaller angle to count as collinear.
        return zero(xmult(p1, p2, p3));
    }
    /// <summary>
    /// 两线段相交判断。
    /// </summary>
    /// <param name="u1"></param>
    /// <param name="u2"></param>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <returns></returns>
    private bool intersect_in(Vector2 u1, Vector2 u2, Vector2 v1, Vector2 v2)
    {
        // Not all four points collinear: the segments meet when neither has both endpoints
        // strictly on one side of the other's line, and touching at an endpoint counts as meeting.
        if (!dots_inline(u1, u2, v1) || !dots_inline(u1, u2, v2))
        {
            return !same_side(u1, u2, v1, v2) && !same_side(v1, v2, u1, u2);
        }
        // All four collinear: the segments meet only if some endpoint of one lies within the
        // other.
        return dot_online_in(u1, v1, v2) || dot_online_in(u2, v1, v2) || dot_online_in(v1, u1, u2) || dot_online_in(v2, u1, u2);
    }
    /// <summary>
    /// 线段相交求交点
    /// </summary>
    /// <param name="u1"></param>
    /// <param name="u2"></param>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <returns></returns>
    private Vector2 intersection(Vector2 u1, Vector2 u2, Vector2 v1, Vector2 v2)
    {
        Vector2 ret = u1;
        // Parameter t along u1->u2 where the two infinite lines cross. Example: u1=(0,0),
        // u2=(2,2), v1=(0,2), v2=(2,0) gives -4/-8 = 0.5, so the result is (1,1). Parallel lines
        // make the divisor zero, which yields an infinite or NaN point.
        float t = ((u1.x - v1.x) * (v1.y - v2.y) - (u1.y - v1.y) * (v1.x - v2.x)) / ((u1.x - u2.x) * (v1.y - v2.y) - (u1.y - u2.y) * (v1.x - v2.x));
        ret.x += (u2.x - u1.x) * t;
        ret.y += (u2.y - u1.y) * t;
        return ret;
    }

    /// <summary>
    /// 向量面积
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <returns></returns>
    public float triangleArea(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // Shoelace formula halved and made absolute, so vertex order does not matter. Example:
        // (0,0),(1,0),(0,1) gives 0.5.
        float s = Mathf.Abs((p1.x * p2.y + p2.x * p3.y + p3.x * p1.y - p2.x * p1.y - p3.x * p2.y - p1.x * p3.y) / 2f);
        return s;
    }
    /// <summary>
    /// 点是否在三角形内
    /// </summary>
    /// <param name="p"></param>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <returns></returns>
    public bool inTriangle(Vector2 p, Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // p is inside, edges included, when the three sub-triangles it forms add up to the whole
        // area within eps. Example: triangle (0,0),(1,0),(0,1) and p=(0.25,0.25) give
        // 0.125+0.125+0.25 = 0.5, equal to the total; a point outside makes the sum larger.
        float sABC = triangleArea(p1, p2, p3);
        float sPAB = triangleArea(p, p1, p2);
        sPAB += triangleArea(p, p1, p3);
        sPAB += triangleArea(p, p2, p3);
        if (Mathf.Abs(sABC - sPAB) < eps)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获取路点s
    /// </summary>
    /// <returns></returns>
    public List<TrianglePathNode> getPath()
    {
        // Returns the list field itself, so the next clear() empties what the caller holds.
        return path;
    }
    /// <summary>
    /// 得到triangle序号id 返回-1则寻路失败
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int getTriangleNum(Vector2 pos)
    {
        // Linear scan in which the first triangle in list order that contains pos wins, so a point
        // on a shared edge or vertex goes to whichever neighbour is listed first; -1 means pos
        // lies on no triangle.
        int tid = -1;
        foreach (Triangle_P t in PathData.instance.triangleList)
        {
            if (inTriangle(pos, t.threePos[0].pos, t.threePos[1].pos, t.threePos[2].pos))
            {
                tid = t.id;
                break;
            }
        }

        return tid;
    }
    /// <summary>
    /// clear all lists
    /// </summary>
    public void clear()
    {
        // Must run before each search, because the queue, the parent map, the portals and the
        // corners are all appended to and are assumed to start empty.
        triangleDict.Clear();
        path.Clear();
        closeList.Clear();
        openList.Clear();
        bestList.Clear();
        cornorlist.Clear();
        bordernodelist.Clear();
        DotOpenList.Clear();
    }
    /// <summary>
    /// find path and push into list
    /// </summary>
    public void find(Vector2 fpos, int fnum, Vector2 tpos, int tnum)
    {
        // An id of -1 means that point is off the mesh; nothing is added to path.
        if (fnum == -1)
        {
            return;
        }
        if (tnum == -1)
        {
            return;
        }
        //								     trick ^(*_*)^ 
        if (fnum == tnum)
        {
            // Start and end share one triangle, so the straight line stays inside it and the
            // target alone is the path.
            path.Add(new TrianglePathNode(tpos, tnum));
            return;
        }
        // Seeds the queue with the start triangle; tryToFindPath expands whatever is at the head,
        // so the lists must already be empty.
        Triangle_P tpfocus = PathData.instance.triangleDict[fnum];
        openList.Add(tpfocus);
        isFind = false;
        tryToFindPath(tpfocus, PathData.instance.triangleDict[tnum]);
        if (isFind == true)
        {
            // The route is rebuilt backwards from the target triangle through triangleDict.
            getBestPath3(PathData.instance.triangleDict[tnum], fpos, tpos, tnum);
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("failed");
        }
    }
    /// <summary>
    /// 递归，直到找到目标三角形
    /// </summary>
    private void tryToFindPath(Triangle_P t, Triangle_P ft)
    {
        // Breadth-first step: the head of openList (t, when the lists were cleared first) moves to
        // closeList, and its unvisited neighbours are queued with t recorded as their parent. The
        // search stops as soon as the target is queued, so the route has the fewest triangles, not
        // the shortest length. Each step recurses once, so recursion depth grows with the number
        // of triangles expanded. An empty queue leaves isFind false.
        if (openList.Count > 0)
        {
            closeList.Add(openList[0]);
            openList.RemoveAt(0);
            foreach (TriangleNode tn in t.crossList)
            {
                if (openList.Contains(PathData.instance.triangleDict[tn.tid]))
                {
                    //已经探索了一个三角形可能缺少另一个面相邻
                    //的三角形，比如图3中，我们得到ABC的相邻三角形
                    //BEC后，发现BEC存在相邻的面ECD，D是已探索的三
                    //角形，那么我们知道ECD就不用再探索了，因为在
                    //BEC之前和之后已经探索过了。
                    //一个三角形最有两个相邻的面已经探索过了 如图3
                    //中的三角形BEC和FCA，
                    continue;
                }
                if (closeList.Contains(PathData.instance.triangleDict[tn.tid]))
                {
                    continue;
                }
                pushTriangleParent(tn.tid, t.id);
                openList.Add(PathData.instance.triangleDict[tn.tid]);
            }
            // The target is closed as soon as it is queued, without being expanded.
            if (openList.Contains(ft))
            {
                closeList.Add(ft);
                isFind = true;
                return;
            }
            else if (openList.Count > 0)
            {
                tryToFindPath(openList[0], ft);
            }
        }
    }
    /// <summary>
    /// 得到最佳路线使用bestList vs
    /// </summary>
    /// <param name="focus"></param>
    /// <param name="fpos"></param>
    /// <param name="tpos"></param>
    private void getBestPath3(Triangle_P focus, Vector2 fpos, Vector2 tpos, int tnum)
    {
        bordernodelist.Clear();
        // Walks parents from the target; the start triangle has no parent entry, so the walk ends
        // there and bestList is ordered target first.
        bestList.Add(focus);
        int nextid = getTriangleparent(focus.id);//通过triangledict获得上个三角形的id
        while (nextid != -1)
        {
            bestList.Add(PathData.instance.triangleDict[nextid]);
            focus = PathData.instance.triangleDict[nextid];
            nextid = getTriangleparent(focus.id);
        }
        // Runs from the start end (last index) toward the target and adds the edge shared by each
        // consecutive pair, so bordernodelist runs from start to target. Example: bestList [T, B,
        // S] yields the S->B portal, then the B->T portal.
        for (int i = bestList.Count - 1; i > 0; i--)
        {
            Triangle_P temp1, temp2;
            temp1 = bestList[i];
            temp2 = bestList[i - 1];
            foreach (TriangleNode tn in temp1.crossList)
            {
                if (PathData.instance.triangleDict[tn.tid] == temp2)
                {
                    bordernodelist.Add(new TriangleBorderNode(tn, false, tn.p1));
                }
            }
        }
        // The funnel begins with the real start point as apex at portal 0; the start point itself
        // is never added as a corner.
        PushConor(fpos, tpos, tnum, 0);
        PushPath();
    }
    /// <summary>
    /// 获取后面一个不是直线边的边
    /// </summary>
    /// <param name="fpos"></param>
    /// <param name="start"></param>
    /// <returns></returns>
    private int GetNextNotOnLine(Vector2 fpos, int start)
    {
        // Returns the first index from start whose portal line does not pass through fpos, or
        // Count if there is none. After the apex moves onto a portal endpoint, that portal is
        // collinear with the apex and is skipped here.
        if (start == bordernodelist.Count)
        {
            return start;
        }
        int index = start;
        Vector2 p1 = bordernodelist[index].Trianglenode.p1;
        Vector2 p2 = bordernodelist[index].Trianglenode.p2;
        if (dot_online(fpos, p1, p2))
        {
            return GetNextNotOnLine(fpos, start + 1);
        }
        return index;

    }
    /// <summary>
    /// Starts a funnel from apex fpos at portal start. It skips portals collinear with the apex,
    /// orders the first remaining portal's ends, and hands the funnel to CheckBoth. CheckBoth
    /// pushes corners and calls back here from the portal where the apex moved.
    /// </summary>
    private void PushConor(Vector2 fpos, Vector2 tpos, int tnum, int start)
    {
        // Unity's == on Vector2 tolerates tiny differences; an apex that has reached the target
        // ends the funnel.
        if (fpos == tpos)
        {
            return;
        }
        int count = bordernodelist.Count;
        // No portals remain from start, so nothing more is pushed.
        if (start == count)
        {
            return;
        }

        int leftindex = start + 1;
        int rightindex = start + 1;

        int nextnotinline = GetNextNotOnLine(fpos, start);
        // Every remaining portal passes through the apex. The apex is snapped to the nearer end of
        // the last portal and pushed with that portal's neighbour id, then the target is pushed
        // with tnum.
        if (nextnotinline == count)
        {
            fpos = GetNear(fpos, bordernodelist[nextnotinline - 1].Trianglenode.p1, bordernodelist[nextnotinline - 1].Trianglenode.p2);
            PushCornor(fpos, bordernodelist[nextnotinline - 1].Trianglenode.tid);
            PushCornor(tpos, tnum);
            return;
        }
        Vector2 posleft = bordernodelist[nextnotinline].Trianglenode.p1;
        Vector2 posright = bordernodelist[nextnotinline].Trianglenode.p2;

        // Orders both the funnel sides and the stored portal ends with the same rule, so later
        // steps read p1 as the left side.
        ExchangeLeftAndRightIfNotMatching(fpos, ref posleft, ref posright);
        ExchangeLeftAndRightIfNotMatching(fpos, ref bordernodelist[nextnotinline].Trianglenode.p1, ref bordernodelist[nextnotinline].Trianglenode.p2);
        // Both sides currently come from this portal; CheckBoth moves each index to the portal
        // where it narrows that side.
        leftindex = nextnotinline;
        rightindex = nextnotinline;
        CheckBoth(ref fpos, ref posleft, ref posright, tpos, tnum, (nextnotinline + 1), ref leftindex, ref rightindex);
    }
    /// <summary>
    /// Copies each corner, with its triangle id, into path in the order found.
    /// </summary>
    private void PushPath()
    {
        for (int i = 0; i < cornorlist.Count; i++)
        {
            path.Add(new TrianglePathNode(cornorlist[i].Pos, cornorlist[i].Pid));
        }
    }
    /// <summary>
    /// Picks the end closer to fpos; on a tie it returns pos2.
    /// </summary>
    private Vector2 GetNear(Vector2 fpos, Vector2 pos1, Vector2 pos2)
    {
        if (Vector2.Distance(fpos, pos1) < Vector2.Distance(fpos, pos2))
        {
            return pos1;
        }
        else
        {
            return pos2;
        }
    }
    /// <summary>
    /// //判断点是否在直线上。
    /// </summary>
    /// <param name="p"></param>
    /// <param name="l1"></param>
    /// <param name="l2"></param>
    /// <returns></returns>
    public bool dot_online(Vector2 p, Vector2 l1, Vector2 l2)
    {
        // Collinearity with the infinite line through l1 and l2, not the segment, so IsOnBorder
        // and GetNextNum match any point lying along that line.
        return zero(xmult(p, l1, l2));
    }
    /// <summary>
    /// True when both p1 and p2 lie on the line through l1 and l2 within eps.
    /// </summary>
    public bool line_same(Vector2 p1, Vector2 p2, Vector2 l1, Vector2 l2)
    {
        return zero(xmult(p1, l1, l2)) && zero(xmult(p2, l1, l2));
    }
    private bool same_dot(Vector2 pos1, Vector2 pos2)
    {
        // Equals compares components exactly, so points that differ by rounding count as
        // different; the cast uses this to detect landing exactly on a vertex.
        return pos1.Equals(pos2);
    }
    private void ExchangeLeftAndRight(ref Vector2 posleft, ref Vector2 posright)
    {
        Vector2 temp;
        temp = posleft;
        posleft = posright;
        posright = temp;
    }
    /// <summary>
    /// Swaps the ends when (posleft-posright)x(fpos-posright) exceeds eps. Example: apex (0.5,-1),
    /// posleft (0,0), posright (1,0) gives (-1,0)x(-0.5,-1) = 1, so they swap to posleft (1,0) and
    /// posright (0,0). A near-zero result leaves the order unchanged.
    /// </summary>
    private void ExchangeLeftAndRightIfNotMatching(Vector2 fpos, ref Vector2 posleft, ref Vector2 posright)
    {
        Direction leftorright = direction(posleft, fpos, posright);
        if (leftorright.Equals(Direction.Right))
        {
            ExchangeLeftAndRight(ref posleft, ref posright);
            return;
        }
    }
    /// <summary>
    /// Orders portal index by the same rule, but against the vertex of the previous portal that
    /// this portal does not share. Consecutive portals are two edges of one triangle, so that
    /// vertex lies on the side the path arrives from. Portal 0 has no predecessor and keeps the
    /// order set in PushConor.
    /// </summary>
    private void ExchangeLeftAndRightIfNotMatching(int index)
    {
        if (index == 0)
        {
            return;
        }
        Vector2 nowleft = bordernodelist[index].Trianglenode.p1;
        Vector2 nowright = bordernodelist[index].Trianglenode.p2;
        Vector2 lastl = bordernodelist[index - 1].Trianglenode.p1;
        Vector2 lastr = bordernodelist[index - 1].Trianglenode.p2;
        Vector2 vertexpos = lastl;
        if (lastl.Equals(nowleft) || lastl.Equals(nowright))
        {
            vertexpos = lastr;
        }
        Direction leftorright = direction(nowleft, vertexpos, nowright);
        if (leftorright.Equals(Direction.Right))
        {
            ExchangeLeftAndRight(ref bordernodelist[index].Trianglenode.p1, ref bordernodelist[index].Trianglenode.p2);
            return;
        }
    }
    /// <summary>
    /// One funnel step at portal start, or at the target once start reaches Count. The new left end
    /// is tested first: crossing the right side makes posright a corner. Otherwise the new right
    /// end is tested: crossing the left side makes posleft a corner. Either corner is pushed with
    /// the id beyond that side's portal, and PushConor restarts from that portal. Otherwise each
    /// narrowed side takes its new end and portal index, and the step moves on.
    /// </summary>
    private void CheckBoth(ref Vector2 fpos, ref Vector2 posleft, ref Vector2 posright, Vector2 tpos, int tnum, int start, ref int leftindex, ref int rightindex)
    {
        // fpos becomes tpos once the target has been pushed, which stops any further steps.
        if (fpos.Equals(tpos))
        {
            return;
        }
        // Orders this portal's ends before they are read below.
        if (start < bordernodelist.Count)
        {
            ExchangeLeftAndRightIfNotMatching(start);
        }
        Vector2 newleft;
        Vector2 newright;
        int newStart = -1;
        if (start < bordernodelist.Count)
        {
            newleft = bordernodelist[start].Trianglenode.p1;
            newright = bordernodelist[start].Trianglenode.p2;
        }
        else
        {
            // Past the last portal, the target acts as a zero-width portal, so it either lies
            // inside the funnel or produces a corner.
            newleft = tpos;
            newright = tpos;
        }
        bool isPosLeftChanged = false;
        bool isPosRightChanged = false;
        // On Right, CompareLeft has already moved fpos to the old right end, and the corner takes
        // the id beyond the portal where that side was last set.
        if (CompareLeft(ref fpos, ref posleft, ref posright, newleft, ref isPosLeftChanged).Equals(Direction.Right))
        {
            //左右互换
            newStart = GetNewTip(rightindex, tnum);
            PushCornor(fpos, newStart);
            PushConor(fpos, tpos, tnum, rightindex);
        }
        else if (CompareRight(ref fpos, ref posleft, ref posright, newright, ref isPosRightChanged).Equals(Direction.Left))
        {
            //左右互换
            if (isPosLeftChanged == true)
            {
                // If the left side was narrowed to this portal in this same step, the new apex is
                // this portal's end, so its index is used.
                leftindex = start;
            }
            newStart = GetNewTip(leftindex, tnum);
            PushCornor(fpos, newStart);
            PushConor(fpos, tpos, tnum, leftindex);
        }
        else
        {

            if (isPosLeftChanged == true)
            {
                leftindex = start;
            }
            if (isPosRightChanged == true)
            {
                rightindex = start;
            }
            if (start < bordernodelist.Count)
            {
                CheckBoth(ref fpos, ref posleft, ref posright, tpos, tnum, (start + 1), ref leftindex, ref rightindex);
            }
            else
            {
                // The target lies inside the funnel, so the straight line from the apex reaches it
                // and it is the last corner; newStart is still -1 on this branch, so that corner
                // carries -1.
                fpos = tpos;
                PushCornor(tpos, newStart);
                return;
            }

        }
    }
    /// <summary>
    /// Id of the triangle beyond portal start, or tnum when start is past the last portal.
    /// </summary>
    private int GetNewTip(int start, int tnum)
    {
        if (start < bordernodelist.Count)
        {
            return bordernodelist[start].Trianglenode.tid;
        }
        return tnum;
    }
    private void PushCornor(Vector2 fpos, int tid)
    {
        cornorlist.Add(new CornorNode(fpos, tid));
    }
    /// <summary>
    /// Returns Right when the new left end is past the right side, and moves the apex to posright.
    /// Returns Left when the new end is outside the current left side, since the funnel would widen
    /// and the side stays. Otherwise it narrows posleft to the new end and returns InLine;
    /// collinear cases within eps fall into this narrowing branch.
    /// </summary>
    private Direction CompareLeft(ref Vector2 fpos, ref Vector2 posleft, ref Vector2 posright, Vector2 posnewleft, ref bool isposleftchange)
    {
        if (direction(posnewleft, fpos, posright).Equals(Direction.Right))
        {
            //左右互换
            fpos = posright;
            return Direction.Right;
        }
        else if (direction(posnewleft, fpos, posleft).Equals(Direction.Left))//正确的走向,继续
        {

            return Direction.Left;
        }
        else
        {
            posleft = posnewleft;
            isposleftchange = true;
        }
        return Direction.InLine;
    }
    /// <summary>
    /// Mirror of CompareLeft: Left means the new right end crossed the left side and the apex moved
    /// to posleft; Right means the new end would widen the funnel; otherwise posright narrows to
    /// it.
    /// </summary>
    private Direction CompareRight(ref Vector2 fpos, ref Vector2 posleft, ref Vector2 posright, Vector2 posnewright, ref bool isposrightchange)
    {
        if (direction(posnewright, fpos, posleft).Equals(Direction.Left))
        {
            //左右互换
            fpos = posleft;
            return Direction.Left;
        }
        else if (direction(posnewright, fpos, posright).Equals(Direction.Right))//正确的走向
        {
            return Direction.Right;
        }
        else
        {
            isposrightchange = true;
            posright = posnewright;

        }
        return Direction.InLine;
    }
    /// <summary>
    /// 判断从某三角形沿着给定的方向和长度可以竖着走多远(用于判断重力和玩家方向)
    /// </summary>
    /// <param name="fpos">开始位置</param>
    /// <param name="dir">方向</param>
    /// <param name="dis">距离</param>
    /// <param name="objpos">目标位置</param>
    public bool IsExistsBarrier(Vector2 fpos, Vector2 dir, float dis, ref Vector2 objpos)
    {
        // Casts the segment from fpos to fpos+dir*dis across the mesh. On a barrier, objpos is the
        // exit point pulled back by one hundredth of dir*dis; otherwise it is the full end point.
        // dir is not normalized here, so the cast length is |dir|*dis.
        DotOpenList.Clear();
        int fnum = getTriangleNum(fpos);
        Vector2 tpos = fpos + dir * dis;
        Vector2 middlepos = fpos + dir * dis;
        bool IsHaveBarrier = IsExistsBarrier2(fpos, fnum, tpos, ref middlepos);
        if (IsHaveBarrier)
        {
            // Example: dir (1,0), dis 5 and an exit at (3,0) give objpos (2.95,0).
            objpos = middlepos + GetFixVector(dir * dis, tpos);
        }
        else
        {
            objpos = tpos;
        }
        return IsHaveBarrier;
    }
    /// <summary>
    /// 判断从某三角形沿着给定的方向和长度可以竖着走多远(用于判断重力和玩家方向)
    /// </summary>
    /// <param name="fpos">开始位置</param>
    /// <param name="fnum">三角形id</param>
    /// <param name="tpos">方向x长度</param>
    /// <param name="objpos">中间点</param>
    private bool IsExistsBarrier2(Vector2 fpos, int fnum, Vector2 tpos, ref Vector2 objpos)
    {
        // Walks triangles along fpos->tpos, recursing into the neighbour across each crossed edge.
        // Each id, -1 included, is recorded once; arriving again at a recorded id ends that branch
        // with objpos at the current point and no barrier.
        if (!DotOpenList.Contains(fnum))
        {
            DotOpenList.Add(fnum);
        }
        else
        {
            objpos = fpos;
            return false;
        }
        // -1 from GetNextNum means the crossed edge has no neighbour, so the segment leaves the
        // mesh at fpos, which is reported as the barrier point.
        if (fnum < 0)
        {
            objpos = fpos;
            return true;
        }
        Triangle_P t = PathData.instance.triangleDict[fnum];
        // The end point lies inside this triangle, so the segment is clear all the way.
        if (inCheckIfInTriangle(tpos, t))
        {
            objpos = tpos;
            return false;
        }
        Vector2 intersectpos = new Vector2(0, 0);
        Vector2 posL = new Vector2(0, 0);
        Vector2 posR = new Vector2(0, 0);
        int p3 = -1;
        // 1、起点是顶点
        if (IsPeak(fpos, t, ref p3))
        {
            // Start on vertex p3, so the opposite edge runs from p1 to p2.
            int p1 = (p3 + 1) % 3;
            int p2 = (p3 + 2) % 3;
            // The segment crosses the opposite edge, so the walk continues from the crossing into
            // the neighbour beyond it.
            if (intersect_in(fpos, tpos, t.threePos[p1].pos, t.threePos[p2].pos))
            {
                intersectpos = intersection(fpos, tpos, t.threePos[p1].pos, t.threePos[p2].pos);
                int nextHit = GetNextNum(t.threePos[p1].pos, t.threePos[p2].pos, t);
                return IsExistsBarrier2(intersectpos, nextHit, tpos, ref objpos);
            }
            else
            {
                // The segment leaves along or outside one of the two edges at this vertex. Both
                // neighbours across those edges are tried from the same point, and the result
                // nearer tpos is kept; an edge with no neighbour yields fpos.
                int leftnext = GetNextNum(fpos, t.threePos[p1].pos, t);
                int rightnext = GetNextNum(fpos, t.threePos[p2].pos, t);
                if (leftnext < 0)
                {
                    posL = fpos;
                }
                else
                {
                    IsExistsBarrier2(fpos, leftnext, tpos, ref posL);
                }
                if (rightnext < 0)
                {
                    posR = fpos;
                }
                else
                {
                    IsExistsBarrier2(fpos, rightnext, tpos, ref posR);
                }
                float leftdis = Vector2.Distance(tpos, posL);
                float rightdis = Vector2.Distance(tpos, posR);
                if (leftdis < rightdis)
                {
                    objpos = posL;
                }
                else
                {
                    objpos = posR;
                }
                // Reaching tpos exactly means no barrier.
                if (same_dot(objpos, tpos))
                {
                    return false;
                }
                return true;

            }
        }
        int p4 = -1;
        // 2、起点在边上
        if (IsOnBorder(fpos, t, ref p4))
        {
            // p4 is opposite the edge holding fpos, so p4-p1 and p4-p2 are the other two edges and
            // p1-p2 is the edge fpos lies on.
            int p1 = (p4 + 1) % 3;
            int p2 = (p4 + 2) % 3;
            if (intersect_in(fpos, tpos, t.threePos[p4].pos, t.threePos[p1].pos))
            {
                intersectpos = intersection(fpos, tpos, t.threePos[p4].pos, t.threePos[p1].pos);
                int nextHit = GetNextNum(t.threePos[p4].pos, t.threePos[p1].pos, t);
                return IsExistsBarrier2(intersectpos, nextHit, tpos, ref objpos);
            }
            else if (intersect_in(fpos, tpos, t.threePos[p4].pos, t.threePos[p2].pos))
            {
                intersectpos = intersection(fpos, tpos, t.threePos[p4].pos, t.threePos[p2].pos);
                int nextHit = GetNextNum(t.threePos[p4].pos, t.threePos[p2].pos, t);
                return IsExistsBarrier2(intersectpos, nextHit, tpos, ref objpos);
            }
            else
            {
                // Crossing neither other edge means the segment heads back out across p1-p2, so
                // the walk continues from fpos into the neighbour beyond that edge.
                intersectpos = fpos;
                int nextHit = GetNextNum(t.threePos[p1].pos, t.threePos[p2].pos, t);
                return IsExistsBarrier2(intersectpos, nextHit, tpos, ref objpos);
            }
        }

        // 3、起点在三角形内部
        int p5 = -1;
        // IsInSide sets p5 to the vertex opposite the edge the segment crosses. If none is found,
        // p5 stays -1, and because -1 % 3 is -1 in C#, p6 and p7 become 0 and 1.
        IsInSide(fpos, tpos, t, ref p5);
        int p6 = (p5 + 1) % 3;
        int p7 = (p5 + 2) % 3;
        // Crossing point on the line through edge p6-p7.
        intersectpos = intersection(fpos, tpos, t.threePos[p6].pos, t.threePos[p7].pos);
        // The crossing lands exactly on a vertex, so the two edges meeting there are tried as in
        // the vertex case, from the original fpos.
        if (same_dot(intersectpos, t.threePos[p6].pos))
        {
            int leftn = GetNextNum(intersectpos, t.threePos[p7].pos, t);
            int rightn = GetNextNum(intersectpos, t.threePos[p5].pos, t);
            if (leftn < 0)
            {
                posL = fpos;
            }
            else
            {
                IsExistsBarrier2(fpos, leftn, tpos, ref posL);
            }
            if (rightn < 0)
            {
                posR = fpos;
            }
            else
            {
                IsExistsBarrier2(fpos, rightn, tpos, ref posR);
            }
            float leftdis = Vector2.Distance(tpos, posL);
            float rightdis = Vector2.Distance(tpos, posR);
            if (leftdis < rightdis)
            {
                objpos = posL;
            }
            else
            {
                objpos = posR;
            }
            if (same_dot(objpos, tpos))
            {
                return false;
            }
            return true;
        }
        else if (same_dot(intersectpos, t.threePos[p7].pos))
        {
            int leftn = GetNextNum(intersectpos, t.threePos[p6].pos, t);
            int rightn = GetNextNum(intersectpos, t.threePos[p5].pos, t);
            if (leftn < 0)
            {
                posL = fpos;
            }
            else
            {
                IsExistsBarrier2(fpos, leftn, tpos, ref posL);
            }
            if (rightn < 0)
            {
                posR = fpos;
            }
            else
            {
                IsExistsBarrier2(fpos, rightn, tpos, ref posR);
            }
            float leftdis = Vector2.Distance(tpos, posL);
            float rightdis = Vector2.Distance(tpos, posR);
            if (leftdis < rightdis)
            {
                objpos = posL;
            }
            else
            {
                objpos = posR;
            }
            if (same_dot(objpos, tpos))
            {
                return false;
            }
            return true;
        }
        else
        {
            // Ordinary crossing: continue from the crossing point into the neighbour across p6-p7.
            int nextHit = GetNextNum(t.threePos[p6].pos, t.threePos[p7].pos, t);
            return IsExistsBarrier2(intersectpos, nextHit, tpos, ref objpos);
        }


    }
    /// <summary>
    /// Returns -dir/100, and tpos is not read. Example: dir (4,-2) gives (-0.04,0.02).
    /// </summary>
    private Vector2 GetFixVector(Vector2 dir, Vector2 tpos)
    {
        Vector2 fixvector = new Vector2(0, 0);
        Vector2 dirfix = dir / 100;
        return fixvector - dirfix;
    }
    /// <summary>
    /// Returns 0.01 for any input.
    /// </summary>
    private float GetFixValue(float coordinate)
    {
        float temp = Mathf.Abs(coordinate);
        if (temp >= 100)
        {
            return 0.01f;
        }
        else
        {
            return 0.01f;
        }
    }
    /// <summary>
    /// 点是否在三角形里
    /// </summary>
    /// <param name="fpos"></param>
    /// <param name="tpos"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public bool inCheckIfInTriangle(Vector2 fpos, Vector2 tpos, Triangle_P t)
    {
        // True when tpos lies in any triangle built from fpos and one of t's shared edges in
        // crossList, each tested with inTriangle.
        foreach (TriangleNode tn in t.crossList)
        {
            if (inTriangle(tpos, fpos, tn.p1, tn.p2))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 点是否在三角形里
    /// </summary>
    /// <param name="tpos"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    private bool inCheckIfInTriangle(Vector2 tpos, Triangle_P t)
    {
        // Area test against t's three vertices; points on edges count as inside.
        if (inTriangle(tpos, t.threePos[0].pos, t.threePos[1].pos, t.threePos[2].pos))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 起点是否是三角形顶点
    /// </summary>
    /// <param name="fpos"></param>
    /// <param name="t"></param>
    /// <param name="p3"></param>
    /// <returns></returns>
    private bool IsPeak(Vector2 fpos, Triangle_P t, ref int p3)
    {
        // Exact match with one of the three vertices; p3 gets that vertex index, or -1.
        if (same_dot(fpos, t.threePos[0].pos))
        {
            p3 = 0;
            return true;
        }
        else if (same_dot(fpos, t.threePos[1].pos))
        {
            p3 = 1;
            return true;
        }
        else if (same_dot(fpos, t.threePos[2].pos))
        {
            p3 = 2;
            return true;
        }
        else
        {
            p3 = -1;
            return false;
        }
    }
    /// <summary>
    /// 起点是否在三角形边上
    /// </summary>
    /// <param name="fpos"></param>
    /// <param name="t"></param>
    /// <param name="p3"></param>
    /// <returns></returns>
    private bool IsOnBorder(Vector2 fpos, Triangle_P t, ref int p3)
    {
        // p3 is set to the vertex opposite the matched edge. Lines are tested in the order 0-1,
        // 0-2, 1-2 and are infinite, so a point collinear with an edge but beyond it also matches.
        // On false, p3 is left unchanged.
        if (dot_online(fpos, t.threePos[0].pos, t.threePos[1].pos))
        {
            p3 = 2;
            return true;
        }
        else if (dot_online(fpos, t.threePos[0].pos, t.threePos[2].pos))
        {
            p3 = 1;
            return true;
        }
        else if (dot_online(fpos, t.threePos[1].pos, t.threePos[2].pos))
        {
            p3 = 0;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 起点在三角形内部
    /// </summary>
    /// <param name="fpos"></param>
    /// <param name="tpos"></param>
    /// <param name="t"></param>
    /// <param name="p3"></param>
    /// <returns></returns>
    private bool IsInSide(Vector2 fpos, Vector2 tpos, Triangle_P t, ref int p3)
    {
        // Picks the first edge the segment fpos-tpos meets, in the order 0-1, 0-2, 1-2, and sets
        // p3 to the opposite vertex; a segment through a vertex meets two edges and the first
        // listed wins. It returns true in every case.
        if (intersect_in(fpos, tpos, t.threePos[0].pos, t.threePos[1].pos)) { p3 = 2; }
        else if (intersect_in(fpos, tpos, t.threePos[0].pos, t.threePos[2].pos)) { p3 = 1; }
        else if (intersect_in(fpos, tpos, t.threePos[1].pos, t.threePos[2].pos)) { p3 = 0; }
        return true;
    }
    /// <summary>
    /// 获取相邻的三角形序数
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    private int GetNextNum(Vector2 p1, Vector2 p2, Triangle_P t)
    {
        // Finds the shared edge whose line contains both p1 and p2 and returns its neighbour id,
        // or -1 when the edge is a mesh boundary. Matching by collinearity lets callers pass a
        // crossing point or the apex instead of the exact edge ends.
        int tid = -1;
        foreach (TriangleNode tn in t.crossList)
        {
            if (dots_inline(p1, tn.p1, tn.p2) && dots_inline(p2, tn.p1, tn.p2))
            {
                return tn.tid;
            }
        }
        return tid;
    }
    /// <summary>
    /// 线段相交：线段AB和CD相交求交点
    /// </summary>
    /// <param name="A"></param>
    /// <param name="B"></param>
    /// <param name="C"></param>
    /// <param name="D"></param>
    /// <returns>true表示相交不在端点,false表示不相交或者在线段AB或CD的顶点</returns>
    public bool segmentsIntr(Vector2 A, Vector2 B, Vector2 C, ref Vector2 D)
    {
        // D is both the second end of segment CD and the output. Each sign test needs strictly
        // opposite signs, so touching, endpoint or collinear contact returns false and leaves D
        // unchanged. On success, D is replaced by the point at fraction t from C toward the
        // original D.
        float area_abc = (C.x - A.x) * (D.y - A.y) - (C.y - A.y) * (D.x - A.x);
        float area_abd = (C.x - B.x) * (D.y - B.y) - (C.y - B.y) * (D.x - B.x);//叉乘
        if (area_abc * area_abd >= (float)0.0)//保证C、D不同向侧
        {
            return false;//不相交
        }
        float area_cda = (A.x - C.x) * (B.y - C.y) - (A.y - C.y) * (B.x - C.x);
        float area_cdb = area_cda + area_abc - area_abd;//面积
        if (area_cda * area_cdb >= (float)0.0)//保证A、B不同向侧
        {
            return false;//不相交
        }
        //计算交点坐标
        float t = area_cda / (area_abd - area_abc);
        D.x = C.x + t * (D.x - C.x);
        D.y = C.y + t * (D.y - C.y);
        return true;
    }

    /// <summary>
    /// 寻路
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public bool find(Vector3 start, Vector3 end, List<Vector3> path)
    {
        // Resets all state so that each call is independent; positions are taken on the XZ plane
        // and height is ignored.
        clear();
        Vector2 fpos = new Vector2(start.x, start.z);
        Vector2 tpos = new Vector2(end.x, end.z);
        Vector2 dir = (tpos - fpos).normalized;
        float dis = Vector2.Distance(fpos, tpos);
        int fnum = getTriangleNum(fpos);
        int tnum = getTriangleNum(tpos);
        Vector3 v = new Vector3();
        // The start is off the mesh: a cast from the end back toward the start gives a point just
        // inside the mesh boundary, which becomes the new start.
        if (fnum == -1 && tnum != -1)
        {
            IsExistsBarrier(tpos, -dir, dis, ref fpos);
            fnum = getTriangleNum(fpos);//重新找起点所在三角形
        }
        // Same for an end point off the mesh; when both points are off the mesh, neither branch
        // runs and the call fails.
        if (tnum == -1 && fnum != -1)
        {
            IsExistsBarrier(fpos, dir, dis, ref tpos);
            tnum = getTriangleNum(tpos);

        }
        if (fnum != -1 && tnum != -1)
        {
            find(fpos, fnum, tpos, tnum);
            List<TrianglePathNode> tempList = getPath();
            // An empty path means the search found no route, which counts as failure.
            if (tempList != null && tempList.Count > 0)
            {
                int count = tempList.Count;
                for (int i = 0; i < count; i++)
                {
                    // Vector3 is a struct, so reusing v still adds an independent copy each time;
                    // every point gets height 0.
                    v.x = tempList[i].pos.x;
                    v.y = 0;
                    v.z = tempList[i].pos.y;
                    // Corners are appended to the caller's list, which is not cleared first.
                    path.Add(v);
                }
                return true;
            }//findpath error
        }
        else
        {

            // Reached when the start or end is still off the mesh after the casts.
            Debug.Log("find path error !");

        }//start or end pos error
        return false;
    }

    /// <summary>
    /// Moves start along direction by distance on the XZ plane, stopping just short of the mesh
    /// edge if the move would leave it, and returns the point at height 0. direction is not
    /// normalized, so the move length is its XZ length times distance.
    /// </summary>
    public Vector3 FixedPosition(Vector3 start, Vector3 direction, float distance)
    {
        Vector2 pos = new Vector2(start.x, start.z);
        Vector2 dir = new Vector2(direction.x, direction.z);
        Vector2 objpos = new Vector2(start.x, start.z);
        IsExistsBarrier(pos, dir, distance, ref objpos);
        Vector3 nextpos = new Vector3(objpos.x, 0, objpos.y);
        return nextpos;
    }
}
