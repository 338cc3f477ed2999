/*
 * Moves one unit along a list of waypoints each frame while steering around the other units held
 * in the shared ObstacleManager registry. Excute drives Move, which takes the current waypoint and
 * asks GetNearest which units crowd that point. Move then uses CanDirectMoveTo and Surrounded to
 * probe for blockers and for a free sideways point. Transfer then takes one step of speed times
 * deltaTime, after CheckCollior tests it against every registered unit's predicted position. The
 * unit farther from its waypoint yields, by pausing or by holding still. The Path setter must run
 * before Excute moves anything, and Stop puts the agent back to idle.
 */
using System.Collections.Generic;
using UnityEngine;
using mud;

public class ADOAgent
{
    #region 属性
    /// <summary>
    /// Index into path of the waypoint being approached; Path and Stop reset it to 0, and Transfer
    /// advances it.
    /// </summary>
    private int pathindex = 0;
    private Vector3 position = Vector3.zero;

    public bool isAvoiding = false;
    public bool isgoing = false;

    /// <summary>
    /// Key of the stationary unit this agent last yielded to, so that CheckCollior can let a
    /// repeated contact through when the step does not close the gap; 0 means none.
    /// </summary>
    private ulong lastAvoidID = 0;

    private ADOState last = ADOState.None;
    private ADOState current = ADOState.Idle;
    private bool moving = false;
    private bool bDirect = false;
    /// <summary>
    /// Set by Transfer when a detour point marked by isgoing is reached; this class never clears
    /// it.
    /// </summary>
    public bool needFindPath = false;
    private float speed = 0;
    public float speedMore = 0;

    private ulong key = 0;

    /// <summary>
    /// Keys of units overlapping the current waypoint, filled by GetNearest; CanDirectMoveTo never
    /// treats them as blockers, and Transfer treats a stationary one as occupying the goal.
    /// </summary>
    private List<ulong> target;

    private ADOType _adoType;

    private List<Vector3> path;

    /// <summary>
    /// Detour point kept across frames; while isgoing is true and this is not zero, Move heads here
    /// instead of to the waypoint.
    /// </summary>
    public Vector3 avoidPos = Vector3.zero;

    private float attackRange = 0;
    private float radius = 0;
    private bool enable = false;

    public float stopTime = 0;
    /// <summary>
    /// hasnotpath1 is set by Move when no detour could be found, and hasnotpath2 by Transfer when a
    /// stationary target unit blocks the step.
    /// </summary>
    public bool hasnotpath1 = false;
    public bool hasnotpath2 = false;
    public int teamID = 0;

    /// <summary>
    /// Seconds since this agent last yielded in CheckCollior: 0 starts a pause, Move adds deltaTime
    /// until it reaches 3, and 3 means no pause is pending.
    /// </summary>
    private float avoidstoptime = 3;
    /// <summary>
    /// Length of the yield pause: while avoidstoptime is below this, Move returns early and other
    /// agents treat this one as standing still.
    /// </summary>
    private float conStopTime = 0.3f;

    private Vector3 lastAvoidPos = Vector3.zero;

    private PathFind _pathfind = new PathFind();
    private Vector2 findpos = Vector2.zero;

    /// <summary>
    /// Recomputed by the AttackRange and Radius setters; with both at zero the formula gives 225,
    /// while the constructor starts it at 25.
    /// </summary>
    private float param = 25;

    #endregion

    /// <summary>
    /// Side chosen by the last flag-1 Surrounded call: -1 none, 0 positive yaw, 1 negative yaw.
    /// Once a side is chosen, later flag-1 sweeps only try that side.
    /// </summary>
    public short turnAward = -1;

    public ADOAgent()
    {
        isAvoiding = false;
        last = ADOState.None;
        current = ADOState.Idle;
        position = Vector3.zero;
        radius = 0;
        attackRange = 0;
        param = 25;
        target = new List<ulong>();
        enable = true;
        isgoing = false;
    }

    public ADOState CurrentState
    {
        get { return current; }
        set { current = value; }
    }

