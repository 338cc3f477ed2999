/*
 * Runs one arena match between two camps of heroes. OnCreate checks the scene and difficulty
 * config, turns both hero lists into units at two spawn points and gathers every prefab they need,
 * then starts LoadAsync. LoadAsync preloads music, effects, the scene and those prefabs while
 * reporting progress, and Load turns the queued units into agents that pass through OnSpawn.
 * OnLoadingFinish enables the camera; once its smooth-down completes, a coroutine reveals each
 * living sentinel with a spawn effect and then enables combat. OnDead updates the camp counters,
 * and when either side's deaths reach its spawned count, OnComplete picks the result and plays the
 * ending sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using mud;
using mud.utility;
using mud.combat;
using mud.combat.agent;

namespace mud
{
    public class Arena : IMission
    {
        /// <summary>
        /// Team IDs are constants so they can serve as switch case labels. An agent whose TeamID
        /// matches neither is ignored by OnSpawn, OnDead and Register's tally.
        /// </summary>
        private const int sentinelTeamID = 1000;
        private const int scourgeTeamID = 1001;
        /// <summary>
        /// Seconds waited before each sentinel's spawn effect and then between that effect and
        /// showing the hero. spawnHeroDelay2 is the pause after the last hero before combat is
        /// enabled.
        /// </summary>
        private const float spawnParticleDelay = 0.1f;
        private const float spawnHeroDelay = 0.1f;
        private const float spawnHeroDelay2 = 1f;

        /// <summary>
        /// Each camp keeps its own agent lists and counters. The camps are replaced only through
        /// the Sentinels and Scourges setters and are emptied by OnClear.
        /// </summary>
        private ArenaCamp sentinels;
        private ArenaCamp scourges;
        private UIProgressUpdateCallback progressUpdateCallback;

        private int id;
        private string scene;
        /// <summary>
        /// Distinct prefab names gathered by RegisterUnitPrefabs during OnCreate and preloaded in
        /// list order by LoadAsync.
        /// </summary>
        private List<string> prefabs;
        
        /// <summary>
        /// Units built by Register that are still waiting to become agents. Load drains this list,
        /// so it is empty once loading has finished.
        /// </summary>
        private List<Unit> units;
        private bool refresh;

        /// <summary>
        /// The camps get their fixed team IDs only here. Camp Clear, called from OnClear, sets them
        /// back to 0.
        /// </summary>
        public Arena()
        {
            missionType = MissionType.ARENA;
            missionState = MissionState.INVALID;

            sentinels = new ArenaCamp();
            scourges = new ArenaCamp();
            sentinels.TeamID = sentinelTeamID;
            scourges.TeamID = scourgeTeamID;

            id = 0;
            scene = null;
            prefabs = new List<string>();
            units = new List<Unit>();
            refresh = false;
        }

        /// <summary>
        /// Returns false and leaves the state at LOADINGSTART when config or either hero list is
        /// null, or when the id, its info, its mapping or the difficulty key is missing.
        /// </summary>
        public override bool OnCreate(IMissionConfig config)
        {
            missionState = MissionState.LOADINGSTART;

            ArenaConfig missionCfg = (ArenaConfig)config;
            if (missionCfg == null || missionCfg.sentinels == null
                || missionCfg.scourges == null
                || !ConfigManager.fuben_dict.ContainsKey(missionCfg.id))
            {
                return false;
            }

            FUBEN_ALL fubenCfg = ConfigManager.fuben_dict[missionCfg.id];
            if (fubenCfg == null || fubenCfg.info == null || fubenCfg.mapping_info == null)
            {
                Debuger.Log("Scene config has error [scene id : " + missionCfg.id + "]");
                return false;
            }

            if (!fubenCfg.mapping_info.ContainsKey(missionCfg.diff))
            {
                Debuger.Log("Scene config don't has this diff [scene id : " + missionCfg.id + "]");
                return false;
            }

            // Each camp needs its own entry. Index 0 gives the sentinels' start and facing, and
            // index 1 gives the scourges'.
            if (fubenCfg.mapping_info[missionCfg.diff].pos_start.Count < 2
                || fubenCfg.mapping_info[missionCfg.diff].pos_dirct.Count < 2)
            {
                Debuger.Log("Scene config don't has enough spawn point [scene id : " + missionCfg.id + "]");
                return false;
            }

            id = fubenCfg.info.id;
            scene = fubenCfg.info.sencename;
            Vector3 ssp = fubenCfg.mapping_info[missionCfg.diff].pos_start[0];
            // The stored direction becomes the Y component of a vector whose X and Z are zero. For
            // example, 90 gives (0, 90, 0).
            Vector3 sss = new Vector3(0f, fubenCfg.mapping_info[missionCfg.diff].pos_dirct[0]);
            Vector3 ssp2 = fubenCfg.mapping_info[missionCfg.diff].pos_start[1];
            Vector3 sss2 = new Vector3(0f, fubenCfg.mapping_info[missionCfg.diff].pos_dirct[1]);
            // The inherited hero spawn point is the sentinels' start.
            heroSpawnPoint = ssp;
            // A failed registration returns false without undoing the units, totals or prefabs
            // that an earlier call already added.
            if (!Register(missionCfg.sentinels, ssp, sss, sentinelTeamID, true, false))
            {
                Debuger.LogError("Register11111:" + missionCfg.sentinels.Count);
                return false;
            }
            if (!Register(missionCfg.scourges, ssp2, sss2, scourgeTeamID, false, true))
            {
                Debuger.LogError("Register2222:" + missionCfg.scourges.Count);
                return false;
            }

            MissionUtility.CreateWayPoint(fubenCfg.mapping_info[missionCfg.diff].wayPoints);
            // Loading continues in the coroutine. The state is LOADING when this returns, even
            // though LoadAsync has only just begun.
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
            // The private OnLoadingFinish(Hashtable) overload is subscribed here and unsubscribed
            // at the end of OnLoadingFinishAsync. As a result, heroes are revealed only after the
            // camera finishes its smooth-down.
            CameraController.OnSmoothDownComplete += OnLoadingFinish;
            CameraController.SmoothDown = true;

            CombatController.GameStart = false;
            // 关闭自动殴打
            UIFight.instance.AutoFlag = false;
            InputController.InitData();
            // The state passes through LOADINGEND and START within this one call and ends at
            // UPDATE, before the camera callback fires.
            missionState = MissionState.START;
            
            BGMManager.CreateArena(id);

            missionState = MissionState.UPDATE;
            return true;
        }

        /// <summary>
        /// Summons raise Total here because they never pass through Register, which counts the
        /// heroes instead. Both kinds go through the camp's OnSpawn, which raises Count.
        /// </summary>
        public override void OnSpawn(IAgent agent)
        {
            if (agent == null) { return; }

            switch (agent.TeamID)
            {
                // 哨卫队
                case sentinelTeamID:
                    sentinels.OnSpawn(agent);

                    if (agent.Type == RoleType.SUMMON)
                    {
                        sentinels.Total += 1;
                    }
                    break;
                // 天灾队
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
            // Deaths after completion, and deaths that are followed by reincarnation, leave the
            // counters unchanged. Because OnComplete sets COMPLETE, this path can trigger
            // completion only once.
            if (agent == null || missionState == MissionState.COMPLETE || reincarnate) { return; }

            switch (agent.TeamID)
            {
                case sentinelTeamID:
                    sentinels.OnDead(agent);
                    break;
                case scourgeTeamID:
                    scourges.OnDead(agent);
                    break;
            }

            // Completion is judged by Dead reaching Count, the number spawned.
            if (sentinels.Dead == sentinels.Count || scourges.Dead == scourges.Count)
            {
                OnComplete();
            }
        }

        public override void OnFinishGuide()
        {
            // 不起作用
        }

        /// <summary>
        /// Each camp Clear also empties its agent lists, zeroes its counters and sets its TeamID to
        /// 0.
        /// </summary>
        public override void OnClear()
        {
            CombatManager.Enable = false;
            CombatManager.Clear();
            sentinels.Clear();
            scourges.Clear();
        }

        public override ICamp Sentinels
        {
            get { return sentinels; }
            // The cast throws InvalidCastException for any ICamp that is not an ArenaCamp.
            set { sentinels = (ArenaCamp)value; }
        }
        public override ICamp Scourges
        {
            get { return scourges; }
            set { scourges = (ArenaCamp)value; }
        }
        public IList<Unit> Units
        {
            get { return units; }
        }
        public override UIProgressUpdateCallback OnUIProgressUpdateCallback
        {
            set { progressUpdateCallback = value; }
            get { return progressUpdateCallback; }
        }
        public override List<BufInfo> bufInfoList
        {
            // Arenas keep no buff data: the getters return null and the setters discard the value.
            set { }
            get { return null; }
        }
        public override List<BufEffectInfo> bufEffectInfoList
        {
            get { return null; }
            set { }
        }

        // Private
        private IAgent DefaultHero
        {
            get
            {
                // Returns the first living sentinel, or null when none is alive. Load passes it to
                // the camera and to role selection.
                IList<IAgent> alive = sentinels.Alives;
                if (alive.Count > 0)
                {
                    return alive[0];
                }
                return null;
            }
            
        }
        #region System
        /// <summary>
        /// Hides only living sentinels and leaves their namebars alone. HideScourges, by contrast,
        /// also hides each namebar.
        /// </summary>
        private void HideSentinels()
        {
            IList<IAgent> alives = sentinels.Alives;
            for (int i = 0, count = alives.Count; i < count; ++i)
            {
                alives[i].dummyGameObject.SetActive(false);
            }
            UIFight.instance.AutoFlag = false;
        }

        private void HideScourges()
        {
            IList<IAgent> alives = scourges.Alives;
            for (int i = 0, count = alives.Count; i < count; ++i)
            {
                alives[i].dummyGameObject.SetActive(false);
                CombatManager.OnUpdateNamebar(alives[i].Key, false);
            }
        }

        // Private
        private void OnLoadingFinish(Hashtable args)
        {

            // The Hashtable sent by the camera event is not read. The reveal runs as a coroutine
            // so it can wait between heroes.
            CoroutineUtility.Instance.StartCoroutine(OnLoadingFinishAsync());
        }

        // Private
        private IEnumerator OnLoadingFinishAsync()
        {
            IList<IAgent> alives = sentinels.Alives;
            // Count is read once, so the loop walks the living sentinels as they were when the
            // reveal started. Each hero takes about 0.2 s plus any effect preload; for example,
            // three heroes take about 0.6 s before the final 1 s pause.
            for (int i = 0, Count = alives.Count; i < Count; ++i)
            {
                yield return new WaitForSeconds(spawnParticleDelay);

                if (!ResourceUtility.ContainsKey(FooteffectManager.FX_spawn))
                {
                    // The spawn effect is preloaded the first time it is needed, and the coroutine
                    // waits for that preload to finish before spawning it.
                    yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_spawn));
                }
                Transform fx = ResourceUtility.Spawn(FooteffectManager.FX_spawn);
                fx.parent = alives[i].transform;
                fx.localPosition = new Vector3(0f, 0.1f, 0f);
                fx.localRotation = Quaternion.identity;
                // Turning the effect off and then on re-runs its enable-time behaviour, even if
                // the spawned instance was already active.
                fx.gameObject.SetActive(false);
                fx.gameObject.SetActive(true);
                ResourceUtility.Despawn(fx, 5f);
                yield return new WaitForSeconds(spawnHeroDelay);

                alives[i].dummyGameObject.SetActive(true);
                alives[i].CrossFade(AnimationName.GetAnimationName("idle"), 0.3f, PlayMode.StopSameLayer);
                CombatManager.OnUpdateNamebar(alives[i].Key, true);
            }
            
            yield return new WaitForSeconds(spawnHeroDelay2);
            // Combat starts only after every sentinel is shown. The camera handler is removed last
            // so that a later smooth-down does not run the reveal again.
            CombatManager.Enable = true;
            ui_info_manager.instance.heroFightEnd();
            CameraController.OnSmoothDownComplete -= OnLoadingFinish;
        }

        private void OnComplete()
        {
            // The result is LOSE whenever every sentinel has died, even if all scourges are dead
            // too. Every other case ends as WIN.
            GameResult result = GameResult.WIN;
            if (sentinels.Dead == sentinels.Count)
            {
                result = GameResult.LOSE;
            }
            else if (scourges.Dead == scourges.Count && units.Count <= 0)
            {
                result = GameResult.WIN;
            }

            // GameEnd is flagged and the state is set to COMPLETE right away, while the result
            // sequence runs later in its coroutine.
            CombatController.GameEnd = true;
            UIFight.instance.complete();

            CoroutineUtility.Instance.StartCoroutine(OnComplete(result));
            missionState = MissionState.COMPLETE;
        }
		/// <summary>
		/// Starts the losing sequence directly, without setting GameEnd, calling UIFight complete
		/// or marking the mission COMPLETE. OnDead can therefore still reach OnComplete afterwards.
		/// </summary>
		public void mtOnCompleteLose()
		{
			GameResult result = GameResult.LOSE;
			CoroutineUtility.Instance.StartCoroutine(OnComplete(result));
		}
        // Private
        private IEnumerator OnComplete(GameResult gameResult)
        {
            // A 1.5 s pause, then the broadcast event, then the victory or failure effect, then 2
            // s more before the result screen: at least 3.5 s in all.
            yield return new WaitForSeconds(1.5f);
            // 触发任务完成事件
            MissionCompleteEvent evt = new MissionCompleteEvent();
            evt.eventType = mud.combat.EventType.MISSIONCOMPLETE;
            evt.broadcastType = BroadcastType.BROADCAST;
            evt.success = gameResult == GameResult.WIN ? true : false;
            CombatManager.OnEvent(0, evt);

            switch (gameResult)
            {
                case GameResult.WIN:
                    // The win effect plays on the camera's current target and is skipped when no
                    // agent has that key.
                    IAgent target = CombatManager.GetAgent(CameraController.TargetKey);
                    if (target != null)
                    {
                        yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(target, FooteffectManager.FX_victory, FooteffectManager.SFX_victory, true));
                    }
                    break;
                case GameResult.LOSE:
                    // The failure effect plays on the first alive scourge reported by
                    // MissionUtility and is skipped when there is none.
                    IList<IAgent> agents = MissionUtility.AliveScourges;
                    if (agents.Count > 0 && agents[0] != null)
                    {
                        yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agents[0], FooteffectManager.FX_failure, FooteffectManager.SFX_failure, false));
                    }
                    break;
            }
            
            yield return new WaitForSeconds(2f);
            OnGameResult(gameResult);
        }

        // Private
        private void OnGameResult(GameResult gameResult)
        {
		   
            UIFight.instance.pass_flg = true;
            if (gameResult == GameResult.WIN)
            {
               
                UIArena.instance.endArena(true);
            }
            else
            {
               
                UIArena.instance.endArena(false);
            }
        }

        // Private
        private bool Register(List<hero.heroinfo> heros, Vector3 spawnPoint, Vector3 spawnDirection, int teamID, bool self, bool active)
        {
            // Returns false for a null list, or as soon as any conversion fails. Entries with
            // herotype 0 are skipped but still keep their slot.
            if (heros == null) { return false; }

            int count = heros.Count;
            // Positions are computed for the whole list, so position i always belongs to hero i.
            // For example, with three heroes and the middle one skipped, the other two keep slots
            // 0 and 2.
            Vector3[] positions = CombatController.CalculatePositions(spawnPoint, spawnDirection, count);
            Unit unit = null;
            for (int i = 0; i < count; ++i)
            {
                if (heros[i].herotype == 0) { continue; }

                unit = MissionUtility.Converter(missionType, heros[i], positions[i], spawnDirection, null, teamID, self, active);
                if (unit == null) { return false; }
                units.Add(unit);

                // Each registered hero raises its camp's Total; summons are added later, in
                // OnSpawn.
                switch (unit.teamID)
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
            return true;
        }

        // Private
        private void RegisterUnitPrefabs(Unit unit)
        {
            if (unit == null) { return; }

            // Dummy and Shadow are needed as soon as any unit is registered. The Contains checks
            // keep the list free of duplicates, so each prefab is preloaded once.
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
                for (int i = 0, count = unit.skills.Count; i < count; ++i)
                {
                    // Skills with no config or no prefab list add nothing, and empty prefab names
                    // are skipped.
                    SkillConfig cfg = SkillConfigManager.GetSkillConfig(unit.skills[i]);
                    if (cfg != null && cfg.prefabs != null)
                    {
                        for (int j = 0, num = cfg.prefabs.Count; j < num; ++j)
                        {
                            if (!string.IsNullOrEmpty(cfg.prefabs[j]) && !prefabs.Contains(cfg.prefabs[j]))
                            {
                                prefabs.Add(cfg.prefabs[j]);
                            }
                        }
                    }
                }
            }
        }

        // Private
        private IEnumerator LoadAsync()
        {
            // Progress goes to 1, 2, 4 and 40 through the fixed steps, then the prefabs fill 40 to
            // 90, and 101 signals completion.
            OnProgressbarUpdateCallback(1f);
            yield return CoroutineUtility.Instance.StartCoroutine(BGMManager.PreloadArena(id));
            OnProgressbarUpdateCallback(2f);
            yield return CoroutineUtility.Instance.StartCoroutine(FooteffectManager.Preload());
            OnProgressbarUpdateCallback(4f);
            yield return CoroutineUtility.Instance.StartCoroutine(load_scene.instance.loadscenefromconfig(scene));
            
            OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");   // 静态合批处理
            PathData.instance.loadPath();
            AmbienceManager.Register(load_scene.instance.m_root);
            OnProgressbarUpdateCallback(40f);

            int Count = prefabs.Count;
            // This is float division. With five prefabs, each one adds 10, giving 50, 60 and so on
            // up to 90. With no prefabs the division gives infinity, but the loop never uses it.
            float pro = 50f / Count;
            for (int i = 0; i < Count; ++i)
            {
                yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(prefabs[i]));
                OnProgressbarUpdateCallback(40f + pro * (i + 1));
            }

            // Agents are created only after the scene and every prefab have loaded.
            Load();
            OnProgressbarUpdateCallback(101f);
        }

        // Private
        private void Load()
        {
            // i stays 0 while count drops each pass, so every pass takes the front unit and
            // removes it, emptying the list in order. A unit whose agent creation fails is still
            // removed.
            for (int i = 0, count = units.Count; i < count; --count)
            {
                IAgent agent = MissionUtility.CreateAgent(units[i]);
                if (agent != null)
                {
                    OnSpawn(agent);
                    MissionUtility.SetAgentMisc(agent.Attributes);
                }
                units.RemoveAt(i);
            }

            // The camera and the chosen role both go to the first living sentinel, or to null if
            // none spawned alive.
            CombatController.ChangeCamera(DefaultHero);
            CombatController.SetChooseRole(DefaultHero);
            AmbienceManager.Play();
        }

        private void OnProgressbarUpdateCallback(float progress)
        {
            if (progressUpdateCallback != null) { progressUpdateCallback(progress); }
        }

        #endregion
    }
}
