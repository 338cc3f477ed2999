/*
 * Turns player taps into orders for the player's side and keeps the combat selection state in
 * static fields. OnChangeDestination passes a tap to Move, which ends an expired all-fire, checks
 * CanControl, clears pending skills, then calls ChooseTarget. ChooseTarget raycasts the tap: the
 * first tap on an enemy makes the selected hero attack it through OnFire, and any other tap shows
 * a ground marker and walks the hero there. AllFire turns every live teammate onto the selected
 * hero's target, on a cooldown kept in allFireCDTime. OnDead plays sounds, regroups heroes, moves
 * the camera and spawns effects, and guide checks are polled through ui_info_manager timers.
 */
using UnityEngine;
using System.Collections.Generic;
using mud;
using mud.combat.agent;
using mud.game;
using mud.combat;
using mud.platform;

namespace mud
{
    public class CombatController
    {
        /// <summary>
        /// OutUI compares against this time and waits until at least 0.2 s have passed since it.
        /// </summary>
        public static float hitTime = 0;
        /// <summary>
        /// Set by the first tap on an enemy. While it is true, a second tap on an enemy falls
        /// through to a ground move. Any ground tap clears it.
        /// </summary>
        public static bool bHitEnemy = false;
        /// <summary>
        /// The currently selected hero. While it is null, DoSomething acts on every live sentinel,
        /// and ChooseTarget moves no one.
        /// </summary>
        private static IAgent controller = null;

        /// <summary>
        /// Time of the last successful AllFire, in realtimeSinceStartup. AllFire uses it for a 10 s
        /// cooldown, UpdateAllFireTime for a 5 s expiry and OutUI for a 15 s wait.
        /// </summary>
        private static float allFireCDTime = 0;
        /// <summary>
        /// Keeps OutUI from calling AllFireUI again while this flag stays true.
        /// </summary>
        private static bool bOutUI = false;
        private static bool gameStart = false;
        public static float gameStartTime = 0;
        public static bool gameEnd = false;
        /// <summary>
        /// 是否可以移动摄像机
        /// </summary>
        public static bool CanMoveCamera = true;
        /// <summary>
        /// Key of the target chosen by the last successful AllFire.
        /// </summary>
        public static ulong allfirekey = 0;
        /// <summary>
        /// Bit mask of the "Units" layer, so GetAgentByPosition only hits unit colliders.
        /// </summary>
        private static LayerMask mask_units = (1 << LayerMask.NameToLayer("Units"));
        /// <summary>
        /// Camera.main as read at static initialisation. GetAgentByPosition uses it to turn screen
        /// points into rays.
        /// </summary>
        private static Camera C = Camera.main;
        /// <summary>
        /// Set by HitGround and cleared by ReachTargetPosition. While it is set, ChooseTarget
        /// ignores taps entirely.
        /// </summary>
        private static bool ismate = false;
        /// <summary>
        /// True from a successful AllFire until UpdateAllFireTime clears it.
        /// </summary>
        private static bool bAllFire = false;
        /// <summary>
        /// Reused buffer for navmesh lookups. x holds the world x and y holds the world z of the
        /// point being tested.
        /// </summary>
        private static Vector2 findpos = Vector2.zero;

        /// <summary>
        /// Resets the selection and the start and end flags, and unregisters the guide timers.
        /// bHitEnemy, ismate and the all-fire fields are left as they are.
        /// </summary>
        public static void Clear()
        {
            controller = null;
            gameStart = false;
            gameEnd = false;
            completeNoobs();
             
        }
        /// <summary>
        /// Removes all four timer callbacks that regGuideTime and regNoobs1 to regNoobs3 can
        /// register.
        /// </summary>
        public static void completeNoobs()
        { 
            ui_info_manager.instance.removeTimeListen(MathDisance);
            ui_info_manager.instance.removeTimeListen(noobs1Disance);
            ui_info_manager.instance.removeTimeListen(noobs2Disance);
            ui_info_manager.instance.removeTimeListen(noobs3Disance);
        }

        public static bool GameStart
        {
            get { return gameStart; }
            // The timestamp is recorded on every assignment, including setting the flag to false.
            set { gameStart = value; gameStartTime = Time.realtimeSinceStartup; }
        }
        