    public bool Moving
    {
        get { return moving; }
        set { moving = value; }
    }

    public bool Directing
    {
        get { return bDirect; }
        set { bDirect = value; }
    }

    public bool hasnotpath
    {
        // True if either no-path flag is set; assigning writes both flags.
        get { return hasnotpath1 || hasnotpath2; }
        set
        {
            hasnotpath1 = value;
            hasnotpath2 = value;
        }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public Vector3 Position
    {
        get { return position; }
        set { position = value; }
    }

    public ulong Key
    {
        get { return key; }
        set { key = value; }
    }

    public ADOType adoType
    {
        get { return _adoType; }
        set { _adoType = value; }
    }

    public List<Vector3> Path
    {
        // Replaces the route only when the new list differs from the stored one in count or in any
        // element, then restarts at index 0 and sets moving; an equal list leaves progress
        // untouched. The list is kept by reference, so Stop clearing it clears the caller's list,
        // and a null value throws on value.Count.
        set
        {
            bool bchange = false;

            if (path != null && value.Count == path.Count)
            {
                for (int i = 0; i < value.Count; ++i)
                {
                    if (value[i] != path[i])
                    {
                        bchange = true;
                        break;
                    }
                }
            }
            else if (path == null || value.Count != path.Count)
            {
                bchange = true;
            }

            if (bchange)
            {
                pathindex = 0;
                path = value;
                moving = true;
            }
        }
    }

    public float AttackRange
    {
        get { return attackRange; }
        set
        {
            attackRange = value;
            // Example: attackRange 5 and radius 1 give (5 + 1 + 15)² = 441.
            param = (attackRange + radius + 15) * (attackRange + radius + 15);
        }
    }

    public float Radius
    {
        get { return radius; }
        set
        {
            radius = value;
            param = (attackRange + radius + 15) * (attackRange + radius + 15);
        }
    }

    private Vector3 destination = Vector3.zero;

    public Vector3 Destination
    {
        get { return destination; }
    }

    public bool Enable
    {
        get { return enable; }
        set { enable = value; }
    }

    public bool bCollioring()
    {
        // True during the yield pause, or within conStopTime seconds of real time after the last
        // Stop.
        return avoidstoptime < conStopTime || mud.Time.realtimeSinceStartup - stopTime < conStopTime;
    }

    private bool needAdo = true;

    public bool NeedADO
    {
        get { return needAdo; }
        set { needAdo = value; }
    }

    public void Stop()
    {
        // Returns the agent to idle: it empties the route, resets avoidstoptime to 3 so no pause
        // is pending, clears the turn side and records the stop time that bCollioring reads.
        moving = false;
        isgoing = false;
        pathindex = 0;
        if (path != null)
        {
            path.Clear();
        }
        current = ADOState.Idle;
        avoidstoptime = 3;
        stopTime = mud.Time.realtimeSinceStartup;
        turnAward = -1;
        enable = true;
        bDirect = false;
    }

    public void Excute()
    {
        // Copies current into last only when current has just become Idle or Move, then runs one
        // frame of movement.
        if (last != ADOState.Idle && current == ADOState.Idle)
        {
            last = current;
        }
        else if (last != ADOState.Move && current == ADOState.Move)
        {
            last = current;
        }

        Move();
    }

    private void Move()
    {
        if (!moving)
            return;

        // Once the counter reaches 3 it stops growing.
        if (avoidstoptime < 3)
        {
            avoidstoptime += mud.Time.deltaTime;
        }

        // Inside the pause after yielding, the agent does not move at all.
        if (avoidstoptime < conStopTime)
            return;

        Vector3 checkdirPos = Vector3.zero;
        // Requires path to be non-null, with pathindex inside it, whenever moving is true.
        destination = path[pathindex];

        Vector3 dir = destination - position;
        dir.y = 0;

        if (needAdo)
        {            
            // Refreshes target so that the blocker checks below skip units that themselves sit on
            // the goal.
            GetNearest(destination);
            hasnotpath1 = false;
            //计算是否有人阻碍该路线
            if (isgoing)
            {
                //如果直线不可到达终点,就找避免碰撞之后的新的点作为目的地
                if (avoidPos != Vector3.zero)
                {
                    destination = avoidPos;
                }
            }
            else
            {
                // The segment runs from the goal back to this unit. fg 0 lets blockers around a
                // lone enemy target be excused, and checkdirPos receives the nearest blocker.
                if (!CanDirectMoveTo(destination, position, ref checkdirPos, 0))
                {
                    // disto is the squared distance from the nearest blocker to the goal. Above
                    // 100 (e.g. a blocker 12 units away gives 144), the far branch plans a detour
                    // from here; otherwise the goal itself is treated as crowded.
                    float disto = (destination - checkdirPos).sqrMagnitude;

                    //可以绕到终点的另一侧
                    //往前推进的时候，要判断是否可以绕到障碍的另一侧避免更大的碰撞
                    //如果不可以那么目的地就不改变了，因为需要的岂是阻挡的一半，不如继续移动
                    // 减少到，终点的距离

                    if (disto > 100)
                    {
                        //阻挡人与自己的连线上有东西
                        //判断自己是否被包围了，只有一条路径连接着目标地,只有一条路可走
                        if (!CanDirectMoveTo(position, destination, ref checkdirPos, 1, 0))
                        {
                            // Reached when a unit near this agent (flag0 0 limits the check to
                            // within 4 units beyond touching) crosses the straight line to the
                            // goal. Surrounded sweeps around that blocker with flag 1 and, if a
                            // side is open, writes the free point into checkPos.
                            Vector3 checkPos = destination;
                            //计算最近的目的地
                            bool bSurrounded = CalculateNearstPoint(position, destination, 1, ref checkdirPos, ref checkPos, 1);
                            //如果自己被包围了，目前就是停下来，但避免碰撞这个属性并不会对这个产生影响
                            if (!bSurrounded)
                            {
                                //如果不可以行走那么就停下,永恒的停下
                                Stop();
                                // Set after Stop, which does not touch it, so the flag survives;
                                // returning skips Transfer for this frame.
                                hasnotpath1 = true;
                                return;
                            }
                            else
                            {
                                //可以减少的距离
                                destination = checkPos;
                                // In this branch isgoing stays false, so the detour is worked out
                                // again on the next frame.
                                avoidPos = checkPos;
                            }
                        }
                        else
                        {
                            //如果没有阻挡人，那么自己的目的地保持原样
                            avoidPos = destination;
                        }
                    }
                    else
                    {
                        //此时已经快达到终点了，啰啰嗦嗦继续走已经没有意义
                        //判断这少许路程是否可走
                        Vector3 checkstop = destination;
                        // Sweeps sideways around the goal itself (flag 0 tries both sides) for a
                        // free point near it, written into checkstop.
                        bool bcheck = CalculateNearstPoint(destination, position, 0, ref checkdirPos, ref checkstop, 0);
                        {
                            if (!bcheck)
                            {
                                //此处没什么后续处理
                                Vector3 ddir = position - destination;
                                ddir.Normalize();
                                // With no free point, the goal is pulled back toward this unit by
                                // attackRange plus radius (e.g. 2 + 0.5 moves it 2.5 units), and
                                // target is refreshed for the new point.
                                destination = destination + ddir * (attackRange + radius);
                                //如果不行的话，就把目由地改回去，以后再说,就是改变目的地
                                GetNearest(destination);

                                hasnotpath1 = true;
                            }
                            else
                            {
                                // A free point exists, so check whether nearby units block the
                                // straight line to it, and detour with flag 1 if they do.
                                if (!CanDirectMoveTo(position, checkstop, ref checkdirPos, 1, 0))
                                {
                                    Vector3 checkPos = destination;
                                    //计算最近的目的地
                                    bool bSurrounded = CalculateNearstPoint(position, checkstop, 1, ref checkdirPos, ref checkPos, 1);
                                    if (!bSurrounded)
                                    {
                                        Stop();
                                        hasnotpath1 = true;
                                        return;
                                    }
                                    else
                                    {
                                        destination = checkPos;
                                        avoidPos = checkPos;
                                    }
                                }
                                else
                                {
                                    destination = checkstop;
                                    avoidPos = checkstop;
                                }
                                // isgoing keeps this point as the heading on later frames, and
                                // isAvoiding stops Transfer from advancing pathindex when the
                                // point is reached.
                                isAvoiding = true;
                                isgoing = true;
                            }
                        }
                    }
                }
            }
        }

        // Remembers the point actually steered to this frame.
        avoidPos = destination;
        Transfer(destination);
    }

    private void Transfer(Vector3 targetPos)
    {

        // Steps toward targetPos on the flat plane by at most speed × deltaTime, unless Avoid
        // reports a collision for a full step.
        Vector3 dir = targetPos - position;
        dir.y = 0f;

        // Example: speed 5 at deltaTime 0.02 gives 0.1 per frame, so the arrival branch runs once
        // the squared distance is at most 0.01.
        float dis_per = mud.Time.deltaTime * speed;
        float dis = Vector3.SqrMagnitude(dir);
        dir.Normalize();

        ulong cID = 0;
        //如果到终点了
        if (dis <= dis_per * dis_per)
        {
            // Reaching a detour point ends the detour and flags that a fresh route is wanted.
            if (isgoing)
            {
                needFindPath = true;
                isgoing = false;
            }

            //更新位置之前检测
            int iCollior = Avoid(dir, dis_per, targetPos, ref cID);

            if (iCollior >= 0)
            {
                if (ObstacleManager.ADOAgents.ContainsKey(cID))
                {
                    ADOAgent a = ObstacleManager.ADOAgents[cID];

                    // Only a stationary unit sitting on the goal counts. When this agent is
                    // Directing or has no detour, it gives up that waypoint: it stops on the last
                    // one (e.g. pathindex 2 of a 3-point path) or moves on to the next.
                    if (cID != 0 && target.Contains(cID))
                    {
                        if (a.path == null || a.path.Count == 0)
                        {
                            if (Directing == true || hasnotpath1)
                            {
                                if ((pathindex + 1) == path.Count)
                                {
                                    //如果自己在讨论的过程中，他们都静止了，但是目的地并不是到达
                                    //此时停下至少就不用弹了
                                    Stop();
                                }
                                else if (pathindex < path.Count)
                                {
                                    pathindex++;
                                }
                            }
                            hasnotpath2 = true;
                        }
                    }
                }
                // Any collision leaves the position unchanged this frame.
                return;
            }

            // Snaps exactly onto the point. The waypoint then advances only if no avoidance was
            // under way and the point reached is the waypoint itself; a replaced detour point
            // never counts.
            position = targetPos;
            current = ADOState.Move;

            //如果不是因为避障停止的，而是抵达的路径点,需要移动下一个路径点
            if (!isAvoiding && (targetPos - path[pathindex] == Vector3.zero))
            {
                //正常到路径节点了，移动下一个
                pathindex++;

                //如果到达最后的节点
                if (pathindex >= path.Count)
                {
                    // Past the final waypoint, the route is finished.
                    Stop();
                }

            }
            //已经抵达了目的地，此时的区分目的地是因为避障停止还是抵达目的地是以目地地为主还是以未来的路径点
            isAvoiding = false;
        }
        else
        {
            // Mid-route step; the same blocker handling as in the arrival branch follows.
            int iCollior = Avoid(dir, dis_per, targetPos, ref cID);

            if (iCollior >= 0)
            {
                if (ObstacleManager.ADOAgents.ContainsKey(cID))
                {
                    ADOAgent a = ObstacleManager.ADOAgents[cID];

                    if (cID != 0 && target.Contains(cID))
                    {
                        if (a.path == null || a.path.Count == 0)
                        {
                            if (Directing == true || hasnotpath1)
                            {
                                if ((pathindex + 1) == path.Count)
                                {
                                    //如果自己在讨论的过程中，他们都静止了，但是目的地并不是到达
                                    //此时停下至少就不用弹了
                                    Stop();
                                }
                                else if (pathindex < path.Count)
                                {
                                    pathindex++;
                                }
                            }
                            hasnotpath2 = true;
                        }
                    }
                }

                // A stationary blocker (result 0) also cancels any detour in progress.
                if (iCollior == 0)
                {
                    isgoing = false;
                }

                return;
            }

            position += dir * dis_per;
            current = ADOState.Move;
        }
    }

    //如果可以继续到达的话，此时得出的是实际位置
    private int CheckCollior(Vector3 nextPos, Vector3 targetPos0, ref ulong cID)
    {
        // Returns -1 when the next position touches no unit this agent must yield to, 1 after
        // yielding to a moving unit, and 0 when a stationary unit blocks, with its key put in cID.
        // Units are visited in dictionary order, and the first one that requires a yield decides
        // the result.
        IDictionary<ulong, ADOAgent> agents = ObstacleManager.ADOAgents;
        //遍历附近的人，看下人的位置是否会进入该人的圈子
        foreach (var a in agents.Values)
        {
            if (!a.Enable)
                continue;

            if (a.Key == key)
                continue;

            // A moving, unpaused unit is judged at where it will be after its own next step toward
            // its Destination, not where it stands.
            Vector3 dis = a.position;
            if (a.path != null && a.path.Count > 0)
            {
                if (a.avoidstoptime >= conStopTime)
                {
                    Vector3 dir = a.Destination - a.position;
                    dir.y = 0;
                    dir.Normalize();
                    float dis_per = mud.Time.deltaTime * a.speed;
                    dis = a.position + dir * dis_per;
                }
            }

            Vector3 vDis = nextPos - dis;
            vDis.y = 0f;
            float tempDis = vDis.sqrMagnitude;
            // Overlap test on the flat plane: radii 1 and 1 give 4, so a predicted gap of 1.5
            // (squared 2.25) collides.
            float compDis = (radius + a.Radius) * (radius + a.Radius);

            //碰撞到
            if (tempDis <= compDis)
            {
                // Of the two overlapping units, the one farther from this agent's current waypoint
                // yields; if this agent is the nearer one, it ignores the contact and checks the
                // next unit.
                Vector3 vClose = path[pathindex] - position;
                vClose.y = 0f;
                float srcClose = vClose.sqrMagnitude;
                Vector3 vFar = path[pathindex] - a.Position;
                vFar.y = 0f;
                float tarFar = vFar.sqrMagnitude;


                //需要避障
                if (srcClose > tarFar)
                {
                    //需要避障
                    isAvoiding = true;
                    // A unit with a route is treated as moving: this agent pauses for conStopTime
                    // by zeroing avoidstoptime, and also drops its detour if the other unit is
                    // paused too.
                    if (a.path != null && a.path.Count > 0)
                    {
                        if (a.avoidstoptime < conStopTime)
                        {
                            //此时反对者也避免碰撞了
                            isgoing = false;
                        }


                        avoidstoptime = 0;
                        current = ADOState.Idle;
                        lastAvoidPos = position;

                        return 1;
                    }
                    else
                    {
                        cID = a.Key;

                        Vector3 vNow = position - dis;
                        vNow.y = 0f;
                        float nowDis = vNow.sqrMagnitude;
                        // Touching the same stationary unit again is allowed when the step does
                        // not bring the centres closer, so the agent can slide along it or back
                        // away instead of freezing.
                        if (lastAvoidID == a.Key && tempDis >= nowDis)
                        {
                            return -1;
                        }

                        lastAvoidID = a.Key;
                        return 0;
                    }
                }
            }
        }

        // No contact that needs a yield, so the remembered stationary unit is cleared.
        lastAvoidID = 0;
        return -1;
    }

    //不能直接继续到达的话，此时得出的是避免碰撞的理想距离
    //例如碰撞到另一个人物，让两者的距离是两者半径之和的情况
    ///大于等于0表示需要避障-1表示无需避障
    private int Avoid(Vector3 dir, float dis_per, Vector3 targetPos0, ref ulong cID)
    {
        // With avoidance off, every step is allowed.
        if (!NeedADO)
            return -1;

        Vector3 nextPos = position + dir * dis_per;
        return CheckCollior(nextPos, targetPos0, ref cID);
    }

    //flag = 0 当前点避免碰撞时无路可走
    //flag = 1 一个人与另一个人要避免碰撞时无路可走
    //将位置定在四种情况下的第一象限
    private bool CalculateNearstPoint(Vector3 startPos, Vector3 endPos, int flag, ref Vector3 cPos, ref Vector3 tarPos, ushort fg = 1)
    {
        // True means Surrounded found an open side and wrote the chosen free point into tarPos.
        return !Surrounded(startPos, endPos, flag, ref cPos, ref tarPos, fg);
    }

    //能直接走到start -> end 则返回true
    private bool CanDirectMoveTo(Vector3 from, Vector3 to, ref Vector3 cPos, ushort fg = 1, int flag0 = 1)
    {
        // Returns true when no relevant unit's circle, widened by this agent's radius, touches the
        // segment from→to; otherwise the centre of the unit nearest the line goes into cPos.
        float tarDis = float.PositiveInfinity;
        bool bFind = false;

        Vector3 dir = to - from;
        dir.y = 0;

        IDictionary<ulong, ADOAgent> agents = ObstacleManager.ADOAgents;
        foreach (var a in agents.Values)
        {
            if (!a.Enable)
                continue;

            if (a.Key == key)
                continue;

            // Units crowding the goal are never blockers here.
            if (target.Contains(a.Key))
                continue;

            float adiu = radius + a.Radius;

            if (a.path != null && a.path.Count > 0)
            {
                // Moving units count only while paused; when not Directing, a paused one counts
                // only if it is within 1 unit of touching this agent.
                if (a.avoidstoptime >= conStopTime)
                    continue;

                if (Directing == false)
                {
                    float adiu_comp = (adiu + 1) * (adiu + 1);
                    Vector3 ddir = position - a.position;
                    ddir.y = 0;
                    if (ddir.sqrMagnitude > adiu_comp)
                        continue;
                }
            }


            Vector3 enep = position - a.Position;
            // flag0 0 limits blockers to units within 4 units beyond touching range of this
            // agent's own position, measured including height.
            if (enep.sqrMagnitude > (adiu + 4) * (adiu + 4) && flag0 == 0)
            {
                continue;
            }

            Vector3 startPos = a.Position;

            Vector3 newDir = startPos - from;
            newDir.y = 0;
            float tempDot = Vector3.Dot(dir, newDir);
            float compDot = Vector3.Dot(dir, dir);
            // Projects the unit onto the line as a fraction of from→to and skips units beyond
            // either end. Example: from (0,0,0) to (10,0,0) with a unit at (4,0,1) gives 0.4,
            // closest point (4,0,0) and squared gap 1, which blocks when the radii sum to 2.
            tempDot /= compDot;
            if (tempDot < 0 || tempDot > 1) continue;

            Vector3 tempPos = from + dir * tempDot;

            Vector3 v = tempPos - startPos;
            v.y = 0;
            float disto = v.sqrMagnitude;
            if (disto <= adiu * adiu)
            {
                // With fg 0 and a single target of another team, a blocker is skipped when two
                // things hold. After one step toward to, this agent would still be farther from
                // that target than the blocker's distance plus both radii plus 1. Its attackRange
                // also exceeds the blocker's attackRange plus radius plus 1.
                if (target.Count == 1 && fg == 0)
                {
                    ADOAgent ado_temp = ObstacleManager.getAgent(target[0]);
                    if (ado_temp == null)
                        continue;
                    int irf_tID = ado_temp.teamID;
                    if (irf_tID != teamID)
                    {
                        Vector3 irf_temp = startPos - ado_temp.Position;
                        irf_temp.y = 0f;

                        float fDis = irf_temp.magnitude + a.Radius;
                        float dis_per = mud.Time.deltaTime * speed;
                        Vector3 irf_dot = to - from;
                        irf_dot.Normalize();
                        Vector3 irf_temp1 = position + irf_dot * dis_per;
                        irf_temp1.y = 0;
                        float irf_temp2 = (irf_temp1 - ado_temp.Position).magnitude;


                        if (irf_temp2 > (fDis + radius + 1) && (attackRange > (a.attackRange + a.Radius + 1)))
                            continue;
                    }
                }

                // Keeps the blocker closest to the line.
                if (disto < tarDis)
                {
                    tarDis = disto;
                    cPos = startPos;
                    bFind = true;
                }
            }
        }

        return !bFind;//找到的是阻碍他移动的点
    }

    //flag = 0 当前点避免碰撞时无路可走
    //flag = 1 一个人与另一个人要避免碰撞时无路可走
    //将位置定在四种情况下的第一象限
    private bool Surrounded(Vector3 startPos, Vector3 endPos, int flag, ref Vector3 cPos, ref Vector3 tarPos, ushort fg = 1)
    {
        // Sweeps directions around the blocker at cPos in 10° steps from 10° to 170°, first with
        // positive yaw, then with negative yaw. Returns false if either side yields a free point,
        // storing the chosen one in tarPos.
        bool bHasExit = false;
        bool bHasExitl = false;

        Vector3 ttarpos = Vector3.zero;
        Vector3 newDir = Vector3.zero, endPos2 = Vector3.zero, endPosr = Vector3.zero;

        newDir = cPos - startPos;
        newDir.y = 0;

        endPos2 = endPos - startPos;
        endPos2.y = 0;


        float dot2 = endPos2.magnitude;

        // Each failed probe overwrites cPos with the blocker it hit, so the original is kept for
        // the second sweep.
        Vector3 origCPos = cPos;

        //在特殊状态下不进行假设
        if ((turnAward == -1 || turnAward == 0)
            && flag == 1 || flag == 0)
        {
            //以最近点为起点向左右两次偏移，判断下一点是否可达
            for (int i = 10; i < 180; i += 10)
            {
                // The condition above parses as (turnAward is -1 or 0, with flag 1) or flag 0:
                // flag 0 always sweeps this side, and flag 1 only does when no side or this side
                // was chosen.
                Vector3 newDir1;
                float dot1;

                newDir1 = cPos - startPos;
                newDir1.y = 0;
                dot1 = newDir1.magnitude;
                Quaternion qut = Quaternion.Euler(0, i, 0);
                newDir1 = qut * newDir;
                newDir1.Normalize();

                // Each probe rotates the original blocker direction, but its length is the larger
                // of the distance to the blocker last hit and the distance to endPos; e.g. a
                // blocker at 3 and endPos at 8 probe 8 units out.
                float dot = (dot1 > dot2) ? dot1 : dot2;
                ttarpos = startPos + newDir1 * dot;
                bool bret = CanDirectMoveTo(startPos, ttarpos, ref cPos, fg);
                if (bret)
                {
                    // A clear probe places the candidate only as far out as that blocker distance
                    // (e.g. 3 units) and checks it against the navigation mesh; flag-1 calls for
                    // non-player units accept it off the mesh. The sweep stops at the first clear
                    // direction even if the candidate is rejected.
                    ttarpos = startPos + newDir1 * dot1;
                    ttarpos.y = 0;
                    findpos.x = ttarpos.x;
                    findpos.y = ttarpos.z;
                    int iTriangle = _pathfind.getTriangleNum(findpos);
                    if (iTriangle >= 0 || (flag == 1 && adoType != ADOType.Player))
                    {
                        bHasExit = true;
                    }
                    break;
                }
            }
        }

        if ((turnAward == -1 || turnAward == 1) && flag == 1 || flag == 0)
        {
            // Restored so the negative-yaw sweep starts from the same blocker.
            cPos = origCPos;
            for (int i = 10; i < 180; i += 10)
            {
                Vector3 newDirl1;
                float doll1;

                newDirl1 = cPos - startPos;
                newDirl1.y = 0;
                doll1 = newDirl1.magnitude;
                Quaternion qutl = Quaternion.Euler(0, -i, 0);
                newDirl1 = qutl * newDir;
                newDirl1.Normalize();

                float dot = (doll1 > dot2) ? doll1 : dot2;
                endPosr = startPos + newDirl1 * dot;
                bool bret = CanDirectMoveTo(startPos, endPosr, ref cPos, fg);
                if (bret)
                {
                    endPosr = startPos + newDirl1 * doll1;
                    endPosr.y = 0;
                    findpos.x = endPosr.x;
                    findpos.y = endPosr.z;
                    int iTriangle = _pathfind.getTriangleNum(findpos);
                    if (iTriangle >= 0 || (flag == 1 && adoType != ADOType.Player))
                    {
                        bHasExitl = true;
                    }
                    break;
                }
            }
        }


        if (bHasExit && bHasExitl != false)
        {
            // With both sides open, the candidate nearer endPos (flag 0) or nearer the incoming
            // tarPos (flag 1) wins, ties going to the negative side, and a flag-1 call records
            // that side in turnAward.
            Vector3 l = ttarpos - endPos;
            if (flag == 1)
            {
                l = ttarpos - tarPos;
            }
            l.y = 0;
            Vector3 r = endPosr - endPos;
            if (flag == 1)
            {
                r = endPosr - tarPos;
            }
            r.y = 0;
            float ldis = l.sqrMagnitude;
            float rdis = r.sqrMagnitude;

            //L比较小
            if (ldis < rdis)
            {
                tarPos = ttarpos;
                if (flag == 1)
                {
                    turnAward = 0;
                }
            }
            else
            {
                tarPos = endPosr;
                if (flag == 1)
                {
                    turnAward = 1;
                }
            }
        }
        else if (bHasExit)
        {
            tarPos = ttarpos;
            if (flag == 1)
            {
                turnAward = 0;
            }
        }
        else if (bHasExitl)
        {
            tarPos = endPosr;
            if (flag == 1)
            {
                turnAward = 1;
            }
        }

        if (bHasExit || bHasExitl)
        {
            return false;
        }//有转弯余地则为假

        // No open side: a flag-1 call clears the turn side, and tarPos is left as passed in.
        if (flag == 1)
        {
            turnAward = -1;
        }
        return true;
    }

    public void GetNearest(Vector3 p)
    {
        // Collects every other enabled unit whose circle touches p, meaning its flat distance to p
        // is within the sum of radii; if those units belong to more than one team, only the
        // nearest one is kept.
        target.Clear();

        int iTargetID = -1;

        float targetDis = float.PositiveInfinity;
        ulong targetKey = 0;

        bool isEnemy = false;
        IDictionary<ulong, ADOAgent> agents = ObstacleManager.ADOAgents;

        foreach (ADOAgent a in agents.Values)
        {
            //尚未准备好的人不检测
            if (!a.Enable)
                continue;

            if (key == a.Key)
                continue;

            Vector3 apos = p - a.Position;
            apos.y = 0;
            float tempDis2 = apos.sqrMagnitude;

            if (tempDis2 <= (radius + a.radius) * (radius + a.radius))
            {

                if (tempDis2 < targetDis)
                {
                    targetDis = tempDis2;
                    targetKey = a.Key;
                }

                // The first overlapping unit's team is the reference, and any other team marks the
                // group as mixed.
                if (iTargetID == -1)
                {
                    iTargetID = a.teamID;
                }

                if (iTargetID != a.teamID)
                {
                    isEnemy = true;
                }

                target.Add(a.Key);
            }
        }

        if (isEnemy)
        {
            target.Clear();
            target.Add(targetKey);
        }
    }
}
