/*
 * Runs a scripted battle show on a dungeon map. OnCreate sends each monster-map entry down one of
 * two paths: an entry whose id is in the config's player list becomes a sentinel PLAYER unit,
 * stored in orderedPlayers at that list position, and every other entry becomes a scourge unit in
 * units. LoadAsync preloads audio, effects, the scene and the collected prefabs, then Load spawns
 * the ordered players first and the non-refresh monsters after them. Boss agents get full EP and a
 * battle-show AI tree, and their Key is kept in key. Refresh, end detection and cleanup follow the
 * same camp counting as a regular battle, but the result goes to the UI's battle-show ending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud;
using mud.misc;
using mud.network;
using mud.network.codec;
using mud.combat;
using mud.combat.p2pmanagerN;
using mud.combat.attribute;
using mud.combat.agent;
using mud.combat.ai.btnode;
using mud.combat.ai.bt;
using mud.combat.ai.fsm;
using mud.pathfinding;
using mud.utility;

namespace mud
{
    public class BattleShow : IMission
    {
        // const              


        private const int sentinelTeamID = 1;
        private const int scourgeTeamID = 10000;
        
        /// <summary>
        /// Equals 25 squared.
        /// </summary>
        private const float refreshRadius = 625f;

        /// <summary>
        /// Pacing of the hero entrance in OnLoadingFinishAsync, in seconds.
        /// </summary>
        private const float spawnParticleDelay = 0.1f;
        private const float spawnHeroDelay = 0.1f;
        private const float spawnHeroDelay2 = 1f;

        // const


        private BattleShowCamp sentinels;
        /// <summary>
        /// The camps count Total from registration and summons, and Dead from OnDead; OnDead
        /// compares them with Count to find the end.
        /// </summary>
        private BattleShowCamp scourges;

        private UIProgressUpdateCallback progressUpdateCallback;

        // instance
        private List<BufInfo> bufIDList;
        private List<BufEffectInfo> bufEffectList;

        private int id;
        private string scene;
        private List<string> prefabs;
        /// <summary>
        /// Only scourge units are kept here: matched players go to orderedPlayers instead. Load and
        /// RefreshMonster remove each unit as they spawn it.
        /// </summary>
        private List<Unit> units;
        /// <summary>
        /// Indexed like players, so the agents spawn in the order of the config's id list.
        /// </summary>
        private Unit[] orderedPlayers; // ordered
        /// <summary>
        /// Spawn points still waiting to fire; RefreshMonster removes each one when it triggers.
        /// </summary>
        private List<SpawnPoint> scourgesSpawnPoints;

        /// <summary>
        /// True while RefreshMonster is registered on the slow-logic update, so OnClear pops it
        /// only when needed.
        /// </summary>
        private bool refresh;

        /// <summary>
        /// Copied from the config in OnCreate.
        /// </summary>
        private int index; // use for record miss position(guide fuben)
        // instance
        private List<int> players;
        // instance

        public ulong key;


        // Construction

        public BattleShow()
        {
            missionType = MissionType.BATTLESHOW;
            missionState = MissionState.INVALID;

            sentinels = new BattleShowCamp();
            scourges = new BattleShowCamp();
            sentinels.TeamID = sentinelTeamID;
            scourges.TeamID = scourgeTeamID;

            id = 0;
            scene = null;
            prefabs = new List<string>();
            units = new List<Unit>();
            scourgesSpawnPoints = new List<SpawnPoint>();

            refresh = false;

            bufIDList = new List<BufInfo>();
            bufEffectList = new List<BufEffectInfo>();
        }

        // Public Interface

        public override bool OnCreate(IMissionConfig config)
        {
            // The state is set before validation, so a create that fails stays in LOADINGSTART.
            missionState = MissionState.LOADINGSTART;

            // The explicit cast throws for a config of another type; only null reaches the check
            // below.
            BattleShowConfig c = (BattleShowConfig)config;

            if (c == null || c.heros == null || !ConfigManager.fuben_dict.ContainsKey(c.id))
            {
                return false;
            }

            FUBEN_ALL conf = ConfigManager.fuben_dict[c.id];

            if (conf == null || conf.info == null || conf.mapping_info == null)
            {
                Debuger.Log("Scene config has error [scene id : " + c.id + "]");
                return false;
            }

            if (!conf.mapping_info.ContainsKey(c.diff))
            {
                Debuger.Log("Scene config don't has this diff [scene id : " + c.id + "]");
                return false;
            }

            // common
            id = conf.info.id;
            scene = conf.info.sencename;
            // index is stored without being used by the code in this class.
            index = c.index;

            // monster
            players = c.heros;
            key = 0;
            // One slot per listed id. A slot whose id matches no monster entry stays null.
            orderedPlayers = new Unit[players.Count];
            // Spawn points are copied so that the removals in RefreshMonster leave the config data
            // unchanged.
            if (conf.mapping_info[c.diff].spawnPoints != null)
            {
                for (int i = 0, imax = conf.mapping_info[c.diff].spawnPoints.Count; i < imax; i++)
                {
                    scourgesSpawnPoints.Add(conf.mapping_info[c.diff].spawnPoints[i]);
                }
            }

            // Both the players and the enemies come from the monster map; no separate hero list is
            // registered here.
            if (!Register(conf.mapping_info[c.diff].monster_map))
            {
                Debuger.Log("register monster error!");
                return false;
            }

            // miscellaneous  
            MissionUtility.CreateWayPoint(conf.mapping_info[c.diff].wayPoints);

            // Loading continues in a coroutine, so OnCreate returns while the state is still
            // LOADING.
            CoroutineUtility.Instance.StartCoroutine(LoadAsync());

            missionState = MissionState.LOADING;

            // HomeManager.bfirstLogin is set only after a create that succeeds.
            HomeManager.bfirstLogin = true;
            return true;
        }

        public override bool OnLoading(float progress)
        {
            return true;
        }

        public override bool OnLoadingFinish()
        {
            // add  
            CameraController.Enable = true;
            missionState = MissionState.LOADINGEND;
            // The handler is attached before SmoothDown is set, so it is in place when the
            // camera's smooth-down reports completion.
            CameraController.OnSmoothDownComplete += OnLoadingFinish;
            CameraController.SmoothDown = true;

            CombatController.GameStart = false;
            UIFight.instance.AutoFlag = false;
            InputController.InitData();

            // The state passes through START to UPDATE within this one call.
            missionState = MissionState.START;

            BGMManager.CreateBattle(id);

            missionState = MissionState.UPDATE;

            return true;
        }

        public override void OnSpawn(IAgent agent)
        {
            if (agent == null)
            {
                return;
            }

            switch (agent.TeamID)
            {
                case sentinelTeamID:
                    {
                        sentinels.OnSpawn(agent);

                        // record
                        if (agent.Type == RoleType.SUMMON)
                        {
                            sentinels.Total += 1;
                        }
                    }
                    break;
                // The scourge branch adds a SUMMON to scourges.Total.
                case scourgeTeamID:
                    {
                        scourges.OnSpawn(agent);

                        // record
                        if (agent.Type == RoleType.SUMMON)
                        {
                            scourges.Total += 1;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // notice : summons is based type
        public override void OnDead(IAgent agent, bool reincarnate)
        {
            // Deaths after COMPLETE and deaths with reincarnation are not recorded, so OnComplete
            // runs at most once.
            if (agent == null || missionState == MissionState.COMPLETE || reincarnate)
            {
                return;
            }
            switch (agent.TeamID)
            {
                case sentinelTeamID:
                    {
                        sentinels.OnDead(agent);
                    }
                    break;
                case scourgeTeamID:
                    {
                        scourges.OnDead(agent);
                    }
                    break;
                default:
                    break;
            }

            // A side loses when its camp is fully dead and none of its units still wait in units.
            // Only scourge units are ever in units here, so the sentinel side needs just Dead ==
            // Count. For example, 4 scourges all dead with one refresh group pending does not end
            // the show.
            if ((sentinels.Dead == sentinels.Count && SentinelsUnitAllRefreshed) || (scourges.Dead == scourges.Count && ScourgesUnitAllRefreshed))
            {
                OnComplete();
            }
            else
            {
                // A death that does not end the show creates a buff effect for the dead agent.
                MissionUtility.CreateBufEffect(agent);
            }
        }

        public override void OnFinishGuide()
        {
            // -------------play music
            CoroutineUtility.Instance.StartCoroutine(PlayStartMusic());
        }

        public override void OnClear()
        {
            // Combat is disabled and cleared before the camps and lists are dropped.
            CombatManager.Enable = false;
            CombatManager.Clear();
            if (sentinels != null)
            {
                sentinels.Clear();
                sentinels = null;
            }
            if (scourges != null)
            {
                scourges.Clear();
                scourges = null;
            }
            if (prefabs != null)
            {
                prefabs.Clear();
                prefabs = null;
            }
            if (units != null)
            {
                units.Clear();
                units = null;
            }

            if (scourgesSpawnPoints != null)
            {
                scourgesSpawnPoints.Clear();
                scourgesSpawnPoints = null;
            }

            if (bufIDList != null)
            {
                bufIDList.Clear();
                bufIDList = null;
            }
            if (bufEffectList != null)
            {
                bufEffectList.Clear();
                bufEffectList = null;
            }

            // The refresh callback is popped only if Load pushed it.
            if (refresh)
            {
                refresh = false;
                UpdateUtility.Pop(UpdateCallBackType.SLOWLOGIC, RefreshMonster);
            }
        }

        // Properties

        public override List<BufInfo> bufInfoList
        {
            get
            {
                return bufIDList;
            }
            set
            {
                bufIDList = value;
            }
        }

        public override List<BufEffectInfo> bufEffectInfoList
        {
            get
            { return bufEffectList; }
            set
            { bufEffectList = value; }
        }


        public override ICamp Sentinels
        {
            get
            {
                return sentinels;
            }
            set
            {
                sentinels = (BattleShowCamp)value;
            }
        }

        public override ICamp Scourges
        {
            get
            {
                return scourges;
            }
            set
            {
                scourges = (BattleShowCamp)value;
            }
        }

        public IList<Unit> Units
        {
            get
            {
                return units;
            }
        }
        
        #region  MUD 战斗显示UI的回调
        public override UIProgressUpdateCallback OnUIProgressUpdateCallback
        {
            get { return progressUpdateCallback; }
            set { progressUpdateCallback = value; }
        }
        #endregion

        // Implementation

        private IAgent DefaultHero
        {
            get
            {
                // Load points the camera and role selection at the first living sentinel, which is
                // usually the first spawned ordered player; null if none are alive.
                IList<IAgent> sentinelAlives = sentinels.Alives;
                if (sentinelAlives.Count > 0)
                {
                    return sentinelAlives[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Hides the model of each living sentinel.
        /// </summary>
        private void HideSentinels()
        {
            IList<IAgent> sentinelAlives = sentinels.Alives;
            for (int i = 0, imax = sentinelAlives.Count; i < imax; i++)
            {
                sentinelAlives[i].dummyGameObject.SetActive(false);
            }

            // close button
            UIFight.instance.AutoFlag = false;
        }

        /// <summary>
        /// Camera smooth-down handler; it starts the hero entrance.
        /// </summary>
        private void OnLoadingFinish(Hashtable args)
        {
            CoroutineUtility.Instance.StartCoroutine(OnLoadingFinishAsync());
        }

        /// <summary>
        /// Heroes appear one after another. With 2 heroes and the effect already cached, combat is
        /// enabled after about 2 × (0.1 + 0.1) + 1 = 1.4 seconds.
        /// </summary>
        private IEnumerator OnLoadingFinishAsync()
        {
            IList<IAgent> sentinelAlives = sentinels.Alives;
            for (int i = 0, imax = sentinelAlives.Count; i < imax; i++)
            {
                yield return new WaitForSeconds(spawnParticleDelay);

                // The spawn effect is preloaded here only when the cache does not already hold it.
                if (!ResourceUtility.ContainsKey(FooteffectManager.FX_spawn))
                {
                    yield return CoroutineUtility.Instance.StartCoroutine(
                        ResourceUtility.Preload(FooteffectManager.FX_spawn)
                    );
                }

                // teleport
                Transform transform = ResourceUtility.Spawn(FooteffectManager.FX_spawn);
                transform.parent = sentinelAlives[i].transform;
                transform.localPosition = new Vector3(0f, 0.1f, 0f);
                transform.localRotation = Quaternion.identity;
                // Deactivating and then activating restarts the pooled effect; it is despawned
                // after 5 seconds.
                transform.gameObject.SetActive(false);
                transform.gameObject.SetActive(true);
                ResourceUtility.Despawn(transform, 5.0f);

                yield return new WaitForSeconds(spawnHeroDelay);

                sentinelAlives[i].dummyGameObject.SetActive(true);
                // The idle animation is crossfaded over 0.3.
                sentinelAlives[i].CrossFade(AnimationName.GetAnimationName("idle"), 0.3f);
                CombatManager.OnUpdateNamebar(sentinelAlives[i].Key, true);
            }

            yield return new WaitForSeconds(spawnHeroDelay2);

            CombatManager.Enable = true;

            //关闭界面上不显示//可能为了遮罩入场时的场景
            ui_info_manager.instance.heroFightEnd();
            // Unsubscribing keeps later smooth-downs from replaying the entrance.
            CameraController.OnSmoothDownComplete -= OnLoadingFinish;
        }

        private void OnComplete()
        {
            // The result defaults to WIN. LOSE takes priority whenever all sentinels are dead.
            GameResult gameResult = GameResult.WIN;
            if (sentinels.Dead == sentinels.Count)
            {
                gameResult = GameResult.LOSE;
            }
            else if (scourges.Dead == scourges.Count && units.Count <= 0)
            {
                gameResult = GameResult.WIN;
            }

            CombatController.GameEnd = true;
            UIFight.instance.complete();

            CoroutineUtility.Instance.StartCoroutine(OnComplete(gameResult));

            // The coroutine's first step waits 1.5 seconds, so COMPLETE is already set when the
            // later steps run.
            missionState = MissionState.COMPLETE;
        }

        private IEnumerator OnComplete(GameResult gameResult)
        {
            yield return new WaitForSeconds(1.5f);

            MissionCompleteEvent missionCompleteEvent = new MissionCompleteEvent();
            missionCompleteEvent.eventType = mud.combat.EventType.MISSIONCOMPLETE;
            missionCompleteEvent.broadcastType = BroadcastType.BROADCAST;
            missionCompleteEvent.success = (gameResult == GameResult.WIN);
            // The completion event is broadcast before the result effects play.
            CombatManager.OnEvent(0, missionCompleteEvent);

            // vision effect
            switch (gameResult)
            {
                case GameResult.WIN:
                    {
                        // The victory effect plays on the agent the camera follows, if that key
                        // resolves.
                        IAgent agent = CombatManager.GetAgent(CameraController.TargetKey);

                        if (agent != null)
                        {
                            yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agent,
                                FooteffectManager.FX_victory,
                                FooteffectManager.SFX_victory,
                                true
                            ));
                        }
                    }
                    break;
                case GameResult.LOSE:
                    {
                        // The defeat effect plays on the first living scourge, if any.
                        IList<IAgent> agents = MissionUtility.AliveScourges;
                        if (agents.Count > 0 && agents[0] != null)
                        {
                            yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agents[0],
                                FooteffectManager.FX_failure,
                                FooteffectManager.SFX_failure,
                                false
                            ));
                        }
                    }
                    break;
                default:
                    break;
            }

            // After the effects and a further 2 seconds the UI is told the show has ended.
            yield return new WaitForSeconds(2.0f);

            OnGameResult(gameResult);
        }

        private void OnGameResult(GameResult gameResult)
        {
             // The result argument is not passed on; the UI gets the same call for a win and for a
             // loss.
             UIFight.instance.endBattleShow();
        }

        /// <summary>
        /// Returns false on a null list or on the first conversion that fails, leaving the units
        /// converted so far in place.
        /// </summary>
        private bool Register(List<monster_mapping> monsters)
        {
            if (monsters == null)
            {
                return false;
            }

            int count = monsters.Count;
            Unit unit = null;
            for (int i = 0; i < count; i++)
            {
                // Example: with players [7, 3], a monster entry with id 3 gets HasPlayer 1 and
                // fills orderedPlayers[1]; an entry with id 9 gets -1 and becomes a scourge.
                int hasPlayer = HasPlayer(monsters[i].id);

                if (0 <= hasPlayer)
                {
                    unit = MissionUtility.Converter(monsters[i], null, sentinelTeamID, true, false);

                    if (unit == null)
                    {
                        return false;
                    }

                    // A matched player is converted on the sentinel team and then retyped as
                    // PLAYER.
                    unit.type = RoleType.PLAYER;
                    orderedPlayers[hasPlayer] = unit;
                }
                else
                {
                    unit = MissionUtility.Converter(monsters[i], null, scourgeTeamID, false, true);

                    if (unit == null)
                    {
                        return false;
                    }

                    units.Add(unit);
                }

                // Each unit is counted toward its team's Total whichever path created it.
                switch (unit.teamID)
                {
                    case sentinelTeamID:
                        {
                            ++sentinels.Total;
                        }
                        break;
                    case scourgeTeamID:
                        {
                            ++scourges.Total;
                        }
                        break;
                    default:
                        break;
                }

                RegisterUnitPrefabs(unit);
            }

            return true;
        }

        private void RegisterUnitPrefabs(Unit unit)
        {
            if (unit == null)
            {
                return;
            }

            // Dummy and Shadow are listed once as soon as any unit registers.
            if (!prefabs.Contains("Dummy"))
            {
                prefabs.Add("Dummy");
            }

            if (!prefabs.Contains("Shadow"))
            {
                prefabs.Add("Shadow");
            }

            if (!string.IsNullOrEmpty(unit.modelName) && !prefabs.Contains(unit.modelName))
            {
                prefabs.Add(unit.modelName);
            }

            if (unit.skills != null)
            {
                for (int i = 0, imax = unit.skills.Count; i < imax; i++)
                {
                    // A skill without a config or without prefabs is skipped; empty and duplicate
                    // names are not listed.
                    SkillConfig config = SkillConfigManager.GetSkillConfig(unit.skills[i]);
                    if (config != null && config.prefabs != null)
                    {
                        for (int j = 0, jmax = config.prefabs.Count; j < jmax; j++)
                        {
                            if (!string.IsNullOrEmpty(config.prefabs[j]) && !prefabs.Contains(config.prefabs[j]))
                            {
                                prefabs.Add(config.prefabs[j]);
                            }
                        }
                    }
                }
            }

            // The buff's effect prefabs go through the same filter as the skill prefabs.
            SkillConfig bufConfig = SkillConfigManager.GetSkillConfig(unit.buffID);
            if (bufConfig != null && bufConfig.prefabs != null)
            {
                for (int i = 0, imax = bufConfig.prefabs.Count; i < imax; i++)
                {
                    if (!string.IsNullOrEmpty(bufConfig.prefabs[i]) && !prefabs.Contains(bufConfig.prefabs[i]))
                    {
                        prefabs.Add(bufConfig.prefabs[i]);
                    }
                }
            }
        }

        private IEnumerator LoadAsync()
        {
            // Progress goes 1 to 4 over the preload pairs, 40 after the scene, then shares 50
            // points among the prefabs and ends at 101 after Load.
            OnProgressbarUpdateCallback(1f);
            yield return CoroutineUtility.Instance.StartCoroutine(BGMManager.PreloadBattle(id));
            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_redbottle));
            OnProgressbarUpdateCallback(2f);
            // Two assets named in GameDefine are preloaded that a regular battle does not load.
            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(GameDefine.yingmo_chuchang));
            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(GameDefine.yingmo_chuchang_audio));
            OnProgressbarUpdateCallback(3f);
            yield return CoroutineUtility.Instance.StartCoroutine(FooteffectManager.Preload());
            OnProgressbarUpdateCallback(4f);
            yield return CoroutineUtility.Instance.StartCoroutine(load_scene.instance.loadscenefromconfig(scene));
            OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");
            PathData.instance.loadPath();
            AreaData.instance.loadArea();
            AmbienceManager.Register(load_scene.instance.m_root);
            OnProgressbarUpdateCallback(40f);

            int count = prefabs.Count;
            // With 5 prefabs pro is 10, giving 50, 60, 70, 80 and 90. With none the loop does not
            // run.
            float pro = 50f / count;
            for (int i = 0; i < count; i++)
            {
                yield return CoroutineUtility.Instance.StartCoroutine(
                    ResourceUtility.Preload(prefabs[i])
                );
                OnProgressbarUpdateCallback(40f + pro * (i + 1));
            }

            Load();
            OnProgressbarUpdateCallback(101f);
        }

        private void Load()
        {
            refresh = false;

            //load user
            int count = orderedPlayers.Length;
            // Ordered players spawn before any monster, in the order of the config's id list.
            for (int i = 0; i < count; i++)
            {
                IAgent agent = MissionUtility.CreateAgent(orderedPlayers[i]);
                if (agent != null)
                {
                    OnSpawn(agent);
                    MissionUtility.SetAgentMisc(agent.Attributes);

                    //recover mp
                    if (agent.Type == RoleType.BOSS)
                    {
                        // A boss gets its full MEP total added as EP.
                        agent.Attributes.ModifyAttribute(
                          ModifierType.EP,
                          AttributeType.NUMERICAL, // primary attribute
                          agent.Attributes.MEP.Total,
                          false,
                          null
                        );
                    }
                }
            }

            //load monster 
            count = units.Count;
            // The index advances only when a unit is kept, because RemoveAt shifts the next unit
            // into slot i. The units left behind are refresh units.
            for (int i = 0; i < count; )
            {
                if (!units[i].refresh)
                {
                    IAgent agent = MissionUtility.CreateAgent(units[i]);

                    if (agent != null)
                    {
                        OnSpawn(agent);
                        MissionUtility.SetAgentMisc(agent.Attributes);

                        //recover mp
                        if (agent.Type == RoleType.BOSS)
                        {
                            agent.Attributes.ModifyAttribute(
                              ModifierType.EP,
                              AttributeType.NUMERICAL, // primary attribute
                              agent.Attributes.MEP.Total,
                              false,
                              null
                            );

                            //battleShow boss ai
                            agent.AIController.CreateBattleShowAITree();

                            key = agent.Key;
                        }
                    }

                    units.RemoveAt(i);
                    --count;
                }
                else
                {
                    ++i;
                }
            }

            //refresh monster if has
            if (units.Count > 0 && scourgesSpawnPoints.Count > 0)
            {
                refresh = true;
                UpdateUtility.Push(UpdateCallBackType.SLOWLOGIC, RefreshMonster);
            }

            //initate camera and role
            CombatController.ChangeCamera(DefaultHero);
            CombatController.SetChooseRole(DefaultHero);

            //play ambience
            AmbienceManager.Play();
        }

        private void RefreshMonster()
        {
            // A group is released only while ScourgesAllDead holds.
            if (!ScourgesAllDead)
            {
                return;
            }

            if (scourgesSpawnPoints.Count <= 0 || units.Count <= 0)
            {
                return;
            }

            //search spawn point
            int spawnPointCount = scourgesSpawnPoints.Count;
            int spawnPointGroupID = -1;
            // Only the first spawn point that a living sentinel has reached fires on each tick,
            // and it is removed so that it never fires again.
            for (int i = 0; i < spawnPointCount; i++)
            {
                if (NeedRefresh(scourgesSpawnPoints[i].position, scourgesSpawnPoints[i].radius))
                {
                    spawnPointGroupID = scourgesSpawnPoints[i].groupID;
                    scourgesSpawnPoints.RemoveAt(i);
                    break;
                }
            }

            //refresh
            int unitsCount = units.Count;
            IAgent agent = null;
            // If no point fired the group ID stays -1 and the loop does not run. Otherwise every
            // unit of that group is spawned and removed in place.
            for (int i = 0; i < unitsCount && spawnPointGroupID != -1; )
            {
                if (units[i].groupID == spawnPointGroupID)
                {
                    agent = MissionUtility.CreateAgent(units[i]);

                    if (agent != null)
                    {
                        OnSpawn(agent);
                        MissionUtility.SetAgentMisc(agent.Attributes);
                        //boss
                        if (units[i].type == RoleType.BOSS)
                        {
                            key = agent.Key;
                        }
                    }

                    units.RemoveAt(i);
                    --unitsCount;
                }
                else
                {
                    ++i;
                }
            }
        }

        private bool ScourgesAllDead
        {
            get
            {
                // True when Alives is null or empty, or when every agent in it has the sentinel
                // team ID.
                IList<IAgent> agents = scourges.Alives;
                if (agents == null)
                {
                    return true;
                }

                for (int i = 0, imax = agents.Count; i < imax; i++)
                {
                    if (agents[i].TeamID != sentinelTeamID)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// True when units holds no unit of that team; both end checks in OnDead use these
        /// properties.
        /// </summary>
        private bool SentinelsUnitAllRefreshed
        {
            get
            {
                for (int i = 0, imax = units.Count; i < imax; i++)
                {
                    if (units[i].teamID == sentinelTeamID)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private bool ScourgesUnitAllRefreshed
        {
            get
            {
                for (int i = 0, imax = units.Count; i < imax; i++)
                {
                    if (units[i].teamID == scourgeTeamID)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// radius is compared with the squared distance on the XZ plane. A sentinel offset (6, 2,
        /// 8) from a point with radius 100 gives 36 + 64 = 100, which triggers; the height is
        /// ignored.
        /// </summary>
        private bool NeedRefresh(Vector3 position, float radius)
        {
            IList<IAgent> agents = sentinels.Alives;
            if (agents == null || agents.Count <= 0)
            {
                return false;
            }

            for (int i = 0, imax = agents.Count; i < imax; i++)
            {
                Vector3 direction = agents[i].Position - position;
                direction.y = 0;
                // distance
                if (direction.sqrMagnitude <= radius)
                {
                    return true;
                }
            }

            return false;
        }

        private void OnProgressbarUpdateCallback(float progress)
        {
            if (progressUpdateCallback != null)
            {
                progressUpdateCallback(progress);
            }
        }

        /// <summary>
        /// Yields a single frame and does nothing else.
        /// </summary>
        private IEnumerator PlayStartMusic()
        {
            yield return null;
            }

        #region  evolve estimate
        /// <summary>
        /// Linear search that returns the first position of id in players, or -1 when it is missing
        /// or players is null. Duplicate ids map to their first position.
        /// </summary>
        private int HasPlayer(int id)
        {
            if (players == null) return -1;
            for (int i = 0, imax = players.Count; i < imax; i++)
            {
                if (players[i] == id)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion
    }
}