        public static bool GameEnd
        {
            get { return gameEnd; }
            // Only setting the flag to true clears the mission paths.
            set { gameEnd = value; if (value) { MissionUtility.ClearPathWhenGameEnd(); } }
        }

        /// <summary>
        /// Read-only view of the selected hero. Only SetChooseRole and Clear change it.
        /// </summary>
        public static IAgent Controlller
        {
            get { return controller; }
        }

        /// <summary>
        /// 设置当前英雄
        /// </summary>
        /// <param name="agent"></param>
        public static void SetChooseRole(IAgent agent)
        {
            // A null or dead agent is ignored, and the current selection stays as it is.
            if (agent == null || agent.Dead) { return; }

            // The old hero's foot effect is switched off only when a different hero is chosen, so
            // reselecting the same hero keeps its ring on.
            if ( controller != null &&  agent.Key != controller.Key)
            {
                FooteffectManager.SetActive(controller.Key, false);
            }
            UIAllName.instance.targetOff(agent.Key);
            FooteffectManager.SetActive(agent.Key, true);
            FooteffectManager.ChooseHero(agent);
            controller = agent;
            if (Debug.isDebugBuild)
            {
                // In debug builds the debug tool follows the selected hero.
                DebugTool.Key = agent.Key;
            }
        }

        /// <summary>
        /// Switches off the name target and the foot effect of every live sentinel. It does not
        /// clear controller.
        /// </summary>
        public static void SetChooseRole()
        {
            IList<IAgent> teammates = MissionUtility.AliveSentinels;
            if (teammates == null) { return; }
            int cnt = teammates.Count;
            for (int i = 0; i < cnt; ++i)
            {
                UIAllName.instance.targetOff(teammates[i].Key);
                FooteffectManager.SetActive(teammates[i].Key, false);
            }

        }

        public static void ChangeCamera(IAgent agent)
        {
            if (agent == null || agent.Dead) { return; }
            // The camera follows the agent's dummy transform, and the key is stored alongside it.
            CameraController.Target = agent.dummyTransform;
            CameraController.TargetKey = agent.Key;
        }


        /// <summary>
        /// screenPos is used for the raycast that picks a unit, and destination is the world point
        /// used for ground moves.
        /// </summary>
        public static void OnChangeDestination(Vector3 screenPos, Vector3 destination)
        {
            Move(screenPos, destination);

        }

        /// <summary>
        /// Control needs a started, unfinished game with the camera free to move. Arena and
        /// battle-show missions never accept taps.
        /// </summary>
        public static bool CanControl()
        {
            if (!GameStart) { return false; }
            if (GameEnd) { return false; }
            if (!CanMoveCamera) { return false; }
            if (MissionManager.GetMissionType() == MissionType.ARENA || MissionManager.GetMissionType() == MissionType.BATTLESHOW) { return false; }
            return true;
        }

        /// <summary>
        /// Once more than 5 s have passed since AllFire, the follow flag of every live sentinel is
        /// dropped. This runs only when a tap arrives. For example, with AllFire at t=100, a tap at
        /// t=104 leaves the flag on and a tap at t=106 clears it.
        /// </summary>
        private static void UpdateAllFireTime()
        {
            if (Time.realtimeSinceStartup - allFireCDTime > 5 && bAllFire)
            {
                bAllFire = false;
                IList<IAgent> teammates = MissionUtility.AliveSentinels;
                if (teammates == null) { return; }
                int cnt = teammates.Count;
                for (int i = 0; i < cnt; ++i)
                {
                    IAgent agent = teammates[i];
                     agent.AIController.setbFollow(false);
                }

            }
        }

        private static void Move(Vector3 screenPos, Vector3 destination)
        {
            // The expiry check runs before CanControl, so an all-fire also ends on taps that are
            // otherwise rejected.
            UpdateAllFireTime();
            if (!CanControl()) { return; }
            DoSomething(destination);
            ChooseTarget(screenPos, destination);
        }

