/*
 * Runs a mine combat mission between two teams and a minecar, set up from the fuben table by id
 * and difficulty. OnCreate checks the config and registers Unit descriptions while collecting
 * prefab names. It then starts LoadAsync, which loads the scene, preloads the prefabs and turns
 * each Unit into a live agent. When the caller calls OnLoadingFinish, the camera smooth-down event
 * starts a coroutine that reveals the sentinels and enables combat. OnDead counts deaths in each
 * camp, and once a camp's Dead equals its Count, OnComplete plays the result effects and hands
 * control to UIMine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud;
using mud.utility;
using mud.resource;
using mud.combat;
using mud.combat.agent;
using mud.states;
using mud.network;

using debug;
using design;
using csv;

namespace mud
{
    public class Mine : IMission
    {
        /// <summary>
        /// Team IDs used by OnSpawn, OnDead and Register to route agents into the sentinel or
        /// scourge camp. Agents with any other TeamID are ignored by both camps.
        /// </summary>
        private const int sentinelTeamID = 1000;
        private const int scourgeTeamID = 1001;
        /// <summary>
        /// Delays in seconds used by OnLoadingFinishAsync. Each sentinel takes 0.1 + 0.1 seconds to
        /// appear, followed by a final 1 second wait before combat is enabled.
        /// </summary>
        private const float spawnParticleDelay = 0.1f;
        private const float spawnHeroDelay = 0.1f;
        private const float spawnHeroDelay2 = 1f;

        private MineCamp sentinels;
        private MineCamp scourges;
        private UIProgressUpdateCallback progressUpdateCallback;

        private int id;
        private string scene;
        /// <summary>
        /// Distinct prefab names to preload, filled by RegisterUnitPrefabs during OnCreate and read
        /// by LoadAsync.
        /// </summary>
        private List<string> prefabs;

        /// <summary>
        /// Pending unit descriptions from OnCreate. Load consumes and empties this list, so
        /// afterwards it is non-empty only if registration added units after loading.
        /// </summary>
        private List<Unit> units;

        private bool refresh;

        public Mine()
        {
            missionType = MissionType.Mine;
            missionState = MissionState.INVALID;
            sentinels = new MineCamp();
            scourges = new MineCamp();
            sentinels.TeamID = sentinelTeamID;
            scourges.TeamID = scourgeTeamID;

            id = 0;
            scene = null;
            prefabs = new List<string>();
            units = new List<Unit>();
            refresh = false;
        }

        public override bool OnCreate(IMissionConfig config)
        {
            missionState = MissionState.LOADINGSTART;
            // This is a direct cast, so a config of another type throws instead of returning
            // false. A null config passes the cast and is rejected by the check below.
            MineConfig mineConfig = (MineConfig)config;
            if (mineConfig == null || mineConfig.sentinels == null || mineConfig.scourges == null || !ConfigManager.fuben_dict.ContainsKey(mineConfig.id))
            {
                return false;
            }

            FUBEN_ALL fubenAll = ConfigManager.fuben_dict[mineConfig.id];
            if (fubenAll == null || fubenAll.info == null || fubenAll.mapping_info == null)
            {
                Debuger.Log("Scene config has error [scene id : " + mineConfig.id + "]");
                return false;
            }
            if (!fubenAll.mapping_info.ContainsKey(mineConfig.diff))
            {
                Debuger.Log("Scene config don't has this diff [scene id : " + mineConfig.id + "]");
                return false;
            }
            // Indices 0, 1 and 2 of both lists are read below for sentinels, scourges and the
            // minecar, so fewer than three entries are rejected.
            if (fubenAll.mapping_info[mineConfig.diff].pos_start.Count < 3 || fubenAll.mapping_info[mineConfig.diff].pos_dirct.Count < 3)
            {
                Debuger.Log("Scene config don't has enough spawn point [scene id : " + mineConfig.id + "]");
                return false;
            }

            id = fubenAll.info.id;
            scene = fubenAll.info.sencename;
            Vector3 sentinelsSpawnPoint = fubenAll.mapping_info[mineConfig.diff].pos_start[0];
            // Only the Y component comes from the table, so each spawn direction is a yaw angle
            // with no pitch or roll.
            Vector3 sentinelsSpawnDirection = new Vector3(0, fubenAll.mapping_info[mineConfig.diff].pos_dirct[0], 0);
            Vector3 scourgesSpawnPoint = fubenAll.mapping_info[mineConfig.diff].pos_start[1];
            Vector3 scourgesSpawnDirection = new Vector3(0, fubenAll.mapping_info[mineConfig.diff].pos_dirct[1], 0);
            Vector3 minecarSpawnPoint = fubenAll.mapping_info[mineConfig.diff].pos_start[2];
            Vector3 minecarSpawnDirection = new Vector3(0, fubenAll.mapping_info[mineConfig.diff].pos_dirct[2], 0);
            heroSpawnPoint = sentinelsSpawnPoint;
            // Registration order fixes the order of the units list and so the order of agent
            // creation. A failure returns false, but units registered earlier stay in the list.
            if (!Register(mineConfig.sentinels, mineConfig.sentinelsHP, sentinelsSpawnPoint, sentinelsSpawnDirection, sentinelTeamID, true, false))
            {
                Debuger.Log("register hero error!");
                return false;
            }
            if (!Register(mineConfig.scourges, mineConfig.scourgesHP, scourgesSpawnPoint, scourgesSpawnDirection, scourgeTeamID, false, true))
            {
                Debuger.Log("register monster error!");
                return false;
            }
            // The minecar joins the scourge team but does not add to scourges.Total, unlike the
            // heroes registered above.
            if (!Register(mineConfig.mine, minecarSpawnPoint, minecarSpawnDirection, scourgeTeamID, false, true))
            {
                Debuger.Log("register mine error!");
                return false;
            }

            MissionUtility.CreateWayPoint(fubenAll.mapping_info[mineConfig.diff].wayPoints);

            CoroutineUtility.Instance.StartCoroutine(LoadAsync());
            missionState = MissionState.LOADING;

            return true;
        }

        public override bool OnLoading(float progress)
        {
            return true;
        }

        public override bool OnLoadingFinish()
        {
            CameraController.Enable = true;
            missionState = MissionState.LOADINGEND;
            // The private OnLoadingFinish(Hashtable) overload is subscribed here, so the spawn
            // sequence waits for the camera smooth-down to complete. OnLoadingFinishAsync
            // unsubscribes it at its end.
            CameraController.OnSmoothDownComplete += OnLoadingFinish;
            CameraController.SmoothDown = true;

            // Combat stays off until OnLoadingFinishAsync sets CombatManager.Enable after the
            // spawn sequence.
            CombatController.GameStart = false;

            UIFight.instance.AutoFlag = false;
            InputController.InitData();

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
                    sentinels.OnSpawn(agent);
                    // Summons were not counted by Register, so they add to the camp total when
                    // they spawn. Registered units were already counted there.
                    if (agent.Type == RoleType.SUMMON)
                    {
                        sentinels.Total += 1;
                    }
                    break;
                case scourgeTeamID:
                    scourges.OnSpawn(agent);
                    if (agent.Type == RoleType.SUMMON)
                    {
                        scourges.Total += 1;
                    }
                    break;
            }
        }

        public override void OnDead(IAgent agent, bool reincarnate)
        {
            // Deaths are ignored after completion or when the unit will reincarnate, so OnComplete
            // runs only once and a reviving unit is not counted as dead.
            if (agent == null || missionState == MissionState.COMPLETE ||reincarnate)
            {
                return;
            }
            switch (agent.TeamID)
            {
                case sentinelTeamID:
                    sentinels.OnDead(agent);
                    break;
                case scourgeTeamID:
                    scourges.OnDead(agent);
                    break;
            }

            // Either camp reaching Dead == Count ends the mission. Both counters are kept by
            // MineCamp.
            if (sentinels.Dead == sentinels.Count || scourges.Dead == scourges.Count)
            {
                OnComplete();
            }
        }

        public override void OnFinishGuide()
        {
        }

        public override void OnClear()
        {
            CombatManager.Enable = false;
            CombatManager.Clear();
            sentinels.Clear();
            scourges.Clear();
        }

        public override ICamp Sentinels
        {
            get
            {
                return sentinels;
            }
            set
            {
                sentinels = (MineCamp)value;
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
                scourges = (MineCamp)value;
            }
        }

        public IList<Unit> Units
        {
            get
            {
                return units;
            }
        }

        public override UIProgressUpdateCallback OnUIProgressUpdateCallback
        {
            get
            {
                return progressUpdateCallback;
            }
            set
            {
                progressUpdateCallback = value;
            }
        }

        /// <summary>
        /// The first living sentinel, or null when none are alive. Load uses it to pick the camera
        /// target and the chosen role.
        /// </summary>
        private IAgent DefaultHero
        {
            get
            {
                IList<IAgent> alives = sentinels.Alives;
                if (alives.Count > 0)
                {
                    return alives[0];
                }
                return null;
            }
        }

        public override List<BufInfo> bufInfoList
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override List<BufEffectInfo> bufEffectInfoList
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        private void HideSentinels()
        {
            IList<IAgent> allSentinels = sentinels.Alives;
            int countOfSentinels = allSentinels.Count;
            for (int i = 0; i < countOfSentinels; ++i)
            {
                allSentinels[i].dummyGameObject.SetActive(false);
            }
            UIFight.instance.AutoFlag = false;
        }

        private void HideScourges()
        {
            IList<IAgent> allScourges = scourges.Alives;
            int countOfScourges = allScourges.Count;
            for (int i = 0; i < countOfScourges; ++i)
            {
                allScourges[i].dummyGameObject.SetActive(false);
                CombatManager.OnUpdateNamebar(allScourges[i].Key, false);
            }
        }

        /// <summary>
        /// Handler for the camera smooth-down event. The Hashtable argument is not used.
        /// </summary>
        private void OnLoadingFinish(Hashtable args)
        {
            CoroutineUtility.Instance.StartCoroutine(OnLoadingFinishAsync());
        }

        IEnumerator OnLoadingFinishAsync()
        {
            // Spawn
            IList<IAgent> alives = sentinels.Alives;
            // Count is read once, so agents that join the Alives list during the yields below are
            // not revealed by this loop.
            int Count = alives.Count;
            for (int i = 0; i < Count; ++i)
            {
                yield return new WaitForSeconds(spawnParticleDelay);

                // Play Particle
                if (!ResourceUtility.ContainsKey(FooteffectManager.FX_spawn))
                {
                    yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_spawn));
                }
                Transform fx = ResourceUtility.Spawn(FooteffectManager.FX_spawn);
                fx.parent = alives[i].transform;
                fx.localPosition = new Vector3(0, spawnParticleDelay, 0);
                fx.localRotation = Quaternion.identity;
                // Toggling the object off and on makes Unity run its activation again, so effects
                // that play on enable restart even on a reused instance.
                fx.gameObject.SetActive(false);
                fx.gameObject.SetActive(true);
                // The effect is returned to ResourceUtility five seconds after it spawns.
                ResourceUtility.Despawn(fx, 5);

                // Play Spawn
                yield return new WaitForSeconds(spawnHeroDelay);
                alives[i].dummyGameObject.SetActive(true);
                alives[i].CrossFade(AnimationName.GetAnimationName("idle"), 0.3f); 
                CombatManager.OnUpdateNamebar(alives[i].Key, true);
            }

            yield return new WaitForSeconds(spawnHeroDelay2);
            CombatManager.Enable = true;
            ui_info_manager.instance.heroFightEnd();

            // Unsubscribing here prevents the spawn sequence from running again on a later camera
            // smooth-down.
            CameraController.OnSmoothDownComplete -= OnLoadingFinish;
        }

        private void OnComplete()
        {
            // A sentinel wipeout gives LOSE. Every other case, including a scourge wipeout, ends
            // as WIN.
            GameResult gameResult = GameResult.WIN;
            if (sentinels.Dead == sentinels.Count)
            {
                gameResult = GameResult.LOSE;
            }
            else if (scourges.Dead == scourges.Count && units.Count <= 0)
            {
                gameResult = GameResult.WIN;
            }

            // The game end flag and the UI completion are set at once, and the result event and
            // effects follow after the delay inside the coroutine.
            CombatController.GameEnd = true;
            UIFight.instance.complete();

            CoroutineUtility.Instance.StartCoroutine(OnComplete(gameResult));
            missionState = MissionState.COMPLETE;
        }

        private IEnumerator OnComplete(GameResult gameResult)
        {
            // The 1.5 second pause comes before the completion event is broadcast to agent 0.
            yield return new WaitForSeconds(1.5f);
            
            MissionCompleteEvent missionCompleteEvent = new MissionCompleteEvent();
            missionCompleteEvent.eventType = mud.combat.EventType.MISSIONCOMPLETE;
            missionCompleteEvent.broadcastType = BroadcastType.BROADCAST;
            missionCompleteEvent.success = (gameResult == GameResult.WIN);
            CombatManager.OnEvent(0, missionCompleteEvent);

            switch (gameResult)
            {
                case GameResult.WIN:
                    {
                        // On a win, the victory effect plays on the agent the camera is following.
                        // If no agent has that key, the effect is skipped.
                        IAgent agent = CombatManager.GetAgent(CameraController.TargetKey);
                        if (agent != null)
                        {
                            yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agent, FooteffectManager.FX_victory, FooteffectManager.SFX_victory, true));
                        }
                        break;
                    }
                case GameResult.LOSE:
                    {
                        // On a loss, the failure effect plays on the first living scourge, if
                        // there is one.
                        IList<IAgent> agents = MissionUtility.AliveScourges;
                        if (agents.Count > 0 && agents[0] != null)
                        {
                            yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agents[0], FooteffectManager.FX_failure, FooteffectManager.SFX_failure));
                        }
                        break;
                    }
            }
            
            yield return new WaitForSeconds(2);
            OnGameResult(gameResult);
        }

        private void OnGameResult(GameResult gameResult)
        {
            fuben.endbattlereq end = new fuben.endbattlereq();
            if (gameResult == GameResult.WIN)
            {
                end.resultstar = 3;
                if (sentinels.Dead == 1)
                    end.resultstar = 2;
                else if (sentinels.Dead > 1)
                    end.resultstar = 1;
            }
            else
            {
                end.resultstar = 0;
            }
            // The flag on UIFight is set before UIMine.endRob is called.
            UIFight.instance.pass_flg = true;
            UIMine.instance.endRob();
        }

        /// <summary>
        /// Turns hero entries into Units and adds them to the camp total. Positions come from the
        /// full list length, so a skipped hero still keeps index i, and the other heroes keep their
        /// slots. For example, three heroes where the middle one has herotype 0 give three
        /// positions, of which slots 0 and 2 are used.
        /// </summary>
        private bool Register(List<hero.heroinfo> heros, List<common.gherohp> hps, Vector3 spawnPoint, Vector3 spawnDirection, int teamID, bool self, bool active)
        {
            if (heros == null)
            {
                return false;
            }

            int count = heros.Count;
            Vector3[] positions = CombatController.CalculatePositions(spawnPoint, spawnDirection, count);
            Unit unit = null;
            for (int i = 0; i < count; ++i)
            {
                // A herotype of 0 marks an empty slot.
                if (heros[i].herotype == 0)
                {
                    continue;
                }

                Hashtable extra = GetExtra(hps, heros[i].herotype);
                // A hero with HP 0 is not spawned. A hero missing from the HP list gets the
                // default of -1 from GetExtra and is still spawned.
                if (!Mathf.Approximately((float)extra["HP"], 0))
                {
                    unit = MissionUtility.Converter(missionType, heros[i], positions[i], spawnDirection, extra, teamID, self, active);
                    if (unit == null)
                    {
                        // A failed conversion stops registration at once, and the units added
                        // before it stay in the list.
                        return false;
                    }
                    units.Add(unit);
                    switch(unit.teamID)
                    {
                        case sentinelTeamID:
                            sentinels.Total += 1;
                            break;
                        case scourgeTeamID:
                            scourges.Total += 1;
                            break;
                    }
                    RegisterUnitPrefabs(unit);
                }
            }
            return true;
        }

        private bool Register(mine.gminecar mine, Vector3 spawnPoint, Vector3 spawnDirection, int teamID, bool self, bool active)
        {
            if (mine == null)
            {
                return false;
            }
            
            Unit unit = MissionUtility.Converter(mine, spawnPoint, spawnDirection, teamID, self, active);
            if (unit == null)
            {
                return false;
            }
            units.Add(unit);
            RegisterUnitPrefabs(unit);
            return true;
        }

        /// <summary>
        /// Returns HP and EP for the first HP entry whose herotype matches. With no match or a null
        /// list, HP stays -1 and EP stays 0.
        /// </summary>
        private Hashtable GetExtra(List<common.gherohp> hps, int id)
        {
            Hashtable result = new Hashtable();
            result.Clear();
            result.Add("HP", -1.0f);
            result.Add("EP", 0.0f);

            if (hps == null)
            {
                return result;
            }

            int count = hps.Count;
            for (int i = 0; i < count; ++i)
            {
                if (hps[i].herotype == id)
                {
                    result["HP"] = (float)hps[i].hp;
                    result["EP"] = (float)hps[i].energy;
                    return result;
                }
            }
            return result;
        }

        private void RegisterUnitPrefabs(Unit unit)
        {
            if (unit == null)
            {
                return;
            }

            // The "Dummy" and "Shadow" prefabs are added once for any unit, alongside the unit's
            // model and every prefab its skills list. Each name is checked with Contains so every
            // name is listed only once.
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
                int count = unit.skills.Count;
                for (int i = 0; i < count; ++i)
                {
                    SkillConfig skillConfig = SkillConfigManager.GetSkillConfig(unit.skills[i]);
                    // Skills with no config or no prefab list add nothing and do not stop the
                    // loop.
                    if (skillConfig == null || skillConfig.prefabs == null)
                    {
                        continue;
                    }

                    int countOfPrefab = skillConfig.prefabs.Count;
                    for (int j = 0; j < countOfPrefab; ++j)
                    {
                        if (!string.IsNullOrEmpty(skillConfig.prefabs[j]) && !prefabs.Contains(skillConfig.prefabs[j]))
                        {
                            prefabs.Add(skillConfig.prefabs[j]);
                        }
                    }
                }
            }
        }

        private IEnumerator LoadAsync()
        {
            // FYI: 0% ~ 100% is progress
            OnProgressbarUpdateCallback(1f);

            yield return CoroutineUtility.Instance.StartCoroutine(BGMManager.PreloadBattle(id));
            OnProgressbarUpdateCallback(2f);

            yield return CoroutineUtility.Instance.StartCoroutine(FooteffectManager.Preload());
            OnProgressbarUpdateCallback(4f);

            yield return CoroutineUtility.Instance.StartCoroutine(load_scene.instance.loadscenefromconfig(scene));
            OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");
            PathData.instance.loadPath();
            AmbienceManager.Register(load_scene.instance.m_root);
            OnProgressbarUpdateCallback(40f);

            // The prefabs share the range from 40 to 90. For example, four prefabs give a step of
            // 12.5 and report 52.5, 65, 77.5 and 90. With no prefabs the loop does not run.
            int Count = prefabs.Count;
            float pro = 50f / Count;
            for (int i = 0; i < Count; i++)
            {
                yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(prefabs[i]));
                OnProgressbarUpdateCallback(40f + pro * (i + 1));
            }

            // Agents are created only after every prefab has been preloaded.
            Load();
            OnProgressbarUpdateCallback(101f);
        }

        private void Load()
        {
            int count = units.Count;
            // Each pass creates the agent for units[0], removes it and lowers count, so the list
            // is handled in order and ends empty. A unit whose agent creation returns null is
            // still removed.
            for (int i = 0; i < count; --count)
            {
                IAgent agent = MissionUtility.CreateAgent(units[i]);
                if (agent != null)
                {
                    OnSpawn(agent);
                    MissionUtility.SetAgentMisc(agent.Attributes);
                }
                units.RemoveAt(i);
            }

            // DefaultHero is read after all agents have spawned, so it is the first living
            // sentinel, or null if none spawned.
            CombatController.ChangeCamera(DefaultHero);
            CombatController.SetChooseRole(DefaultHero);
            AmbienceManager.Play();
        }

        private void OnProgressbarUpdateCallback(float progress)
        {
            if (progressUpdateCallback != null)
            {
                progressUpdateCallback(progress);
            }
        }
        
    }
}
