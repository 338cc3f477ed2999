/*
 * Runs one battle mission between a hero team (sentinels) and a monster team (scourges), from
 * building it out of config data through loading, play and result. OnCreate registers every hero
 * and monster as a pending Unit and gathers the prefab names they need, then LoadAsync preloads
 * audio, effects, the scene and those prefabs while reporting progress. Load spawns the units that
 * are not marked for refresh; the rest stay in the units list until RefreshMonster spawns them by
 * group when a sentinel walks into a spawn point's radius. OnSpawn and OnDead keep the two camps'
 * counts, and OnDead ends the mission once one camp is wiped out and has no pending units left.
 * OnClear releases the lists and detaches the refresh callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud.utility;
using mud.combat.agent;
using mud.combat;

namespace mud
{
    public class HiddenBattle : IMission
    {
        /// <summary>
        /// Team ID for heroes; OnSpawn, OnDead and Register route agents and units to the sentinel
        /// camp by this value.
        /// </summary>
        private const int sentinelTeamID = 1;

        /// <summary>
        /// Team ID for monsters, routed to the scourge camp the same way.
        /// </summary>
        private const int scourgeTeamID = 10000;

        private const float refreshRadius = 25f * 25f;

        /// <summary>
        /// Seconds waited before each hero's spawn effect in OnLoadingFinishAsync.
        /// </summary>
        private const float spawnParticleDelay = 0.1f;

        /// <summary>
        /// Seconds between a hero's spawn effect and showing its model.
        /// </summary>
        private const float spawnHeroDelay = 0.1f;

        /// <summary>
        /// Seconds waited after the last hero appears before combat is enabled.
        /// </summary>
        private const float spawnHeroDelay2 = 1f;

        private HiddenBattleCamp sentinels;

        private HiddenBattleCamp scourges;

        private UIProgressUpdateCallback progressUpdateCallback;

        private int id;

        private string scene;

        private List<string> prefabs;

        /// <summary>
        /// Units registered but not yet turned into agents; after Load only units marked for
        /// refresh remain here, and RefreshMonster removes them as it spawns them.
        /// </summary>
        private List<Unit> units;

        /// <summary>
        /// Copied from the difficulty's config; each point is removed once it triggers, so it fires
        /// at most once.
        /// </summary>
        private List<SpawnPoint> scourgesSpawnPoints;

        /// <summary>
        /// True while RefreshMonster is registered with UpdateUtility, so OnClear pops it only if
        /// it was pushed.
        /// </summary>
        private bool refresh;

        private List<BufInfo> bufIDList;

        private List<BufEffectInfo> bufEffectList;

        /// <summary>
        /// Leaves the mission INVALID until OnCreate runs; the team IDs are put on the camps here
        /// so they match the constants used for routing.
        /// </summary>
        public HiddenBattle()
        {
            missionType = MissionType.HIDDENBATTLE;
            missionState = MissionState.INVALID;
            sentinels = new HiddenBattleCamp();
            scourges = new HiddenBattleCamp();
            sentinels.TeamID = sentinelTeamID;
            scourges.TeamID = scourgeTeamID;
            id = 0;
            scene = null;
            prefabs = new List<string>();
            units = new List<Unit>();
            scourgesSpawnPoints = new List<SpawnPoint>();
            refresh = false;
            bufIDList = new List<BufInfo> ();
            bufEffectList = new List<BufEffectInfo> ();
        }

        /// <summary>
        /// Checks the config, the scene entry and the difficulty in turn, returning false with the
        /// state left at LOADINGSTART on any failure. Heroes are placed around the first start
        /// position and turned by the first Y direction; monsters use their own mapping positions.
        /// Heroes are registered before monsters, and the loading coroutine starts only after both
        /// succeed.
        /// </summary>
        public override bool OnCreate(IMissionConfig config)
        {
            missionState = MissionState.LOADINGSTART;
            HiddenBattleConfig hidden_battle_config = config as HiddenBattleConfig;
            if (null == hidden_battle_config || null == hidden_battle_config.heros || !ConfigManager.fuben_dict.ContainsKey(hidden_battle_config.id))
            {
                return false;
            }
            FUBEN_ALL info = ConfigManager.fuben_dict[hidden_battle_config.id];
            if (null == info || null == info.info || null == info.mapping_info)
            {
                Debuger.Log("Scene config has error [scene id : " + hidden_battle_config.id + "]");
                return false;
            }
            if (!info.mapping_info.ContainsKey(hidden_battle_config.diff))
            {
                Debuger.Log("Scene config don't has this diff [scene id : " + hidden_battle_config.id + "]");
                return false;
            }
            id = info.info.id;
            scene = info.info.sencename;
            if (null != info.mapping_info[hidden_battle_config.diff].spawnPoints)
            {
                for (int i = 0, iMax = info.mapping_info[hidden_battle_config.diff].spawnPoints.Count; i < iMax; ++i)
                {
                    scourgesSpawnPoints.Add(info.mapping_info[hidden_battle_config.diff].spawnPoints[i]);
                }
            }
            // Only index 0 of the start position and direction lists is read, so the config must
            // hold at least one entry in each.
            Vector3 pos = info.mapping_info[hidden_battle_config.diff].pos_start[0];
            Vector3 dir = new Vector3(0, info.mapping_info[hidden_battle_config.diff].pos_dirct[0], 0);
            heroSpawnPoint = pos;
            if (!Register(hidden_battle_config.heros, pos, dir, sentinelTeamID, true, false))
            {
                Debuger.Log("register hero error!");
                return false;
            }
            if (!Register(info.mapping_info[hidden_battle_config.diff].monster_map, scourgeTeamID, false, true))
            {
                Debuger.Log("register monster error!");
                return false;
            }
            MissionUtility.CreateWayPoint(info.mapping_info[hidden_battle_config.diff].wayPoints);
            CoroutineUtility.Instance.StartCoroutine(LoadAsync());
            missionState = MissionState.LOADING;
            return true;
        }

        public override bool OnLoading(float progress)
        {
            return true;
        }

        /// <summary>
        /// Moves the state through LOADINGEND and START to UPDATE in one call. The private
        /// OnLoadingFinish handler is attached before the camera smooth-down starts;
        /// OnLoadingFinishAsync detaches it when it ends.
        /// </summary>
        public override bool OnLoadingFinish()
        {
            CameraController.Enable = true;
            missionState = MissionState.LOADINGEND;
            CameraController.OnSmoothDownComplete += OnLoadingFinish;
            CameraController.SmoothDown = true;
            CombatController.GameStart = false;
            UIFight.instance.AutoFlag = false;
            InputController.InitData();
            missionState = MissionState.START;
            BGMManager.CreateBattle(id);
            missionState = MissionState.UPDATE;
            return true;
        }

        /// <summary>
        /// Summons are counted here because they never go through Register; registered units were
        /// already counted there. Agents of any other team are ignored.
        /// </summary>
        public override void OnSpawn(IAgent agent)
        {
            if (null == agent)
            {
                return;
            }
            switch (agent.TeamID)
            {
                case sentinelTeamID:
                    sentinels.OnSpawn(agent);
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

        /// <summary>
        /// Deaths that reincarnate, or that come after completion, change no counts.
        /// </summary>
        public override void OnDead(IAgent agent, bool reincarnate)
        {
            if (null == agent || missionState == MissionState.COMPLETE || reincarnate)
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
            // && binds tighter than ||, so the mission ends when either camp has all of its
            // counted agents dead and no pending units of that team left in units. A sentinel
            // death while a refresh-marked sentinel unit is still pending does not end the
            // mission.
            if (sentinels.Dead == sentinels.Count && SentinelsUnitAllRefreshed
                || scourges.Dead == scourges.Count && ScourgesUnitAllRefreshed)
            {
                OnComplete();
            }
            else
            {
                // The potion effect is left only when the death does not end the mission.
                CreateBufEffect(agent);
            }
        }

        public override void OnFinishGuide()
        {
            CoroutineUtility.Instance.StartCoroutine(PlayStartMusic());
        }

        /// <summary>
        /// After this call all collections and camps are null, so the properties return null and no
        /// other method may run. Combat is disabled first, before the camps are torn down.
        /// </summary>
        public override void OnClear()
        {
			CombatManager.Enable = false;
			CombatManager.Clear();
			if (null != sentinels)
			{
				sentinels.Clear();
				sentinels = null;
			}
			if (null != scourges)
			{
				scourges.Clear();
				scourges = null;
			}
			if (null != prefabs)
			{
				prefabs.Clear();
				prefabs = null;
			}
			if (null != units)
			{
				units.Clear();
				units = null;
			}
            if (null != scourgesSpawnPoints)
            {
                scourgesSpawnPoints.Clear();
                scourgesSpawnPoints = null;
            }
            if (null != bufIDList)
            {
                bufIDList.Clear();
                bufIDList = null;
            }
            if (null != bufEffectInfoList)
            {
                bufEffectList.Clear();
                bufEffectList = null;
            }
			// The flag ensures RefreshMonster is popped only if Load pushed it.
			if (refresh)
			{
				refresh = false;
				UpdateUtility.Pop(UpdateCallBackType.SLOWLOGIC, RefreshMonster);
			}
        }

        /// <summary>
        /// The setter casts, so assigning any ICamp that is not a HiddenBattleCamp throws
        /// InvalidCastException.
        /// </summary>
        public override ICamp Sentinels
        {
            get
            {
                return sentinels;
            }
            set
            {
                sentinels = (HiddenBattleCamp)value;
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
                scourges = (HiddenBattleCamp)value;
            }
        }

        /// <summary>
        /// Returns the live list of pending units, not a copy; it is null after OnClear.
        /// </summary>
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
            {
                return bufEffectList;
            }
            set
            {
                bufEffectList = value;
            }
        }

        /// <summary>
        /// First alive sentinel, or null when none is alive; Load uses it for the camera and the
        /// selected role.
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

        /// <summary>
        /// Hides each alive sentinel's model and turns auto mode off; OnLoadingFinishAsync shows
        /// the models again one by one.
        /// </summary>
        private void HideSentinels()
        {
            IList<IAgent> alives = sentinels.Alives;
            for (int i = 0, iMax = alives.Count; i < iMax; ++i)
            {
                alives[i].dummyGameObject.SetActive(false);
            }
            UIFight.instance.AutoFlag = false;
        }

        /// <summary>
        /// Signature matches the camera's smooth-down event; it only hands off to the coroutine.
        /// </summary>
        private void OnLoadingFinish(Hashtable args)
        {
            CoroutineUtility.Instance.StartCoroutine(OnLoadingFinishAsync());
        }

        /// <summary>
        /// Brings heroes in one at a time: for n heroes the sequence lasts n × (0.1 + 0.1) + 1
        /// seconds plus any preload time, for example 1.6 s for three heroes. The alive list and
        /// its count are read once at the start.
        /// </summary>
        private IEnumerator OnLoadingFinishAsync()
        {
			IList<IAgent> alives = sentinels.Alives;
			int Count = alives.Count;
            for(int i = 0; i < Count; ++i)
            {
                // delay
                yield return new WaitForSeconds(spawnParticleDelay);

                // The spawn effect is preloaded on first use if LoadAsync did not load it.
                if (!ResourceUtility.ContainsKey(FooteffectManager.FX_spawn))
                {
                    yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_spawn));
                }
                Transform fx = ResourceUtility.Spawn(FooteffectManager.FX_spawn);
                fx.parent = alives[i].transform;
                fx.localPosition = new Vector3(0, 0.1f, 0);
                fx.localRotation = Quaternion.identity;
                // Turning the pooled effect off and on again makes Unity run its OnEnable, so a
                // reused instance restarts.
                fx.gameObject.SetActive(false);
                fx.gameObject.SetActive(true);
                // The effect goes back to the pool after 5 seconds.
                ResourceUtility.Despawn(fx, 5);

                // delay
                yield return new WaitForSeconds(spawnHeroDelay);

                // 显示
                alives[i].dummyGameObject.SetActive(true);
                alives[i].CrossFade(AnimationName.GetAnimationName("idle"), 0.3f, PlayMode.StopSameLayer);
                CombatManager.OnUpdateNamebar(alives[i].Key, true);
            }
            yield return new WaitForSeconds(spawnHeroDelay2);

            // Combat is enabled only after every hero is visible and the final delay has passed.
            CombatManager.Enable = true;
            ui_info_manager.instance.heroFightEnd();
            CameraController.OnSmoothDownComplete -= OnLoadingFinish;
        }

        /// <summary>
        /// WIN is the default. When the sentinel camp is fully dead the result is LOSE, even if the
        /// scourges are also all dead, because that check comes first. Setting GameEnd and the
        /// state here stops further OnDead calls from completing again.
        /// </summary>
        private void OnComplete()
        {
            GameResult result = GameResult.WIN;
            if (sentinels.Dead == sentinels.Count)
            {
                result = GameResult.LOSE;
            }
            else
            {
                if (scourges.Dead == scourges.Count && units.Count <= 0)
                {
                    result = GameResult.WIN;
                }
            }
            CombatController.GameEnd = true;
            UIFight.instance.complete();
            CoroutineUtility.Instance.StartCoroutine(OnComplete(result));
            missionState = MissionState.COMPLETE;
        }

        /// <summary>
        /// Waits 1.5 s, broadcasts the completion event, plays the victory effect on the camera
        /// target or the failure effect on the first alive scourge, waits 2 s more, then shows the
        /// result, so the end screen appears at least 3.5 s after the last death.
        /// </summary>
        private IEnumerator OnComplete(GameResult gameResult)
        {
            yield return new WaitForSeconds(1.5f);

            MissionCompleteEvent eventInfo = new MissionCompleteEvent();
            eventInfo.eventType = EventType.MISSIONCOMPLETE;
            eventInfo.broadcastType = BroadcastType.BROADCAST;
            eventInfo.success = gameResult == GameResult.WIN ? true : false;
            CombatManager.OnEvent(0, eventInfo);
            switch (gameResult)
            {
                // SentinelsType play victory anim
                case GameResult.WIN:
                    IAgent agent = CombatManager.GetAgent(CameraController.TargetKey);
                    if (null != agent)
                    {
                        yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agent, FooteffectManager.FX_victory, FooteffectManager.SFX_victory, true));
                    }
                    break;
                // ScourgesType play victory anim
                case GameResult.LOSE:
                    IList<IAgent> agents = MissionUtility.AliveScourges;
                    if (agents.Count > 0 && null != agents[0])
                    {
                        yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agents[0], FooteffectManager.FX_failure, FooteffectManager.SFX_failure, false));
                    }
                    break;
            }
            // delay
            yield return new WaitForSeconds(2.0f);

            OnGameResult(gameResult);
        }

        private void OnGameResult(GameResult gameResult)
        {
            UIFight.instance.endHiddenBattle(gameResult, sentinels.Dead, true);
        }

        /// <summary>
        /// The position array is sized by the full list, so a skipped entry with herotype 0 still
        /// keeps its slot and the other heroes keep their places. A failed conversion returns false
        /// at once and leaves the units already added in the list.
        /// </summary>
        private bool Register(List<hero.heroinfo> heros, Vector3 spawnPoint, Vector3 spawnDirection, int teamID, bool self, bool active)
        {
            if (null == heros)
            {
                return false;
            }
            int count = heros.Count;
            // 计算出坐标点
            Vector3[] positions = CombatController.CalculatePositions(spawnPoint, spawnDirection, count);
            Unit unit = null;
            for (int i = 0; i < count; ++i)
            {
                if (heros[i].herotype == 0)
                {
                    continue;
                }
                unit = MissionUtility.Converter(missionType, heros[i], positions[i], spawnDirection, null, teamID, self, active);
                if (null == unit)
                {
                    return false;
                }
                units.Add(unit);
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

        /// <summary>
        /// Monsters take their positions from their own mapping entries. As with heroes, one failed
        /// conversion stops registration with false.
        /// </summary>
        private bool Register(List<monster_mapping> monsters, int teamID, bool self, bool active)
        {
            if (null == monsters)
            {
                return false;
            }
            int count = monsters.Count;
            Unit unit = null;
            for (int i = 0; i < count; ++i)
            {
                unit = MissionUtility.Converter(monsters[i], null, teamID, self, active);
                if (null == unit)
                {
                    return false;
                }
                units.Add(unit);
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

        /// <summary>
        /// Gathers each distinct prefab name the unit needs: the shared dummy and shadow, its
        /// model, every skill prefab and its buff prefabs. Empty names and duplicates are skipped,
        /// so LoadAsync preloads each prefab once.
        /// </summary>
        private void RegisterUnitPrefabs(Unit unit)
        {
            if (null == unit)
            {
                return;
            }
            // dummy
            if (!prefabs.Contains("Dummy"))
            {
                prefabs.Add("Dummy");
            }
            // shadow
            if (!prefabs.Contains("Shadow"))
            {
                prefabs.Add("Shadow");
            }
            // model
            if (!string.IsNullOrEmpty(unit.modelName) && !prefabs.Contains(unit.modelName))
            {
                prefabs.Add(unit.modelName);
            }
            // skill
            if (null != unit.skills)
            {
                int iMax = unit.skills.Count;
                for (int i = 0; i < iMax; ++i)
                {
                    SkillConfig skill_config = SkillConfigManager.GetSkillConfig(unit.skills[i]);
                    if (null == skill_config || null == skill_config.prefabs)
                    {
                        continue;
                    }
                    int jMax = skill_config.prefabs.Count;
                    for (int j = 0; j < jMax; ++j)
                    {
                        if (!string.IsNullOrEmpty(skill_config.prefabs[j]) && !prefabs.Contains(skill_config.prefabs[j]))
                        {
                            prefabs.Add(skill_config.prefabs[j]);
                        }
                    }
                }
            }
            // buf prefab
            SkillConfig buff_config = SkillConfigManager.GetSkillConfig(unit.buffID);
            if (null != buff_config && null != buff_config.prefabs)
            {
                for (int i = 0, iMax = buff_config.prefabs.Count; i < iMax; ++i)
                {
                    if (!string.IsNullOrEmpty(buff_config.prefabs[i]) && !prefabs.Contains(buff_config.prefabs[i]))
                    {
                        prefabs.Add(buff_config.prefabs[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Reports 1 to 4 for the early preloads, 40 once the scene is in, 40 to 90 across the
        /// prefabs, and 101 after Load, which marks completion.
        /// </summary>
        private IEnumerator LoadAsync()
        {
            OnProgressbarUpdateCallback(1);

            yield return CoroutineUtility.Instance.StartCoroutine(BGMManager.PreloadBattle(id));

            OnProgressbarUpdateCallback(2);

            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_redbottle));

            OnProgressbarUpdateCallback(3);

            yield return CoroutineUtility.Instance.StartCoroutine(FooteffectManager.Preload());

            OnProgressbarUpdateCallback(4);

            // scene
            yield return CoroutineUtility.Instance.StartCoroutine(load_scene.instance.loadscenefromconfig(scene));
            OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");
            PathData.instance.loadPath();
            AreaData.instance.loadArea();
            // Ambience
            AmbienceManager.Register(load_scene.instance.m_root);
            OnProgressbarUpdateCallback(40);

            // units
            int Count = prefabs.Count;
            // With 4 prefabs pro is 12.5, giving 52.5, 65, 77.5 and 90. The division is float, so
            // zero prefabs gives no exception and the loop is skipped.
            float pro = 50.0f / Count;
            for (int i = 0; i < Count; ++i)
            {
                // unit
                yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(prefabs[i]));
                OnProgressbarUpdateCallback(40 + pro * (i + 1));
            }

            Load();
			
            OnProgressbarUpdateCallback(101);
        }

        /// <summary>
        /// Spawns each unit not marked for refresh and removes it from units. Refresh-marked units
        /// stay, and RefreshMonster is registered only when some remain and there are spawn points
        /// to trigger them. Load runs after the scene and prefabs are loaded.
        /// </summary>
        private void Load()
        {
			refresh = false;
			
            // unit
            int unitCount = units.Count;
            // i moves forward only when nothing is removed, because RemoveAt shifts the next unit
            // into slot i.
            for (int i = 0; i < unitCount; )
            {
                if (!units[i].refresh)
                {
                    IAgent agent = MissionUtility.CreateAgent(units[i]);
                    if (null != agent)
                    {
                        OnSpawn(agent);
                        MissionUtility.SetAgentMisc(agent.Attributes);
                        if (agent.Type == RoleType.BOSS)
                        {
						    agent.CrossFade(AnimationName.GetAnimationName("idle"), 0.3f, PlayMode.StopSameLayer);
                        }
                    }
                    // The unit is removed even when CreateAgent returns null, so a failed agent is
                    // never retried.
                    units.RemoveAt(i);
                    --unitCount;
                }
                else
                {
                    ++i;
                }
            }

			if (units.Count > 0 && scourgesSpawnPoints.Count > 0)
			{
				refresh = true;
				UpdateUtility.Push(UpdateCallBackType.SLOWLOGIC, RefreshMonster);
			}

            CombatController.ChangeCamera(DefaultHero);
            CombatController.SetChooseRole(DefaultHero);
            AmbienceManager.Play();
        }

		/// <summary>
		/// Runs on the slow logic update. It works only while no scourge agent is alive and both
		/// spawn points and pending units remain. It takes the first spawn point that any alive
		/// sentinel is inside, removes it, and spawns every pending unit with that point's group
		/// ID. If no point is reached, groupID stays -1 and nothing spawns.
		/// </summary>
		private void RefreshMonster()
		{
            if (ScourgesAllDead && scourgesSpawnPoints.Count > 0 && units.Count > 0)
			{
				int iMax = scourgesSpawnPoints.Count;
				int i = 0;
                int groupID = -1;
                IAgent agent = null;
				for ( ; i < iMax; ++i)
				{
					if (NeedRefresh(scourgesSpawnPoints[i].position, scourgesSpawnPoints[i].radius))
					{
						groupID = scourgesSpawnPoints[i].groupID;
						scourgesSpawnPoints.RemoveAt(i);
						break;
					}
				}
				iMax = units.Count;
				// Same removal pattern as Load: i moves forward only when nothing is removed, and
				// each matching unit is removed even if its agent could not be created.
				for (i = 0; i < iMax && groupID != -1; )
				{
					if (units[i].groupID == groupID)
					{
                        agent = MissionUtility.CreateAgent(units[i]);
                        if (null != agent && null != agent)
                        {
                            OnSpawn(agent);
                            MissionUtility.SetAgentMisc(agent.Attributes);
                        }
                        units.RemoveAt(i);
                        --iMax;
					}
					else
					{
						++i;
					}
				}
			}
		}

        /// <summary>
        /// True when the scourge camp's alive list is null or empty, or when every agent in it
        /// carries the sentinel team ID.
        /// </summary>
        private bool ScourgesAllDead
        {
            get
            {
                IList<IAgent> scourgeAlives = scourges.Alives;
                if (scourgeAlives == null)
                {
                    return true;
                }
                for (int i = 0, iMax = scourgeAlives.Count; i < iMax; ++i)
                {
                    if (scourgeAlives[i].TeamID != sentinelTeamID)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// True when no pending unit belongs to the sentinel team; OnDead needs it before the
        /// sentinels count as defeated.
        /// </summary>
        private bool SentinelsUnitAllRefreshed
        {
            get
            {
                for (int i = 0, iMax = units.Count; i < iMax; ++i)
                {
                    if (units[i].teamID == sentinelTeamID)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// True when no pending unit belongs to the scourge team; an empty units list makes both
        /// checks true.
        /// </summary>
        private bool ScourgesUnitAllRefreshed
        {
            get
            {
                for (int i = 0, iMax = units.Count; i < iMax; ++i)
                {
                    if (units[i].teamID == scourgeTeamID)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Compares each alive sentinel's horizontal squared distance to the point directly with
        /// radius, so radius acts as a squared distance. For example, an offset of (3, 5, 4) drops
        /// its y to give 9 + 16 = 25, which a radius of 25 accepts. With no alive sentinels it
        /// returns false.
        /// </summary>
        private bool NeedRefresh(Vector3 position, float radius)
        {
            IList<IAgent> alives = sentinels.Alives;
            if (null == alives || alives.Count <= 0)
            {
                return false;
            }
            for (int i = 0, iMax = alives.Count; i < iMax; ++i)
            {
                Vector3 offset = alives[i].Position - position;
                offset.y = 0f;
                if (offset.sqrMagnitude <= radius)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Progress reports are dropped while no callback is set.
        /// </summary>
        private void OnProgressbarUpdateCallback(float progress)
        {
            if (null != progressUpdateCallback)
            {
                progressUpdateCallback(progress);
            }
        }

        // buf effect
        private void CreateBufEffect(IAgent agent)
        {
			// Only agents with a positive BuffID leave a potion effect at the spot where they
			// died, recorded in bufEffectList.
			if (agent.BuffID > 0) 
			{
				// The spawned effect is not returned to the pool here; its transform is stored
				// with the buff ID in bufEffectList, which bufEffectInfoList exposes.
				Transform effect = ResourceUtility.Spawn(FooteffectManager.FX_redbottle);
				effect.position = agent.Position;
				BufEffectInfo bf_info = new BufEffectInfo ();
				bf_info.bufID = agent.BuffID;
				bf_info.tf = effect;
				bufEffectList.Add (bf_info);
			}
		}

        /// <summary>
        /// Waits one frame and does nothing else; OnFinishGuide starts it.
        /// </summary>
        private IEnumerator PlayStartMusic()
        {
            yield return null;
        }
    }
}