        /// <summary>
        /// A tap cancels a pending skill. It does this for the selected hero, or for every live
        /// sentinel when no hero is selected, and only for agents that can move by hand.
        /// </summary>
        private static void DoSomething(Vector3 destination)
        {
            if (controller != null)
            {
                if (controller.AIController.m_InputData.currentSkill != null && controller.CanManualMove)
                {
                    controller.AIController.m_InputData.currentSkill = null;
                }
            }
            else
            {
                IList<IAgent> teammates = MissionUtility.AliveSentinels;
                if (teammates == null) { return; }
                int cnt = teammates.Count;
                for (int i = 0; i < cnt; ++i)
                {
                    if (teammates[i].AIController.m_InputData.currentSkill != null && teammates[i].CanManualMove)
                    {
                        teammates[i].AIController.m_InputData.currentSkill = null;
                    }
                }
            }
        }


        /// <summary>
        /// Sends a MOVE interrupt only while the agent is inside its cast window or still
        /// channelling a continuous spell.
        /// </summary>
        private static void Interrupt(IAgent agent)
        {
            if (agent == null || agent.Dead) { return; }
            // CastingTime and SpellTime are treated as absolute end times on the
            // realtimeSinceStartup clock.
            bool bCasting = Time.realtimeSinceStartup <= agent.CastingTime;
            bool continuous = Time.realtimeSinceStartup <= agent.SpellTime && agent.CastingType == SpellCastingType.CONTINUOUS;
            if (bCasting || continuous)
            {
                InterruptEvent evt = new InterruptEvent();
                evt.broadcastType = BroadcastType.P2P;
                evt.eventType = mud.combat.EventType.INTERRUPT;
                evt.interruptType = InterruptType.MOVE;
                agent.OnEvent(evt);
            }
        }



        /// <summary>
        /// Puts the selected hero into AI attack mode on target. Teammates that have no live target
        /// are sent walking toward the target's position.
        /// </summary>
        private static void OnFire(IAgent target)
        {
            if (controller == null || controller.Dead) { return; }
            if (controller.CanManualMove)
            {
                Interrupt(controller);
                controller.AIController.bEnableAi = true;
                controller.AIController.setbFollow(true);
                controller.AIController.m_InputData.turnning = false;
                controller.ADOController.hasnotpath = false;
                controller.ADOController.Directing = true;
                // Stops the current movement so that the AI takes over from a standstill.
                controller.ADOController.Stop();

                if (target != null)
                {
                    controller.AIController.m_InputData.targetAgent = target;

                    IList<IAgent> teammates = MissionUtility.AliveSentinels;
                    // With no sentinel list, the method returns before the debug target is set.
                    if (teammates == null) { return; }
                    int cnt = teammates.Count;
                    for (int i = 0; i < cnt; ++i)
                    {
                        IAgent agent = teammates[i];
                        // The selected hero was already handled above, so it is skipped here.
                        if (controller != null && agent.AIController.Key == controller.Key ) 
                        { 
                            continue; 
                        }
                        // Teammates already fighting a live target keep it. Only idle ones are
                        // pulled toward the new target.
                        if (agent.AIController.m_InputData.targetAgent == null || agent.AIController.m_InputData.targetAgent.Dead)
                        {
                            agent.AIController.bEnableAi = true;
                            agent.ADOController.hasnotpath = false;
                            agent.ADOController.Directing = false;
                            List<Vector3> posList = new List<Vector3>();
                            posList.Add(target.Position);
                            CombatManager.OnMove(agent.Key, posList, true);
                        }
                    }
                    if (Debug.isDebugBuild && controller != null)
                    {
                        DebugTool.Target = target.Key;
                    }
                }
                else
                {
                    // A null target only clears the selected hero's target.
                    controller.AIController.m_InputData.targetAgent = null;
                    if (Debug.isDebugBuild && controller != null)
                    {
                        DebugTool.Target = 0;
                    }
                }
            }
        }
        /// <summary>
        /// 判断所以追随者是否停火
        /// </summary>
        /// <returns></returns>
        public static bool AllSentinelsIdle()
        {
            // True when no live sentinel holds a live target. An empty list gives true and a null
            // list gives false.
            IList<IAgent> teammates = MissionUtility.AliveSentinels;
            if (teammates == null) { return false; }
            int cnt = teammates.Count;
            for (int i = 0; i < cnt; ++i)
            {
                IAgent agent = teammates[i];
                if (agent.AIController.m_InputData.targetAgent != null && agent.AIController.m_InputData.targetAgent.Dead == false)
                {
                    return false;
                }
            }
            return true;
        }


