/*
 * Behavior-tree precondition that decides whether an agent has something to act on, and keeps its
 * target, path request flags and entrance state in the shared BevInputData up to date.
 * ExternalCondition is the entry point. It applies taunts, and switches to the nearest enemy in
 * view range when a path fails. It requests a new path when the target drifts out of reach. When
 * nothing is targeted it falls back to MonsterAutoAttack or, for auto-fighting players,
 * AutoAttack. Monster actions are gated by PlayMonsterAppearAction, and a boss entrance in a
 * BATTLESHOW mission also waits for OnMoveCameraComplete, which is subscribed when the boss first
 * sees a target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud;
using mud.combat;
using mud.combat.agent;
using mud.utility;
using Time = mud.Time;

//感知到目标
public class has_target : BevNodePrecondition
{
    /// <summary>
    /// Earliest realtime at which AutoAttack runs its planning again; each planning pass pushes it
    /// 0.5 s ahead.
    /// </summary>
    private float dTime;
    /// <summary>
    /// Set while a taunt has forced follow mode on, so the first call after the taunt ends turns
    /// follow off exactly once.
    /// </summary>
    private bool bTunter = false;
    /// <summary>
    /// Boss entrance effect, spawned under the boss dummy transform once the camera arrives.
    /// </summary>
    private Transform tf;
    /// <summary>
    /// Entrance audio instance whose volume PlayMonsterAppearAction ramps up in steps.
    /// </summary>
    private Transform au;
    /// <summary>
    /// Boss whose entrance is pending; OnMoveCameraComplete reads it, so it must be set before that
    /// event fires.
    /// </summary>
    private IAgent parent;
    /// <summary>
    /// False from the moment the camera starts moving to the boss until the move completes;
    /// PlayMonsterAppearAction waits on it before activating the boss.
    /// </summary>
    private bool bMoveCamera = false;
    /// <summary>
    /// Number of volume steps taken; stepping stops at 5, after which the audio is despawned.
    /// </summary>
    private int au_count = 0;
    /// <summary>
    /// Realtime of the last volume step, used to space steps at least one second apart.
    /// </summary>
    private float au_time = 0;
    private bool bCrossFade = true;
    /// <summary>
    /// Reused buffer that CombatController.CalculatePositions fills with formation positions, read
    /// by index for each agent.
    /// </summary>
    private List<Vector3> posList = new List<Vector3>();
    public has_target()
    {
    }
    /// <summary>
    /// Runs when the camera's smooth move to the boss ends. It spawns the entrance effect and plays
    /// the entrance animation. It also stamps randomAppearTime, so the wait in
    /// PlayMonsterAppearAction is measured from this moment.
    /// </summary>
    private void OnMoveCameraComplete(Hashtable args)
    {
        tf = ResourceUtility.Spawn(GameDefine.yingmo_chuchang);
        tf.parent = parent.dummyTransform;
        tf.localPosition = Vector3.zero;
        parent.CrossFade("chuchang_1", 0.3f);
        parent.AIController.m_InputData.randomAppearTime = Time.realtimeSinceStartup;
        // From here PlayMonsterAppearAction no longer lets this boss pass straight through.
        parent.AIController.m_InputData.hasAppear = true;
        //播放boss出现动画
        bMoveCamera = true;
        // The audio starts at volume 0.3, and this counts as the first of five steps.
        au = ResourceUtility.Spawn(GameDefine.yingmo_chuchang_audio);
        if (au != null)
        {
            au.audio.volume = 0.3f;
            au_count++;
            au_time = Time.realtimeSinceStartup;
        }
        // Unsubscribing makes the handler run once per entrance; otherwise any later camera move
        // would respawn the effect.
        CameraController.OnSmoothMoveComplete -= OnMoveCameraComplete;
    }
    /// <summary>
    /// Returns false while a monster should stay idle during its entrance. A monster with hasAppear
    /// unset passes straight through. A boss in a BATTLESHOW mission follows the camera-driven
    /// sequence. Every other monster waits randomTime, starts its entrance animation, then waits
    /// chuchangtime more before it is activated.
    /// </summary>
    private bool PlayMonsterAppearAction(BevInputData input)
    {
        if (!input.hasAppear)
            return true;

        if (input.agent.Type == RoleType.BOSS)
        {
            IMission mission = MissionManager.Mission;
            // With no mission, a boss stays blocked.
            if (mission == null)
                return false;
            if (mission.missionType == MissionType.BATTLESHOW)
            {
                // Volume ramp, at most one step per second. With the first step at t=10, later
                // steps come at t≥11 (count 2, volume 0.6), t≥12 (3, volume 1.0), t≥13 and t≥14
                // (count 5). The next call despawns the audio.
                if (Time.realtimeSinceStartup - au_time >= 1f && au_count < 5 && au != null)
                {
                    au_count++;
                    if (au_count == 2)
                        au.audio.volume = 0.6f;
                    else if (au_count >= 3)
                        au.audio.volume = 1f;
                    au_time = Time.realtimeSinceStartup;
                }
                else if (au_count >= 5 && au != null)
                {
                    ResourceUtility.Despawn(au);
                    tf = null;
                    au = null;
                    parent = null;
                }
                // Activation waits for two things: the camera must have arrived (bMoveCamera), and
                // randomTime must have passed since OnMoveCameraComplete. ExternalCondition sets
                // randomTime to 2 for this boss.
                if (bMoveCamera && Time.realtimeSinceStartup - input.randomAppearTime > input.randomTime)
                {
                    //播放出现动作
                    if (!input.agent.ActiveSG)
                    {
                        // ActiveSG is the once-only guard: the activation block runs only on the
                        // first call that passes the wait.
                        input.agent.ActiveSG = true;
                        bMoveCamera = true;
                        input.agent.shadowTransform.gameObject.SetActive(true);
                        input.agent.AIController.bEnableAi = true;
                        // Turns global AI back on, which ExternalCondition switched off when the
                        // camera move began. If the boss's current target is alive, selection and
                        // camera go to that target.
                        CombatController.EnableAI(true);
                        UIAllName.instance.setHpEnable(input.agent.Key, true);
                        IAgent agent = input.agent.AIController.m_InputData.targetAgent;
                        if (agent != null && !agent.Dead)
                        {
                            CombatController.SetChooseRole(agent);
                            CombatController.ChangeCamera(agent);
                        }
                        if (tf != null)
                            ResourceUtility.Despawn(tf);
                    }
                }
                else
                    return false;
                // BATTLESHOW bosses return here and never reach the generic timing below.
                return true;
            }
        }
        float time = Time.realtimeSinceStartup;
        // Generic entrance example: randomTime 0.4, chuchangtime 1.5, both stamps at t=0. The
        // animation starts from t≥0.4 and activation comes from t≥1.9. While bFirstAppear is still
        // set, both waits are skipped.
        if (!input.bFirstAppear && time - input.randomAppearTime < input.randomTime)
            return false;
        // input.bCrossFade makes the entrance animation start only once per agent.
        if (!input.bFirstAppear && input.bCrossFade)
        {
            input.agent.CrossFade("chuchang_1", 0.3f);
            input.bCrossFade = false;
        }

        if (!input.bFirstAppear && time - input.bFirstAppearTime < input.chuchangtime + input.randomTime)
            return false;
        // ActiveSG again makes activation and name bar creation happen once.
        if (!input.agent.ActiveSG)
        {
            input.agent.ActiveSG = true;
            input.agent.shadowTransform.gameObject.SetActive(true);
            input.agent.AIController.bEnableAi = true;
            UIAllName.instance.addnamebar(input.agent.Key, true, string.Empty, input.agent.TeamID, input.agent.gameObject, input.agent.combatSlot.Slot(SlotType.OVERHEAD));
        }
        return true;
    }
    /// <summary>
    /// True means the agent has a target or destination to act on this tick; false holds it back.
    /// Either way it writes targetAgent, targetPos and the needFindPath flags that later nodes
    /// read.
    /// </summary>
    public override bool ExternalCondition(BevInputData input)
    {
        // Mine agents never act.
        if (input.aType == AiType.Mine)
            return false;
        if (input.aType == AiType.Monster)
        {
            if (!PlayMonsterAppearAction(input))
                return false;
        }
        // Ethereal or disarmed agents neither pick nor pursue targets.
        if (input.agent.Ethereal > 0 || input.agent.Disarm > 0)
            return false;
        // A taunt locks the agent onto its taunter: it follows and requests a fresh path. This
        // happens only when the target actually changes, so repeated calls under the same taunt do
        // not restart pathing.
        if (input.agent.Taunt > 0)
        {
            IAgent agent = CombatManager.GetAgent(input.agent.Taunter);
            if (agent != null)
            {
                if (input.targetAgent == null || input.targetAgent.Dead || input.targetAgent.Key != agent.Key)
                {
                    input.targetAgent = agent;
                    input.needFindPath = true;
                    input.needFindPath2 = false;
                    input.targetPos = agent.Position;
                    input.agent.AIController.setbFollow(true);
                    bTunter = true;
                }
            }
        }
        else if (bTunter)
        {
            bTunter = false;
            input.agent.AIController.setbFollow(false);
        }
        // A teammate to support, or a pending circle-area skill, needs only a path request, not an
        // enemy target.
        if (input.mateAgent != null || input.sType == SkillTipsType.CIRCLE_ASSIGN || input.sType == SkillTipsType.CIRCLE_FIXED)
        {
            input.needFindPath = true;
            return true;
        }
        // Live target: the agent may switch targets, then its path is refreshed; this branch
        // returns true.
        if (input.targetAgent != null && !input.targetAgent.Dead)
        {
            Vector3 tpos = input.targetAgent.Position;
            Vector3 Dpos = tpos - input.agent.Position;
            // Distances are compared squared to avoid square roots, so view range is squared to
            // match.
            float dis1 = Dpos.sqrMagnitude;
            float vr = input.agent.ViewRange;
            // When not following, an agent that is moving, or whose path failed, looks for the
            // nearest enemy in view range.
            if (!input.bFollow)
            {
                //别的没有移动去攻击暂定
                if (input.agent.ADOController.Moving || (!input.agent.ADOController.Moving && input.agent.ADOController.hasnotpath))
                {
                    //如果寻路失败，那么找第二目标，如果成功那么找仇恨目标攻击之后在回到原来目标
                    ulong adft = 0;

                    // adft holds the current target's key only when the path failed, so the
                    // unreachable target is left out of the search.
                    if (input.agent.ADOController.hasnotpath && input.targetAgent != null)
                    {
                        adft = input.targetAgent.Key;
                    }

                    ulong minDisKey = 0;
                    IAgent targetAgent = functionManager.instance.getMinDistTarget(input.key, input.trans.position, vr * vr, ref minDisKey, adft);
                    if (targetAgent != null)
                    {
                        // Once a search has run, the failed path flag is cleared whether or not a
                        // new target was found.
                        if (adft > 0)
                        {
                            input.agent.ADOController.hasnotpath = false;
                        }
                        input.targetAgent = targetAgent;
                        tpos = targetAgent.Position;

                        //以下为更新新目标位置,不更新目标路径

                        if (input.agent.ADOController.Speed > 0f)
                        {
                            // Reach is attack range plus both radii. A path is requested only when
                            // the new target is outside reach and the agent is not colliding.
                            // Example: attack range 2, radii 0.5 and 0.5 give reach 3, so a target
                            // 4 away (16 > 9) triggers pathing.
                            float dis1Ex = input.agent.AttackRange + input.agent.Radius + input.targetAgent.Radius;

                            dis1 = (targetAgent.Position - input.agent.Position).sqrMagnitude;

                            bool isBoolliding = input.agent.ADOController.bCollioring();
                            if ((dis1 > dis1Ex * dis1Ex) && !isBoolliding)
                            {

                                input.needFindPath = true;
                                input.needFindPath2 = true;
                                input.targetPos = targetAgent.Position;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        if (adft > 0)
                        {
                            input.agent.ADOController.hasnotpath = false;
                        }
                    }
                }
            }
            if (input.agent.ADOController.Speed > 0f)
            {
                // Following a target it cannot reach, the agent switches to a closer enemy in view
                // if one exists. Otherwise it keeps the target and refreshes its position below.
                if (input.bFollow && input.agent.ADOController.hasnotpath)
                {
                    //路径走不到并且是仇恨，如果有其他比较近的去攻击，否则对目前怪物进行移动更新目标位置
                    ulong adft = 0;
                    if (input.agent.ADOController.hasnotpath && input.targetAgent != null)
                    {
                        adft = input.targetAgent.Key;
                    }
                    ulong minDisKey = 0;
                    IAgent targetAgent = functionManager.instance.getMinDistTarget(input.key, input.trans.position, vr * vr, ref minDisKey, adft);
                    if (targetAgent != null)
                    {
                        if (adft > 0)
                        {
                            input.agent.ADOController.hasnotpath = false;
                        }
                        input.targetAgent = targetAgent;
                        tpos = targetAgent.Position;
                    }
                    else 
                    {
                        if (adft > 0)
                        {
                            input.agent.ADOController.hasnotpath = false;
                        }
                    }
                }
                
                bool isMove = false;
                ADOAgent movingAgent = CombatManager.GetAgent(input.key).ADOController;
                float dis2 = input.agent.AttackRange + input.agent.Radius + input.targetAgent.Radius;

                if (movingAgent != null)
                {
                    isMove = movingAgent.Moving;
                }
                // A standing agent with a failed path drops follow mode, so later calls use the
                // non-follow retargeting above.
                bool hasNotPathFlag = !isMove && input.agent.ADOController.hasnotpath;
                if (hasNotPathFlag)
                {
                    input.bFollow = false;
                }
                
                bool isBoolliding = input.agent.ADOController.bCollioring();

                //怪物移动过后，目标癿位置已经改变，所以重新寻路，攻击范围没有改变
                //新增：怪物寻路走不到后，再怪物攻击范围内不再重新定位目标
                if (dis1 > dis2 * dis2 && !isBoolliding)
                {
                    // A new path is requested only when the agent is idle with a usable path, or
                    // the target has moved since targetPos was last set; otherwise the running
                    // path continues.
                    if ((!isMove && !input.agent.ADOController.hasnotpath) || tpos - input.targetPos != Vector3.zero)
                    {
                        input.needFindPath = true;
                        input.needFindPath2 = true;
                        input.targetPos = tpos;
                    }
                }                
            }
            return true;
        }
		// Records that the previous target just died, so CallSupport skips teammates still within
		// their post-landing stop time.
		bool bflag = false;        
        // Clearing a dead target also stops movement, resets the path failure flag and releases
        // the skill slot UI aimed at it.
        if (input.targetAgent != null && input.targetAgent.Dead)
        {
            bflag = true;
            input.targetAgent = null;
            input.agent.ADOController.Stop();
            input.agent.ADOController.stopTime = 0f;
            input.agent.ADOController.hasnotpath = false;
            if (input.slotID > -1)
            {
                UIFight.instance.setSlotTween(input.slotID);
                UIFight.instance.setSkillTargetLabel(input.slotID, false);
                input.slotID = -1;
            }
        }
        //小于碰撞距离，不寻路徇敌
        ADOAgent adoagent = input.agent.ADOController;
        // A colliding agent does not search for a new target this call.
        if (adoagent.bCollioring())
        {
            return false;
        }
        ulong minDisKey2 = 0;
        float vr2 = input.agent.ViewRange;
        // Key 0 excludes no agent from this search.
        IAgent targetAgent2 = functionManager.instance.getMinDistTarget(input.key, input.trans.position, vr2 * vr2, ref minDisKey2, 0);
        if (targetAgent2 != null)
        {
            input.targetAgent = targetAgent2;
            input.agent.AIController.setbFollow(false);
			// Finding a target marks the agent as appeared and stamps the time
			// PlayMonsterAppearAction measures from.
			input.randomAppearTime = Time.realtimeSinceStartup;
			input.hasAppear = true;
            if (input.aType == AiType.Player)
            {
				// While any sentinel is busy, a player within hero_stop_time of landing ignores
				// targets 15 units or more away (225 is 15 squared).
				bool bFlagCanMove = CombatController.AllSentinelsIdle();
				if(!bFlagCanMove)
				{
					Vector3 delta = input.agent.Position - targetAgent2.Position;
	                if (Time.realtimeSinceStartup - input.hitgroundtime <= GameDefine.hero_stop_time && delta.sqrMagnitude >= 225f)
	                    return false;
				}
                ResetPosition(input.agent);
            }
            else if (input.aType == AiType.Monster)
            {
                // A monster's first sighting starts its entrance instead of an attack. A
                // BATTLESHOW boss moves the camera to itself, turns AI off and waits for
                // OnMoveCameraComplete. Other monsters get a random delay of 0 to 1 s. Teammates
                // are alerted, and false hands control to PlayMonsterAppearAction.
                if (input.bFirstAppear)
                {
                    input.bFirstAppear = false;
                    if (input.agent.Type == RoleType.BOSS)
                    {
                        IMission mission = MissionManager.Mission;
                        if (mission == null)
                            return false;
                        if (mission.missionType == MissionType.BATTLESHOW)
                        {
                            CameraController.Target = input.agent.dummyTransform;
                            CameraController.TargetKey = input.agent.Key;
                            CameraController.movetime = 0.03f;
                            input.randomTime = 2f;
                            CombatController.EnableAI(false);
                            parent = input.agent;
                            bMoveCamera = false;
                            CombatController.CanMoveCamera = false;
                            CameraController.OnSmoothMoveComplete += OnMoveCameraComplete;
                        }
                    }
                    else
                    {
                        input.randomTime = UnityEngine.Random.Range(0f, 1f);
                        input.bFirstAppearTime = input.randomAppearTime;
                    }
                    CallSupport(input.agent, bflag);
                    return false;
                }
            }
            CallSupport(input.agent, bflag);

            // A path is requested only for an agent that can move and is not colliding; isgoing is
            // reset for the new route.
            if (input.agent.ADOController.Speed > 0f && !input.agent.ADOController.bCollioring())
            {
                input.needFindPath = true;
                input.needFindPath2 = true;
                input.targetPos = targetAgent2.Position;
                input.agent.ADOController.isgoing = false;
            }
            return true;
        }
        else
        {
            // No enemy in view: monsters past their first sighting head for alive sentinels, and
            // auto-fighting players patrol through AutoAttack.
            if (input.aType == AiType.Monster && !input.bFirstAppear)
            {
                return MonsterAutoAttack(input);
            }
            else
            {
                if (UIFight.instance.AutoFlag && input.aType == AiType.Player)
                {
                    // In a mine mission, an enemy-side auto player chases the first sentinel whose
                    // own target is a mine, and alerts its group. With no such sentinel it stays
                    // idle.
                    if (MissionManager.Mission != null && MissionManager.Mission.missionType == MissionType.Mine && MissionUtility.IsEnemy(input.key))
                    {
                        IMission mission = MissionManager.Mission;
                        if (mission == null)
                            return false;
                        IList<IAgent> TEAM_1 = mission.Sentinels.Alives;
                        for (int i = 0, len = TEAM_1.Count; i < len; i++)
                        {
                            IAgent agent = TEAM_1[i].AIController.m_InputData.targetAgent;
                            if (agent != null && agent.Type == RoleType.MINE)
                            {
                                input.agent.AIController.setbFollow(false);
                                input.targetAgent = TEAM_1[i];
                                input.needFindPath = true;
                                input.needFindPath2 = true;
                                input.targetPos = TEAM_1[i].Position;
                                CallSupport(input.agent, bflag);
                                return true;
                            }
                        }
                        return false;
                    }
                    return AutoAttack(input);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sends a monster at an alive sentinel. With one sentinel it takes that one. With more, it
    /// takes the first while that one's safeTime is under 3 s old, and the second after that.
    /// Returns true even when the list is empty.
    /// </summary>
    private bool MonsterAutoAttack(BevInputData input)
    {
        IList<IAgent> TEAM_1 = MissionUtility.AliveSentinels;
        if (TEAM_1 == null)
            return false;
        int nl = TEAM_1.Count;
        if (nl > 0)
        {
            if (nl == 1)
            {
                input.targetAgent = TEAM_1[0];
            }
            else
            {
                if (Time.realtimeSinceStartup - TEAM_1[0].AIController.m_InputData.safeTime < 3f)
                {
                    input.targetAgent = TEAM_1[0];
                }
                else
                {
                    input.targetAgent = TEAM_1[1];
                }
            }
            input.targetPos = input.targetAgent.Position;
            input.needFindPath = true;
            input.needFindPath2 = true;
        }
        return true;
    }

    /// <summary>
    /// Auto-fight patrol for players, limited to one planning pass per 0.5 s; calls in between just
    /// return true. When every sentinel is idle it lays out a formation along the next mission
    /// waypoints. Otherwise it joins the first teammate's live target.
    /// </summary>
    private bool AutoAttack(BevInputData input)
    {
        if (dTime > Time.realtimeSinceStartup)
            return true;
        dTime = 0.5f + Time.realtimeSinceStartup;

        bool sentinelsIdle = CombatController.AllSentinelsIdle();
        bool bresetPos2 = false;
        // A pending return (bResetPos2) is handled first. Once Arrival reports the team there, the
        // reset flags are cleared and planning continues with bresetPos2 set. Until then, idle
        // agents are re-sent to targetPos2.
        if (input.bResetPos2)
        {
            if (sentinelsIdle)
            {
                if (Arrival())
                {
                    bresetPos2 = true;
                    ResetPosition(input.agent);
                }
                else
                {
                    if (input.targetPos == Vector3.zero || !input.agent.ADOController.Moving)
                    {
                        input.targetPos = input.targetPos2;
                        input.needFindPath = true;
                        input.needFindPath2 = true;
                        input.agent.ADOController.Directing = true;
                    }
                    return true;
                }
            }
        }
        IMission mission = MissionManager.Mission;
        if (mission == null)
            return false;
        if (sentinelsIdle)
        {
            if (input.targetPos == Vector3.zero || !input.agent.ADOController.Moving)
            {
                List<Vector3> poslist = new List<Vector3>();
                // CalNextPosition returns the next waypoint and fills poslist with the route; a
                // zero vector means no waypoint is left, and the agent does not act.
                Vector3 nextPos = MissionUtility.CalNextPosition(mission.waypointList, ref poslist);
                if (nextPos == Vector3.zero)
                    return false;

                IList<IAgent> agents;
                if (MissionUtility.IsEnemy(input.key))
                    agents = mission.Scourges.Alives;
                else
                    agents = mission.Sentinels.Alives;
                // The formation is anchored on the first agent of the side, or on targetPos3 when
                // returning to a stored position.
                Vector3 targetPos = agents[0].Position;
                if (bresetPos2 && input.targetPos3 != Vector3.zero)//有北冰宫哥布林要回到出生位置
                {
                    targetPos = input.targetPos3;
                }
                // Each idle agent takes its formation slot as both current and fallback
                // destination. Its queued waypoints are cleared before being refilled below.
                CombatController.CalculatePositions(nextPos, targetPos, agents, ref posList, true);
                for (int i = 0; i < agents.Count; i++)
                {
                    if (agents[i].AIController.m_InputData.targetPos == Vector3.zero || !agents[i].ADOController.Moving)
                    {
                        agents[i].AIController.m_InputData.targetPos = posList[i];
                        agents[i].AIController.m_InputData.targetPos2 = posList[i];
                        agents[i].AIController.m_InputData.needFindPath = true;
                        agents[i].AIController.m_InputData.needFindPath2 = true;
                        agents[i].ADOController.Directing = true;
                        agents[i].AIController.m_InputData.targetPosList.Clear();
                    }
                }
                // Queued waypoints: entry 0 reuses the first formation, and entry 1 recomputes a
                // formation at that point. Later entries send every agent to the same point. Only
                // idle agents receive them.
                for (int i = 0; i < poslist.Count; i++)
                {
                    if (i == 1)
                    {
	                    CombatController.CalculatePositions(poslist[i], nextPos, agents, ref posList, true);
                    }
                    else if (i > 1)
                    {
                        posList.Clear();
                        for (int j = 0; j < agents.Count; j++)
                        {
                            posList.Add(poslist[i]);
                        }
                    }
                    for (int j = 0; j < agents.Count; j++)
                    {
                        if (agents[j].AIController.m_InputData.targetPos == Vector3.zero || !agents[j].ADOController.Moving)
                        {
                            agents[j].AIController.m_InputData.targetPosList.Add(posList[j]);
                        }
                    }
                }
                if (bresetPos2)
                    input.targetPos3 = Vector3.zero;
            }
        }
		else
		{
            // While teammates are busy, a player within hero_stop_time of landing waits. After
            // that, an idle one takes the first live target among its side and paths to it.
            if (Time.realtimeSinceStartup - input.hitgroundtime <= GameDefine.hero_stop_time) //南北冰宫
            	return true;
            if (input.targetPos == Vector3.zero || !input.agent.ADOController.Moving)
            {
                IList<IAgent> agents;
                if (MissionUtility.IsEnemy(input.key))
                    agents = mission.Scourges.Alives;
                else
                    agents = mission.Sentinels.Alives;
                for (int i = 0; i < agents.Count; i++)
                {
                    if (agents[i].AIController.m_InputData.targetAgent != null && !agents[i].AIController.m_InputData.targetAgent.Dead)
                    {
                        input.targetPos = agents[i].AIController.m_InputData.targetAgent.Position;
                        input.targetAgent = agents[i].AIController.m_InputData.targetAgent;
                        input.needFindPath = true;
                        input.needFindPath2 = true;
                        input.agent.ADOController.Directing = true;
                        break;
                    }
                }
            }
		}
        return true;
    }

    /// <summary>
    /// Clears pending reset flags on every alive sentinel and zeroes targetPos so the next patrol
    /// pass replans. A bResetPos2 reset also sets NeedADO.
    /// </summary>
    private void ResetPosition(IAgent agent)
    {
        IList<IAgent> agents = MissionUtility.AliveSentinels;
        if (agents == null)
            return;
        for (int i = 0, len = agents.Count; i < len; i++)
        {
            if (agents[i].AIController.m_InputData.bResetPos)
            {
                agents[i].AIController.m_InputData.bResetPos = false;
                agents[i].AIController.m_InputData.needFindPath2 = true;
                agents[i].AIController.m_InputData.targetPos = Vector3.zero;
                agents[i].ADOController.Directing = false;
            }
            if (agents[i].AIController.m_InputData.bResetPos2)
            {
                agents[i].AIController.m_InputData.bResetPos2 = false;
                agents[i].AIController.m_InputData.needFindPath2 = true;
                agents[i].AIController.m_InputData.targetPos = Vector3.zero;
                agents[i].ADOController.Directing = false;
                agents[i].ADOController.NeedADO = true;
            }
        }
    }
    /// <summary>
    /// Reports the team as arrived if any sentinel's path failed, or if every sentinel is within 1
    /// unit of its targetPos on the ground plane. An empty list gives true, a null list false.
    /// </summary>
    private bool Arrival()
    {
        IList<IAgent> agents = MissionUtility.AliveSentinels;
        if (agents == null)
            return false;
        int nTeam = agents.Count;
        int i;
        for (i = 0; i < nTeam; i++)
        {
            if (agents[i].ADOController.hasnotpath)
            {
                return true;
            }
        }
        Vector3 tmdvec = Vector3.zero;
        for (i = 0; i < nTeam; i++)
        { 
            tmdvec = agents[i].Position - agents[i].AIController.m_InputData.targetPos;
            tmdvec.y = 0;
            float distSqr = tmdvec.sqrMagnitude;
            
            if (distSqr > 1)
            {//误差调整  1米之内边长2米的等边三角型的对角线长度为4.24　　那么怪物到达目的地后的距离差最大为4.24 另外在AI端计算怪物攻击范围的时候，不要把最大攻击范围算大 当大于攻击范围x1.3的时候，为防止导致离架，不能大于该值才与Ado距离开根号进行比较
                return false;
            }
        }
        return true;
    }
    private bool Arrival2()
    {
        IList<IAgent> TEAM_1 = MissionUtility.AliveSentinels;
        if (TEAM_1 == null)
            return false;
        int nl = TEAM_1.Count;
        if (nl <= 1)
        {
            return true;
        }
        else
        {
            Vector3 flagVec = TEAM_1[0].Position;

            for (int i = 1; i < nl; i++)
            {
                Vector3 tmdvec = TEAM_1[i].Position - flagVec;
                float distSqr = tmdvec.sqrMagnitude;

                if (distSqr > 400)
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Alerts alive teammates in the caller's group. Any without a target takes the caller's target
    /// and paths to it. One still before its first sighting starts its random entrance delay. The
    /// caller's target must be set, since its position is read. With flag set, teammates within
    /// hero_stop_time of landing are left alone.
    /// </summary>
    private void CallSupport(IAgent agent, bool flag)
    {
        IList<IAgent> agents = MissionUtility.AliveTeammates(agent);
        if (agents == null)
            return;
        int nTeam = agents.Count;
        for (int i = 0; i < nTeam; i++)
        {
            if (agents[i].GroupID == agent.GroupID)
            {
                if (flag && Time.realtimeSinceStartup - agents[i].AIController.m_InputData.hitgroundtime <= GameDefine.hero_stop_time)
                    continue;
                if (agents[i].AIController.m_InputData.targetAgent == null)
                {
                    agents[i].AIController.m_InputData.targetAgent = agent.AIController.m_InputData.targetAgent;
                    agents[i].AIController.m_InputData.needFindPath = true;
                    agents[i].AIController.m_InputData.needFindPath2 = true;
                    agents[i].AIController.m_InputData.targetPos = agent.AIController.m_InputData.targetAgent.Position;
                    if (agents[i].AIController.m_InputData.bFirstAppear)
                    {
                        agents[i].AIController.m_InputData.bFirstAppear = false;
                        agents[i].AIController.m_InputData.randomTime = UnityEngine.Random.Range(0f, 1f);
                        agents[i].AIController.m_InputData.bFirstAppearTime = Time.realtimeSinceStartup;
                        agents[i].AIController.m_InputData.randomAppearTime = agents[i].AIController.m_InputData.bFirstAppearTime;
                        agents[i].AIController.m_InputData.hasAppear = true;
                    }
                }
            }
        }
    }
}
