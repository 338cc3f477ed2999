/*
 * Runs one game mission at a time from static state and drives its per-frame combat rules. Each
 * Create method first tears down the previous mission, fills a config, assigns a new mission
 * object and then hands it to Create, which wires the loading bar and resource pool before calling
 * the mission's OnCreate. Loading progress is relayed to the mission until it reaches 100. A
 * GameObject made in the static constructor supplies Update, which runs the throttled "all fire"
 * focus event, automatic buff pickup and periodic area damage. The all-fire state lives in static
 * fields shared by RandomAllFire, BeAllFired, EndAllFire and ResetAllFire, and is wiped through
 * ClearAllFireData.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud.combat.agent;

namespace mud
{
    public class MissionManager : MonoBehaviour
    {
        /// <summary>
        /// Holds the component created in the static constructor; its presence in the scene is what
        /// makes Unity call Update every frame.
        /// </summary>
        static MissionManager instance;
        /// <summary>
        /// The active mission, or null between Clear and the next Create; most static methods read
        /// it directly.
        /// </summary>
        static IMission mission;

        /// <summary>
        /// Accumulates roughly one unit per throttled RandomAllFire call while sentinels are
        /// engaged or an all-fire is running; it both delays the start (against randomNum) and
        /// times the end (against allFireTimeLength).
        /// </summary>
        static float allFireTime = 0f;
        public static float allFireTimeLength = 10f;
        /// <summary>
        /// True from the moment an all-fire target is chosen until ResetAllFire clears it.
        /// </summary>
        static bool allFireing = false;
        /// <summary>
        /// randomFlag makes randomNum be drawn once per cycle; ClearAllFireData clears it so the
        /// next cycle draws a fresh delay.
        /// </summary>
        static bool randomFlag = false;
        static int randomNum = 0;

        /// <summary>
        /// UI slot of the chosen sentinel, passed to UIFight to highlight and later unhighlight it;
        /// -1 means none.
        /// </summary>
        static int allFireIdx = -1;
        /// <summary>
        /// Sentinel that engaged scourges are redirected to chase; allFireTarget1 is the scourge
        /// sentinels chase, set only in arena missions.
        /// </summary>
        public static IAgent allFireTarget = null;
        public static IAgent allFireTarget1 = null;

        //调度
        static float updateSpan = 0f;
        static short updateIndex = 0;
        /// <summary>
        /// Time of the last RandomAllFire pass that got past the one-second throttle.
        /// </summary>
        static float fireSpanTime = 0f;
        /// <summary>
        /// Reused candidate buffer for CalProbability, cleared on each call so no list is allocated
        /// per pass.
        /// </summary>
        static List<IAgent> sListTmp = new List<IAgent>();

        public MissionManager()
        { }

        /// <summary>
        /// Runs once, on first use of any static member, creating the GameObject and component so
        /// Update ticks even before a mission exists.
        /// </summary>
        static MissionManager()
        {
            instance = new GameObject("MissionManager").AddComponent<MissionManager>();
        }

        /// <summary>
        /// Returns INVALID when no mission is active, so callers need not null-check Mission
        /// themselves.
        /// </summary>
        public static MissionType GetMissionType()
        {
            if (mission == null)
            {
                return MissionType.INVALID;
            }

            return mission.missionType;
        }

        /// <summary>
        /// Subscribed to the mission in Create and removed in Clear; it forwards the mission's own
        /// progress reports to the loading bar.
        /// </summary>
        static void OnUIProgressUpdateCallback(float progress)
        {
            UILoadingBar.instance.Progress(progress);
        }

        /// <summary>
        /// Subscribed to the loading bar in Create. Every report reaches the mission's OnLoading; a
        /// value of 100 or more also finishes loading, which unsubscribes this handler so later
        /// reports are ignored.
        /// </summary>
        static void OnUILoadingProgressCallback(float progress)
        {
            OnLoading(progress);

            if (progress >= 100f)
            {
                OnLoadingFinish();
            }
        }

        /// <summary>
        /// Requires mission to be assigned already, since every line after the bar setup
        /// dereferences it; each CreateX sets mission just before calling here. Returns whatever
        /// the mission's OnCreate returns.
        /// </summary>
        static bool Create(IMissionConfig config)
        {
            UILoadingBar.instance.setbarEnable(true);
            UILoadingBar.instance.setActive(true);

            // Unsubscribing later with a fresh delegate works because delegates to the same static
            // method compare equal.
            UILoadingBar.instance.progressCallback += new UILoadingBar.ProgressCallback(OnUILoadingProgressCallback);
            mission.OnUIProgressUpdateCallback += new UIProgressUpdateCallback(OnUIProgressUpdateCallback);

            // Recreates the resource pool that Clear destroys, so the new mission starts with its
            // own pool.
            mud.utility.ResourceUtility.CreateResourcePool(true);

            CameraController.SetCameraData(mission.missionType);
            return mission.OnCreate(config);
        }

        static void OnLoading(float progress)
        {
            mission.OnLoading(progress);
        }

        static void OnLoadingFinish()
        {    
            // Detaching here stops the loading bar from finishing the same mission twice if it
            // reports 100 again.
            UILoadingBar.instance.progressCallback -= new UILoadingBar.ProgressCallback(OnUILoadingProgressCallback);

            mission.OnLoadingFinish();
        }

        /// <summary>
        /// Clear runs first so the previous mission's callbacks, scene data and pool are released
        /// before the new one is wired up.
        /// </summary>
        public static bool CreateHome()
        {
            Clear();

            HomeConfig config = new HomeConfig();
            mission = new Home();
            return Create(config);
        }

        /// <summary>
        /// diff and id are passed through unchanged; their meaning is left to the Battle mission's
        /// OnCreate.
        /// </summary>
        public static bool CreateBattle(int id, int diff, List<hero.heroinfo> heros)
        {
            Clear();

            BattleConfig config = new BattleConfig();
            config.id = id;
            config.diff = diff;
            config.heros = heros;
            mission = new Battle();
            return Create(config);
        }

        public static bool CreateArena(int id, int diff, List<hero.heroinfo> sentinels, List<hero.heroinfo> scourges)
        {
            Clear();

            ArenaConfig config = new ArenaConfig();
            config.id = id;
            config.diff = diff;
            config.sentinels = sentinels;
            config.scourges = scourges;
            mission = new Arena();
            return Create(config);
        }

        /// <summary>
        /// Like CreateArena, plus per-side HP lists so both teams can start from stored health
        /// rather than full.
        /// </summary>
        public static bool CreateExpedition(int id, int diff, List<hero.heroinfo> sentinels, List<hero.heroinfo> scourges, List<common.gherohp> sentinelsHP, List<common.gherohp> scourgesHP)
        {
            Clear();

            ExpeditionConfig config = new ExpeditionConfig();
            config.id = id;
            config.diff = diff;
            config.sentinels = sentinels;
            config.scourges = scourges;
            config.sentinelsHP = sentinelsHP;
            config.scourgesHP = scourgesHP;
            mission = new Expedition();
            return Create(config);
        }

        /// <summary>
        /// Same as CreateExpedition with the mine cart info added to the config.
        /// </summary>
        public static bool CreateMine(int id, int diff, List<hero.heroinfo> sentinels, List<hero.heroinfo> scourges, List<common.gherohp> sentinelsHP, List<common.gherohp> scourgesHP, mine.gminecar carinfo)
        {
            Clear();

            MineConfig config = new MineConfig();
            config.id = id;
            config.diff = diff;
            config.sentinels = sentinels;
            config.scourges = scourges;
            config.sentinelsHP = sentinelsHP;
            config.scourgesHP = scourgesHP;
            config.mine = carinfo;

            mission = new Mine();
            return Create(config);
        }
 

		/// <summary>
		/// Takes hero ids as plain ints rather than hero info records; index is stored on the
		/// config for BattleShow.
		/// </summary>
		public static bool CreateBattleShow(int id, int diff, int index,List<int> heros)
			
		{ 

			Clear();

            BattleShowConfig config = new BattleShowConfig();
			config.id = id;
			config.diff = diff;
			config.index= index;
			config.heros = heros;
			mission = new BattleShow();
			return Create( config ); 
		}

        /// <summary>
        /// guideLevel is stored on the config; note that NOOBSGUIDE missions never start a random
        /// all-fire in RandomAllFire.
        /// </summary>
        public static bool CreateNoobsGuide(int id, int diff, int guideLevel , List<int> heros)

        {
            Clear();

            NoobsGuideConfig config = new NoobsGuideConfig();
            config.id = id;
            config.diff = diff;
            config.guideLevel = guideLevel;
            config.heros = heros;
            mission = new NoobsGuide();

            return Create(config);
            
        }

        public static bool CreateHiddenBatle(int id, int diff, List<hero.heroinfo> heros)

        {
            Clear();

            HiddenBattleConfig config = new HiddenBattleConfig();
            config.id = id;
            config.diff = diff;
            config.heros = heros;
            mission = new HiddenBattle();

           return Create( config );
        }

        /// <summary>
        /// Ignored when no mission is active.
        /// </summary>
        public static void OnFinishGuide()
        {
            if(mission != null)
            {
                mission.OnFinishGuide();
            }
        }

        /// <summary>
        /// Forwards straight to the active mission, so it expects a mission to exist.
        /// </summary>
        public static void OnDead(IAgent agent, bool reincarnate)
        {
            mission.OnDead(agent, reincarnate);
        }

        /// <summary>
        /// Does nothing when no mission is active. Otherwise it clears the loaded scene, removes
        /// screen gray, detaches the progress relay, lets the mission clean up, drops it, then
        /// destroys the resource pool that Create made.
        /// </summary>
        public static void Clear()
        {
            if (mission != null)
            {
                global::load_scene.instance.Clear();
                MissionUtility.DisableScreenGray();
                mission.OnUIProgressUpdateCallback -= new UIProgressUpdateCallback(OnUIProgressUpdateCallback);
                mission.OnClear();
                mission = null;

                mud.utility.ResourceUtility.DestoryResourcePool();
            }
        }

        public static IMission Mission
        {
            get
            {
                return mission;
            }
        }

        /// <summary>
        /// Returns every all-fire field to its idle value, including randomFlag, so the next cycle
        /// draws a new random delay.
        /// </summary>
        public static void ClearAllFireData()
        {
            allFireing = false;
            allFireTime = 0f;
            randomFlag = false;
            //调度
            updateSpan = 0f;
            updateIndex = 0;
            allFireIdx = -1;
            allFireTarget = null;
            allFireTarget1 = null;
        }

        /// <summary>
        /// The UI highlight, tip and first ring are turned off only when a first target exists, and
        /// the second ring only when allFireTarget1 exists; the data is cleared in every case.
        /// </summary>
        public static void ResetAllFire()
        {
            if (allFireTarget != null)
            {
                UIFight.instance.setJiHuoTarget(allFireIdx, false);
                UIFight.instance.setTipShow(ui_info_manager.instance.stringList[221], false);
                FooteffectManager.SetActiveFireRing(false);
            }

            if (allFireTarget1 != null)
            {
                FooteffectManager.SetActiveFireRing1(false);
            }

            ClearAllFireData();
        }

        /// <summary>
        /// Returns true when RandomAllFire should stop this pass because the all-fire ended or the
        /// game is over. Checks run in order: game end, first target released from its ring, second
        /// target released, then all sentinels idle during an all-fire.
        /// </summary>
        static bool EndAllFire()
        {
            if (CombatController.GameEnd)
            {
                ResetAllFire();
                return true;
            }
            
            if (allFireTarget != null)
            {
                // The ring method reports true when the target at this position is released from
                // the lock ring; only then are scourge pursuits cancelled.
                bool one = FooteffectManager.UnLockAllFireRing(allFireTarget.Position);

                if (one)
                {
                    for (int i = 0; i < mission.Scourges.Alives.Count; i++)
                    {
                        IAgent agent1 = mission.Scourges.Alives[i];

                        if (agent1.AIController.m_InputData.targetAgent != null)
                        {
                            agent1.AIController.setbFollow(false);

                            // Engaged scourges lose both target and position, so they must pick a
                            // new target afterwards rather than keep chasing the freed sentinel.
                            agent1.AIController.m_InputData.targetAgent = null;
                            agent1.AIController.m_InputData.targetPos = Vector3.zero;
                        }
                    }

                    // Stamps the freed sentinel with the current time as its safe time; its AI
                    // reads it elsewhere.
                    allFireTarget.AIController.m_InputData.safeTime = Time.realtimeSinceStartup;
                    ResetAllFire();

                    return true;
                }
            }

            if (allFireTarget1 != null)
            {
                bool two = FooteffectManager.UnLockAllFireRing(allFireTarget1.Position);
                if (two)
                {
                    // For the second target only the follow flag is dropped and true is returned;
                    // targets and all-fire data are left as they are.
                    for (int i = 0; i < mission.Sentinels.Alives.Count; i++)
                    {
                        IAgent agent1 = mission.Sentinels.Alives[i];

                        if (agent1.AIController.m_InputData.targetAgent != null)
                        {
                            agent1.AIController.setbFollow(false);
                        }
                    }

                    return true;
                }
            }

            if (allFireing && CombatController.AllSentinelsIdle2())
            {
                ResetAllFire();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks one agent from sList, weighted by AllFireProbability, or returns null. Outside
        /// arena, candidates are agents within 30 units of the first live target that is within 8
        /// units of its attacker; in arena every agent is a candidate. At least two candidates and
        /// a positive weight sum are required.
        /// </summary>
        static IAgent CalProbability(IList<IAgent> sList)
        {
            bool nearby = false;
            Vector3 posV = Vector3.zero;
            IAgent agent;

            // Finds an anchor: the first agent whose live target is within 8 units (64 squared).
            // The target's position becomes the centre for the candidate search.
            if (mission.missionType != MissionType.ARENA)
            {
                for (int i = 0; i < sList.Count; i++)
                {
                    agent = sList[i];
                    if (agent.AIController.m_InputData.targetAgent != null && !agent.AIController.m_InputData.targetAgent.Dead)
                    {
                        posV = agent.AIController.m_InputData.targetAgent.Position;
                        Vector3 vv = agent.Position - posV;

                        if (vv.sqrMagnitude <= 64f)
                        {
                            nearby = true;
                            break;
                        }
                    }
                }
            }

            sListTmp.Clear();
            int sum = 0;

            for (int i = 0; i < sList.Count; i++)
            {
                if (mission.missionType != MissionType.ARENA)
                {
                    if (!nearby)
                    {
                        // Without an anchor no agent qualifies outside arena, so the list stays
                        // empty and null is returned.
                        break;
                    }

                    Vector3 v = posV - sList[i].Position;
                    float tt = v.sqrMagnitude;
                    // 900 is 30 units squared, so only agents clustered around the fight are
                    // considered.
                    if (nearby && tt <= 900f)
                    {
                        sListTmp.Add(sList[i]);
                        sum += sList[i].AllFireProbability;
                    }
                }
                else
                {
                    sListTmp.Add(sList[i]);
                    sum += sList[i].AllFireProbability;
                }
            }

            if (sum <= 0 || sListTmp.Count < 2)
            {
                return null;
            }

            // Random.Range with ints excludes the upper bound, giving 0 to sum-1. Example: weights
            // 3, 5, 2 sum to 10; a roll of 6 fails against 3, passes against 8, and picks the
            // second agent.
            int probability = UnityEngine.Random.Range(0, sum);
            int temp = 0;
           
            for (int i = 0; i < sListTmp.Count; i++)
            {
                temp += sListTmp[i].AllFireProbability;

                if (probability < temp)
                {
                    return sListTmp[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Called from Update every frame but does work at most once per second. It ends a running
        /// all-fire when EndAllFire says so, accumulates time while sentinels are engaged, starts a
        /// new all-fire once the random delay is exceeded, and ends it after allFireTimeLength.
        /// </summary>
        public static void RandomAllFire()
        {
            if (mission == null)
            {
                return;
            }

            if (Time.realtimeSinceStartup - fireSpanTime < 1f)
                return;
            fireSpanTime = Time.realtimeSinceStartup;

            if (EndAllFire())
            {
                return;
            }

            //龙域大乱斗增加暴走随机延迟。
            if (!randomFlag)
            {
                randomFlag = true;
                // Integer Range excludes 13, so the delay is 10, 11 or 12 units of allFireTime.
                randomNum = UnityEngine.Random.Range(10, 13);
            }

            bool hasTarget = false;
            for(int i=0;i<mission.Sentinels.Alives.Count;++i)
            {
                IAgent agent = mission.Sentinels.Alives[i];
                if (agent.AIController.m_InputData.targetAgent != null)
                {
                    hasTarget = true;
                    break;
                }
            }

            if (hasTarget || allFireing)
            {
                // One is added per throttled pass plus that frame's deltaTime. Example: randomNum
                // 11 and deltaTime 0.02, eleven passes give 11.22, which exceeds 11 and allows a
                // start.
                allFireTime += Time.deltaTime + 1f;
            }

           

            IAgent tAgent = null;
            // Starts only outside the guide mission, once the delay is exceeded, and never while
            // an all-fire is already running.
            if ( mission.missionType != MissionType.NOOBSGUIDE && allFireTime > randomNum && !allFireing)
            {
                tAgent = null;

                int num = 0;
                for (int i = 0; i < mission.Scourges.Alives.Count; i++)
                {
                    tAgent = mission.Scourges.Alives[i];
                    if (tAgent.AIController.m_InputData.targetAgent != null)
                    {
                        num++;

                        // Stops counting at three engaged scourges; fewer than three means the
                        // fight is too small and the pass ends.
                        if (num >= 3)
                        {
                            break;
                        }
                    }
                }

                if (num < 3)
                {
                    return;
                }

                num = mission.Sentinels.Alives.Count;
                if (num <= 0)
                {
                    return;
                }

                IAgent agent1 = CalProbability(mission.Sentinels.Alives);
                if (agent1 == null)
                {
                    return;
                }

                // The UI slot is looked up from the agent key, so the highlight matches the chosen
                // sentinel even when it is not first in the list.
                allFireIdx = MissionUtility.UIAgentIndex(agent1.Key);
                
                allFireTarget = agent1;
                allFireing = true;
                allFireTime = 0f;
                UIFight.instance.setTipShow(ui_info_manager.instance.stringList[220], true);
                UIFight.instance.setJiHuoTarget(allFireIdx, true);
                FooteffectManager.CreateAllFireRing(agent1.transform.position);

                UIAllName.instance.setTarget(agent1.Key, false);

                // Only scourges that already have a target are redirected; idle ones are left
                // alone.
                for (int i = 0; i < mission.Scourges.Alives.Count; i++)
                {
                    IAgent agent2 = mission.Scourges.Alives[i];

                    if (agent2.AIController.m_InputData.targetAgent != null)
                    {
                        agent2.AIController.m_InputData.targetAgent = agent1;
                        agent2.AIController.setbFollow(true);
                    }
                }

                // In arena a second target is chosen among scourges for engaged sentinels to
                // chase. If none is found the pass returns with the first all-fire still active.
                if (mission.missionType == MissionType.ARENA)
                {
                    num = mission.Scourges.Alives.Count;
                    if (num <= 0)
                    {
                        return;
                    }
                    allFireTarget1 = CalProbability(mission.Scourges.Alives);
                    if (allFireTarget1 == null)
                    {
                        return;
                    }
                    FooteffectManager.CreateAllFireRing1(allFireTarget1.transform.position);

                    UIAllName.instance.setTarget(allFireTarget1.Key, false);
                    for (int i = 0; i < mission.Sentinels.Alives.Count; i++)
                    {
                        IAgent agent2 = mission.Sentinels.Alives[i];

                        if (agent2.AIController.m_InputData.targetAgent != null)
                        {
                            agent2.AIController.m_InputData.targetAgent = allFireTarget1;
                            agent2.AIController.setbFollow(true);
                        }
                    }
                }
            }

            // allFireTime was reset to 0 at the start, so the end comes ten passes later. Example:
            // ten increments of 1.016 give 10.16, which exceeds 10.
            if (allFireTime > allFireTimeLength && allFireing)
            { // 结束暴走
                for (int i = 0; i < mission.Scourges.Alives.Count; i++)
                {
                    IAgent agent2 = mission.Scourges.Alives[i];

                    if (agent2.AIController.m_InputData.targetAgent != null)
                    {
                        agent2.AIController.setbFollow(false);
                    }
                }

                if (mission.missionType == MissionType.ARENA)
                {
                    for (int i = 0; i < mission.Sentinels.Alives.Count; i++)
                    {
                        IAgent agent2 = mission.Sentinels.Alives[i];

                        if (agent2.AIController.m_InputData.targetAgent != null)
                        {
                            agent2.AIController.setbFollow(false);
                        }
                    }
                }

                ResetAllFire();
            }


        }

        /// <summary>
        /// Removes only the first buff with a matching id; duplicates stay and unknown ids are
        /// ignored.
        /// </summary>
        public static void DeleteBuf(int id)
        {
            if (mission == null)
            {
                return;
            }

            List<BufInfo> bufInfoList = mission.bufInfoList;

            for (int i = 0; i < bufInfoList.Count; i++)
            {
                if (bufInfoList[i].bufID == id)
                {
                    bufInfoList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Zero means no pickup is pending; any other value is the time a pending pickup was
        /// scheduled.
        /// </summary>
        static float autoPickSpanTime = 0f;
        /// <summary>
        /// Works in two passes. When fewer than two buffs are held and an effect waits, it stamps
        /// the time; more than a second later it moves the oldest waiting effect into the held
        /// list. Example: stamped at 5.0, the pickup happens on the first frame after 6.0.
        /// </summary>
        static void AutoPickUpBuf()
        {
            if (mission == null)
            {
                return;
            }

            List<BufInfo> infos = mission.bufInfoList;
            List<BufEffectInfo> bufEffs = mission.bufEffectInfoList;
            if (infos == null || bufEffs == null)
            {
                return;
            }

            float tt = UnityEngine.Time.realtimeSinceStartup;
            if (Mathf.Approximately(autoPickSpanTime, 0f))
            {
                if (infos.Count < 2 && bufEffs.Count > 0)
                {
                    autoPickSpanTime = tt;
                }
            }
            else if (tt - autoPickSpanTime > 1f)
            {
                autoPickSpanTime = 0f;
                // The waiting list may have emptied during the delay; the timer is already reset,
                // so a new stamp can start later.
                if (bufEffs.Count == 0)
                {
                    return;
                }

                BufEffectInfo bufEffInfo = bufEffs[0];
                BufInfo info = new BufInfo();
                info.bufID = bufEffInfo.bufID;
                infos.Add(info);

                UIFight.instance.getBuff(info.bufID, bufEffInfo.tf);
                // The effect's transform goes to the UI first and is only then returned to the
                // pool.
                mud.utility.ResourceUtility.Despawn(bufEffInfo.tf);

                bufEffs.RemoveAt(0);
            }
        }

        /// <summary>
        /// areaSpanTime limits area damage to one pass every 1.5 seconds; findpos and e are reused
        /// so no objects are allocated per pass.
        /// </summary>
        static float areaSpanTime = 0f;
        static Vector2 findpos = Vector2.zero;
        static mud.combat.DamageEvent e = new mud.combat.DamageEvent();
        /// <summary>
        /// Applies zone damage to each alive sentinel standing in a configured area. Ground
        /// position is taken as x and z, and the area index returned by reference is looked up as a
        /// string key in common_dict.
        /// </summary>
        static void UpdateArea()
        {
            if (mission == null || mission.Sentinels == null)
                return;

            if (!AreaData.instance.hasArea())
                return;

            float tt = Time.realtimeSinceStartup;
            if (tt - areaSpanTime < 1.5f)
                return;
            areaSpanTime = tt;

            for (int i = 0; i < mission.Sentinels.Alives.Count; ++i)
            {
                IAgent agent = mission.Sentinels.Alives[i];
                int index = -1;
                findpos.x = agent.Position.x;
                findpos.y = agent.Position.z;
                // A result of -1 means the position is outside every area, so no damage is
                // applied.
                int num = AreaFind.getTriangleNum(findpos, ref index);
                if (num != -1)
                {
                    string key = index.ToString();
                    if (ConfigManager.common_dict.ContainsKey(key))
                    {
                        // The first value of the entry is the damage and is sent as a negative
                        // value. Example: index 7 with an entry starting at 50 sends value -50 for
                        // that agent.
                        int damage = ConfigManager.common_dict[key][0];

                        e.eventType = mud.combat.EventType.DAMAGE;
                        e.critical = false;
                        e.miss = false;
                        e.value = -damage;
                        // Attacker 0 marks damage that comes from the area itself rather than from
                        // an agent.
                        e.attacker = 0;
                        e.attackee = agent.Key;
                        mud.combat.CombatManager.OnUIEvent(agent.Key, e);
                    }
                }
            }
        }


        void Update()
        {
            if (mission != null && mission.missionType == MissionType.HOME)
            { // home没有采用mission级的ui/怪物管理，因此mission.m_Foes是空引用
                return;
            }

            // Order matters only loosely: each routine has its own timer and returns early when no
            // mission is active.
            RandomAllFire();

            AutoPickUpBuf();

            UpdateArea();
        }

        /// <summary>
        /// Forces an all-fire on the first alive sentinel without the delay or probability checks,
        /// sets the same state RandomAllFire sets, points the camera at it, and returns a point for
        /// it to run to. Returns zero when no mission is active or no sentinel is alive.
        /// </summary>
        public static Vector3 BeAllFired()
        {
            if (mission == null)
            {
                return Vector3.zero;
            }

            int num = mission.Sentinels.Alives.Count;
            if (num <= 0)
            {
                return Vector3.zero;
            }

            // The slot is fixed at 0 here rather than looked up, matching the agent taken from
            // index 0.
            allFireIdx = 0;
            IAgent target = mission.Sentinels.Alives[allFireIdx];
            allFireTarget = target;
            allFireing = true;
            allFireTime = 0f;
            UIFight.instance.setTipShow(ui_info_manager.instance.stringList[220], true);
            UIFight.instance.setJiHuoTarget(allFireIdx, true);
            FooteffectManager.CreateAllFireRing(target.transform.position);

            UIAllName.instance.setTarget(target.Key, false);

            CombatController.ChangeCamera(target);
            CombatController.SetChooseRole(target);

            for (int i = 0; i < mission.Scourges.Alives.Count; i++)
            {
                IAgent agent2 = mission.Scourges.Alives[i];

                if (agent2.AIController.m_InputData.targetAgent != null)
                {
                    agent2.AIController.m_InputData.targetAgent = target;
                    agent2.AIController.setbFollow(true);
                }
            }

            return CalEscapePoint(target);
        }

        /// <summary>
        /// Casts rays from the four screen corners onto the Terrain layer, in the order
        /// bottom-left, bottom-right, top-right, top-left. For each hit, it takes the point 22
        /// units from the target toward that corner on the ground plane and returns the first such
        /// point the target's path finder accepts.
        /// </summary>
        static Vector3 CalEscapePoint(IAgent target)
        {
            Vector3 riskyPos = Vector3.zero;
            if (target == null || mission == null)
            {
                return riskyPos;
            }

            List<Vector2> screenPosL = new List<Vector2>();
            screenPosL.Add(new Vector2(0, 0));
            screenPosL.Add(new Vector2(Screen.width, 0));
            screenPosL.Add(new Vector2(Screen.width, Screen.height));
            screenPosL.Add(new Vector2(0, Screen.height));

            List<Vector3> temp = new List<Vector3>();
            for (int i = 0; i < screenPosL.Count; i++)
            {
                LayerMask mask = 1 << LayerMask.NameToLayer("Terrain");
                RaycastHit hit = new RaycastHit();

                if(Physics.Raycast(Camera.main.ScreenPointToRay(screenPosL[i]), out hit, Mathf.Infinity, mask))
                {
                    Vector3 firePos = hit.point;
                    Vector3 dir = firePos - target.Position;
                    // Zeroing y before normalising keeps the escape point level with the target.
                    // Example: target at (0,0,0) and a hit at (10,3,0) give direction (1,0,0) and
                    // point (22,0,0).
                    dir.y = 0;
                    dir.Normalize();

                    riskyPos = target.Position + dir * 22;

                    int num = target.PathFinder.getTriangleNum(new Vector2(riskyPos.x, riskyPos.z));
                    // A negative triangle number means the point is off the navigable area, so the
                    // next corner is tried.
                    if (num >= 0)
                    {
                        break;
                    }
                }
            }
            // If no point is accepted this returns the last one computed, or zero when no ray hit
            // the terrain.
            return riskyPos;
        }
    }
}