        public static bool AllSentinelsIdle2()
        {
            // Same test as AllSentinelsIdle, but run over live scourges. ChooseTarget treats that
            // team as the enemy.
            IList<IAgent> teammates = MissionUtility.AliveScourges;
            if (teammates == null) { return false; }
            int cnt = teammates.Count;
            for (int i = 0; i < cnt; ++i)
            {
                IAgent agent = teammates[i];
                if (agent.AIController.m_InputData.targetAgent != null && agent.AIController.m_InputData.targetAgent.Dead == false)
                {
                    return false;
                }
            }
            return true;
        }

        private static void ResetPosition(BevInputData input)
        {

            // In auto mode with every sentinel idle, the input switches to the first reset mode.
            if (UIFight.instance.AutoFlag && AllSentinelsIdle())
            {


                input.bResetPos = true;
                input.bResetPos2 = false;
            }
        }

        /// <summary>
        /// 移动
        /// </summary>
        private static void Move(Vector3 destination, List<IAgent> agents)
        {
            // Puts each agent that can move by hand under direct control. It interrupts any cast,
            // drops the follow flag and target, turns the AI off, asks for a new path and sends
            // the move through CombatManager.OnMove.
            if (agents == null) { return; }
            int cnt = agents.Count;
            if (cnt <= 0) { return; }

            // Computed once before the loop. When any sentinel is fighting, short-range agents
            // (AttackRange below 15) also get bHitGround.
            bool idle = AllSentinelsIdle();

            for (int i = 0; i < cnt; ++i)
            {
                if (agents[i].CanManualMove && agents[i].AIController != null)
                {
                    Interrupt(agents[i]);
                    agents[i].AIController.setbFollow(false);
                    agents[i].AIController.m_InputData.targetAgent = null;
                    agents[i].AIController.m_InputData.targetPos = Vector3.zero;
                    agents[i].AIController.bEnableAi = false;
                    agents[i].AIController.m_InputData.turnning = false;
                    agents[i].ADOController.hasnotpath = false;
                    agents[i].ADOController.Directing = true;
                    agents[i].ADOController.isgoing = false;
                    agents[i].AIController.m_InputData.needFindPath2 = true;

                    if (!idle)
                    {
                        IMission mission = MissionManager.Mission;
                        // A missing mission returns from the whole method, so this agent and all
                        // later ones get no move order.
                        if (mission == null) { return; }
                        if (agents[i].AttackRange < 15)
                        { 
                            agents[i].AIController.m_InputData.bHitGround = true; 
                        }
                    }
                    List<Vector3> posList = new List<Vector3>();
                    posList.Add(destination);
                    CombatManager.OnMove(agents[i].AIController.m_InputData.key, posList,true);
                }
            }
        }

        public static  void AllFireUI(bool bOpen)
        {
        }

        public static void AllFireTimeOut()
        {
        }

        public static void OutUI()
        {
            // Calls AllFireUI(true) at most once per bOutUI cycle. It needs more than 15 s since
            // the last AllFire, an enemy selected by tap, and at least 0.2 s since hitTime.
            if ((Time.realtimeSinceStartup - allFireCDTime > 15) && bHitEnemy && (Time.realtimeSinceStartup - hitTime >= 0.2f) && !bOutUI)
            {
                AllFireUI(true);
                bOutUI = true;
            }
        }

        private static void ChooseTarget(Vector3 screenPos, Vector3 destination)
        {
            // Taps are ignored while ismate is set.
            if (ismate) { return; }
            IAgent hitAgent = GetAgentByPosition(screenPos);
            if (hitAgent != null)
            {
                IMission mission = MissionManager.Mission;
                if (mission == null) { return; }
                // In arena missions, and for taps on a friendly unit, nothing is attacked and the
                // tap falls through to a ground move.
                if (mission.missionType != MissionType.ARENA)
                {
                    if (hitAgent.TeamID == mission.Sentinels.TeamID)
                    {
                    }
                    else if (hitAgent.TeamID == mission.Scourges.TeamID)
                    {
                        UIFight.instance.noobs1_2End();
                       FooteffectManager.BindMonsterFootRing(hitAgent);
                       FooteffectManager.ChooseMonster(hitAgent);
                       // Taps on enemies alternate. The first one attacks and returns, and the
                       // next one clears bHitEnemy below and walks to the tapped point.
                       if (!bHitEnemy)
                       {
                           bHitEnemy = true;
                           OnFire(hitAgent);
                           return;
                       }
                    }
                }
            }

            // Ground branch: reached for empty ground, friendly units, arena taps and second enemy
            // taps.
            UIFight.instance.noobs3_1End();
            bHitEnemy = false;
            HitGroundEffectManager.Display(destination);

            // Only the selected hero is moved. With nothing selected, the ground marker still
            // shows but no one moves.
            List<IAgent> destAgents = new List<IAgent>();
            IList<IAgent> teammates = MissionUtility.AliveSentinels;
            if (teammates == null) { return; }

            if (controller != null)
            {
                destAgents.Add(controller);
            }

            if (destAgents.Count > 0)
            {
                Move(destination, destAgents);
            }
        }

        public static IAgent GetAgentByPosition(Vector3 position)
        {
            IAgent destAgent = null;
            RaycastHit info;
            // The ray comes from the main camera through the screen point, with unlimited range,
            // and hits only the Units layer. The hit collider must carry AgentBoxInfo, and a dead
            // agent gives null.
            if (Physics.Raycast(C.ScreenPointToRay(position), out info, float.PositiveInfinity, mask_units))
            {
                GameObject go = info.collider.gameObject;
                AgentBoxInfo abinfo = go.GetComponent<AgentBoxInfo>();
                if (abinfo != null)
                {
                    ulong key = abinfo.KEY;
                    destAgent = CombatManager.GetAgent(key);
                    if (destAgent != null && destAgent.Dead)
                    {
                        destAgent = null;
                    }
                }
            }
            return destAgent;

        }

        /// <summary>
        /// 计算所有阵营对象的目的地
        /// *************
        /// *           *
        /// *   *   *   *
        /// *           *
        /// *           *
        /// *   *   *   *
        /// *           *
        /// *************
        /// </summary>
        /// <param name="flag">默认是正角色</param>
        public static bool CalculatePositions(Vector3 pos, Vector3 from, IList<IAgent> agents, ref List<Vector3> posList, bool flag = true)
        {
            // Fills posList with one slot per agent on a ring around pos (flag true) or from (flag
            // false). The ring is oriented along from→pos, and slots alternate +a/−a.
            posList.Clear();
            int cnt = agents.Count;
            // Zero or one agent still yields exactly one point: the chosen centre.
            if (cnt <= 1)
            {
                if (flag)
                {
                    posList.Add(pos);
                }
                else
                {
                    posList.Add(from);
                }
                return true;
            }
            bool haspath = true;
            // The first agent's path finder tests every slot. If that agent is null, posList stays
            // empty and the method returns true.
            IAgent agent = agents[0];
            if (agent != null)
            {
                // Ring radius: 5 for two agents, 7 for three, 10 otherwise.
                float distance = 10;
                if (cnt == 2)
                {
                    distance = 5;
                }
                else if (cnt == 3)
                {
                    distance = 7;
                }
                Vector3 dir = pos - from;
                dir.Normalize();
                // This is integer division, so with 7 agents the step is 51, not 51.43.
                float angle = 360 / cnt;
                float a = 0;
                // Each pass adds a +a slot and a −a slot. For cnt=4 the angle is 90, so the slots
                // are ±45 then ±135. For cnt=3 the angle is 120, giving ±60 then +180, and the
                // method returns as soon as the third slot is added.
                for (int i = 0; i < (cnt + 1) / 2; ++i)
                {
                    if (i == 0)
                    {
                        a = angle / 2;
                    }
                    else
                    {
                        a += angle;
                    }
                    Vector3 dirNext = Quaternion.Euler(0, a, 0) * dir;
                    Vector3 p;
                    if (flag)
                    {
                        p = pos + dirNext * distance;
                    }
                    else
                    {
                        p = from + dirNext * distance;
                    }

                    findpos.x = p.x;
                    findpos.y = p.z;
                    // −1 means the point is off the navmesh. The slot then falls back to the
                    // centre and the result becomes false.
                    int num = agent.PathFinder.getTriangleNum(findpos);
                    if (num == -1)
                    {
                        if (flag)
                        {
                            p = pos;
                        }
                        else
                        {
                            p =from;
                        }
                        haspath = false;
                    }
                    posList.Add(p);
                    if (posList.Count == cnt)
                    {
                        return haspath;
                    }

                    dirNext = Quaternion.Euler(0, -a, 0) * dir;
                    if (flag)
                    {
                        p = pos + dirNext * distance;
                    }
                    else
                    {
                        p = from + dirNext * distance;
                    }


                    findpos.x = p.x;
                    findpos.y = p.z;
                    num = agent.PathFinder.getTriangleNum(findpos);
                    if (num == -1)
                    {                       
                        if (flag)
                        {
                            p = pos;
                        }
                        else
                        {
                            p = from;
                        }
                        haspath = false;
                    }                        
                    posList.Add(p);
                }
            }
            return haspath;
        }
        public static Vector3[] CalculatePositions(Vector3 position, Vector3 dir, int Count)
        {
            // Array form of the ring. It has no navmesh check and returns null when Count is zero
            // or less.
            if (Count <= 0) { return null; }
            Vector3[] posList = new Vector3[Count];
            if (Count <= 1)
            {
                posList[0] = position;
                return posList;
            }
            float distance = 10;
            if (Count == 2)
            {
                distance = 5;
            }
            else if (Count == 3)
            {
                distance = 7;
            }
            // dir is read as Euler angles, and only its yaw (y, in degrees) sets the forward
            // direction of the ring.
            Vector3 projectionForward = Quaternion.Euler(0, dir.y, 0) * Vector3.forward;
            float angle = 360 / Count;
            float a = 0;
            int sub = 0;
            for (int i = 0; i < (Count + 1) / 2; ++i)
            {
                if (i == 0)
                {
                    a = angle / 2;
                }
                else
                {
                    a += angle;
                }
                Vector3 dirNext = Quaternion.Euler(0, a, 0) * projectionForward;
                Vector3 p = position + dirNext * distance;
                posList[sub++] = p;
                if (sub == Count)
                {
                    return posList;
                }
                dirNext = Quaternion.Euler(0, -a, 0) * projectionForward;
                p = position + dirNext * distance;
                posList[sub++] = p;
            }
            return posList;
        }


        public static void OnDead(IAgent agent)
        {
            if (agent == null) { return; }
            // The death sound plays even after the game has ended. The later steps do not run once
            // it has.
            string name = agent.DeadSound;
            if (!string.IsNullOrEmpty(name))
            {
                PlayDeadSound(name);
            }
            if (GameEnd) {  return; }
            if (agent.Type == RoleType.MONSTER || agent.Type == RoleType.BOSS)
            {
                // A monster or boss death can regroup the heroes through ResetHeroPosition.
                ResetHeroPosition();
            }
            else if (agent.Type == RoleType.PLAYER && Controlller != null && Controlller.Key == agent.Key)
            {
                // When the selected player dies, the camera moves to the nearest teammate and that
                // teammate's UI slot index goes to UIFight.slotClick.
                IAgent teammate = MissionUtility.NearestTeammate(agent);
                if (teammate != null)
                {
                    CameraController.Target = teammate.dummyTransform;
                    CameraController.TargetKey = teammate.Key;
                    if (controller != null)
                    {
                        int index = MissionUtility.UIAgentIndex(teammate.Key);
                        if (index != -1)
                        {
                            UIFight.instance.slotClick(index, 0);
                        }
                    }

                }
            }
            // Enemy deaths spawn the gold-coin effect at the overhead slot.
            if (MissionUtility.IsEnemy(agent.TeamID))
            {
                Transform world = agent.combatSlot.Slot(SlotType.OVERHEAD);
                if (world != null)
                {
                    OnGoldCoinFX(world.position);
                }
            }
        }



        private static void OnGoldCoinFX(Vector3 position)
        {
           
            Transform fxTransfrom = CombatReflection.Reflect(FooteffectManager.FX_goldcoin);
            if (fxTransfrom != null)
            {
                fxTransfrom.position = position;
                fxTransfrom.rotation = Quaternion.identity;
                // Turning the object off and then on re-enables it so the effect starts again, and
                // it is despawned after 2 s.
                fxTransfrom.gameObject.SetActive(false);
                fxTransfrom.gameObject.SetActive(true);
                mud.utility.ResourceUtility.Despawn(fxTransfrom, 2f);
            }
            Transform soundTransfrom = CombatReflection.Reflect(FooteffectManager.S_goldcoin);
            if (soundTransfrom != null)
            {
                AudioManager.Play(soundTransfrom.audio);
            }
        }

        private static void PlayDeadSound(string name)
        {
            Transform soundTransfrom = CombatReflection.Reflect(name);
            if (soundTransfrom != null)
            {
                AudioManager.Play(soundTransfrom.audio);
            }
        }

        public static void ResetHeroPosition()
        {
            // Runs only in auto mode when no live scourge holds a live target. It sends every live
            // sentinel to a formation near the next waypoint.
            if (UIFight.instance.AutoFlag && CombatController.AllSentinelsIdle2())
            {
                IList<IAgent> teammates = MissionUtility.AliveSentinels;
                if (teammates == null) { return; }
                int cnt = teammates.Count;
                if (cnt < 1) { return; }
                IMission mission = MissionManager.Mission;
                if (mission == null) { return; }
                List<Vector3> path = new List<Vector3>();
                Vector3 end = MissionUtility.CalNextPosition(mission.waypointList, ref path);
                // A zero vector from CalNextPosition is treated as "no next waypoint".
                if (end == Vector3.zero) { return; }
                end.y = 0;
                Vector3 endClose = MissionUtility.NearestPosition(end);
                endClose.y = 0;
                List<Vector3> posList = new List<Vector3>();
                // With flag false, the ring is centred on endClose and oriented from endClose
                // toward end. It holds exactly cnt points as long as the first teammate is not
                // null, which keeps posList[i] in range.
                CalculatePositions(end, endClose, teammates, ref posList, false);
                for (int i = 0; i < cnt; ++i)
                {
                    // Only continuous spells are interrupted here. Plain casts are left to finish,
                    // unlike in Interrupt.
                    bool continuous = Time.realtimeSinceStartup <= teammates[i].SpellTime && teammates[i].CastingType == SpellCastingType.CONTINUOUS;
                    if (continuous)
                    {
                        InterruptEvent evt = new InterruptEvent();
                        evt.broadcastType = BroadcastType.P2P;
                        evt.eventType = mud.combat.EventType.INTERRUPT;
                        evt.interruptType = InterruptType.MOVE;
                        teammates[i].OnEvent(evt);
                        teammates[i].AIController.m_InputData.canMove = true;
                    }
                    // Switches the input from the first reset mode to the second, with the ring
                    // slot and endClose as targets.
                    teammates[i].AIController.m_InputData.bResetPos = false;
                    teammates[i].AIController.m_InputData.bResetPos2 = true;
                    teammates[i].AIController.m_InputData.targetPos = posList[i];
                    teammates[i].AIController.m_InputData.targetPos2 = posList[i];
                    teammates[i].AIController.m_InputData.targetPos3 = endClose;
                    teammates[i].AIController.m_InputData.needFindPath = true;
                    teammates[i].AIController.m_InputData.needFindPath2 = true;
                    teammates[i].ADOController.Directing = true;
                    teammates[i].ADOController.NeedADO = false;
                }
            }
        }

        public static void EnableAI(bool flag)
        {
            IList<IAgent> teammates = MissionUtility.AliveSentinels;
            if (teammates == null) { return; }
            for (int i = 0; i < teammates.Count; ++i)
            {
                // Disabling sets needStop and also halts each agent's current movement.
                teammates[i].AIController.needStop = !flag;
                if (flag == false)
                {
                    teammates[i].ADOController.Stop();
                }
            }
        }


        public static bool AllFire()
        {
            // Needs a selected hero with a live target and at least 10 s since the last all-fire.
            if (controller == null || controller.AIController.m_InputData.targetAgent == null || controller.AIController.m_InputData.targetAgent.Dead) { return false; }
            if (Time.realtimeSinceStartup - allFireCDTime < 10) { return false; }
            bAllFire = true;
            // The cooldown starts before the sentinel list is checked, so a null list still uses
            // up the cooldown and returns false.
            allFireCDTime = Time.realtimeSinceStartup;
            IList<IAgent> teammates = MissionUtility.AliveSentinels;
            if (teammates == null) { return false; }
            int cnt = teammates.Count;           
            IAgent target = controller.AIController.m_InputData.targetAgent;
            for (int i = 0; i < cnt; ++i)
            {
                IAgent agent = teammates[i];
                // Every live sentinel, the selected hero included, switches to the shared target
                // with AI on and the follow flag set.
                agent.AIController.bEnableAi = true;
                agent.AIController.m_InputData.targetAgent = target;
                agent.AIController.setbFollow(true);
                agent.ADOController.hasnotpath = false;
                agent.ADOController.Directing = true;
            }
            allfirekey = target.Key;
            UIAllName.instance.setTarget(target.Key, true);

            
            return true;
        }


        public static void HitGround()
        {
            ismate = true;
        }

        public static void ReachTargetPosition()
        {
            if (ismate==true)
            {
                ismate = false;
            }
        }

        public static void regGuideTime()
        {
            // Polls MathDisance every 0.1 s until it removes itself.
            ui_info_manager.instance.addTimeListen(MathDisance, 0.1f, true, true);
        }

        public static void  regNoobs1()
        {
            ui_info_manager.instance.addTimeListen(noobs1Disance, 0.1f, true, true);
        }

        public static void regNoobs2()
        {
            ui_info_manager.instance.addTimeListen(noobs2Disance, 0.1f, true, true);
        }

        public static void regNoobs3()
        {
            ui_info_manager.instance.addTimeListen(noobs3Disance, 0.1f, true, true);
        }
        /// <summary>
        /// Polls the first live sentinel of a NoobsGuide mission. Once its target is within 10
        /// units, it unregisters itself and starts the next guide step with that target. The cast
        /// requires the current mission to be a NoobsGuide.
        /// </summary>
        public static void noobs3Disance()
        {
            Debuger.LogError("noobs3Disance");
            IAgent agent = ((NoobsGuide)MissionManager.Mission).Sentinels.Alives[0];
            if (agent == null) { return; }
            IAgent target = agent.AIController.m_InputData.targetAgent;
            if (target != null)
            {
                float distance = Vector3.Distance(target.Position, agent.Position);
                if (distance <= 10)
                {
                     ui_info_manager.instance.removeTimeListen(noobs3Disance);
                    UIFight.instance.noobs2_3Start(target);
                }
            }
        }

        /// <summary>
        /// Same as noobs3Disance with the same 10-unit range, but it starts a different guide step.
        /// </summary>
        public static void noobs2Disance()
        {
            Debuger.LogError("noobs2Disance");
              IAgent agent = ((NoobsGuide)MissionManager.Mission).Sentinels.Alives[0];
            if (agent == null) { return; }
            IAgent target = agent.AIController.m_InputData.targetAgent;

            if (target != null)
            {
                float distance = Vector3.Distance(target.Position,agent.Position);
                if (distance <= 10)
                {
                    ui_info_manager.instance.removeTimeListen(noobs2Disance);
                    UIFight.instance.noobs2_1Start();
                }

            }
        }

        /// <summary>
        /// Uses the second live sentinel, at a range of 28 units.
        /// </summary>
        public static void noobs1Disance()
        {          
            IAgent agent = ((NoobsGuide)MissionManager.Mission).Sentinels.Alives[1];
            if (agent == null) { return;}
            IAgent target = agent.AIController.m_InputData.targetAgent;
            if (target != null)
            {
                float distance = Vector3.Distance(target.Position, agent.Position);
                if (distance <= 28)
                {
                    ui_info_manager.instance.removeTimeListen(noobs1Disance);
                    UIFight.instance.noobs1_1Start();
                }
            }
        }
        /// <summary>
        /// Requires a BattleShow mission. Once the first live sentinel is within 80 units of the
        /// agent named by the mission key, the timer is removed and UIFight.textStart(-3) is
        /// called.
        /// </summary>
        public static void MathDisance()
        {
           
            IAgent agent = CombatManager.GetAgent(((BattleShow)MissionManager.Mission).key);
            if (agent == null) { return; }
            IAgent mate = ((BattleShow)MissionManager.Mission).Sentinels.Alives[0];
            if (mate != null)
            {
                float distance = Vector3.Distance(mate.Position, agent.Position);
                if (distance <= 80)
                {
                    ui_info_manager.instance.removeTimeListen(MathDisance);
                    UIFight.instance.textStart(-3);
                }
            }

        }

    }
}
