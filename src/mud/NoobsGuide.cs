/*
 * Runs a tutorial battle mission. OnCreate looks up the dungeon and difficulty in
 * ConfigManager.fuben_dict and sorts its monster map: listed hero ids become player units, some
 * enemy units are held back by guide level, and the rest are queued. It also collects prefab names
 * for preloading. The LoadAsync coroutine preloads music, effects, the scene and the prefabs while
 * reporting progress, and then Load spawns agents. Two NoobsGuideCamp instances count the agents
 * of team 1 and team 10000 through OnSpawn and OnDead. A side that is all dead, with none of its
 * units still queued and no hidden monsters waiting, ends the battle. Queued units flagged refresh
 * are spawned later, by spawn-point group, once a hero comes close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud.utility;
using mud.combat;
using mud.combat.agent;

namespace mud
{
	/// <summary>
	/// id keys fuben_dict, and diff keys that dungeon's mapping_info. guideLevel chooses which
	/// enemy indices are held back. heros lists the monster ids that become player heroes, in that
	/// order.
	/// </summary>
	public class NoobsGuideConfig : IMissionConfig
	{
		public int id;
		public int diff;
		public int guideLevel;
		public List<int> heros;
	}

	/// <summary>
	/// Tracks the agents of one team. agents keeps every spawned agent and alives only the living
	/// ones. count goes up on each spawn and dead on each death. Total is raised only by the
	/// mission, never by the camp itself.
	/// </summary>
	public class NoobsGuideCamp : ICamp
	{
		public NoobsGuideCamp()
		{
			teamID = 0;
			agents = new List<IAgent>();
			alives = new List<IAgent>();
			total = 0;
			count = 0;
			dead = 0;
		}

		/// <summary>
		/// Nothing checks for duplicates, so spawning the same agent twice adds it to the lists
		/// twice and counts it twice.
		/// </summary>
		public override void OnSpawn(IAgent agent)
		{
			if (agent == null)
			{
				return;
			}

			// Agents spawned dead are recorded and counted in Count and Dead but never enter
			// alives.
			agents.Add(agent);
			if (!agent.Dead)
			{
				alives.Add(agent);
				++count;
			}
			else
			{
				++count;
				++dead;
			}
		}

		/// <summary>
		/// Removes every alives entry whose Key matches, and any null entry, adding one to dead for
		/// each removal. After RemoveAt, i stays put so that the shifted element is checked too.
		/// With alives [A, null, B] and A dying, both A and null go and dead rises by 2. An agent
		/// no longer in alives changes nothing.
		/// </summary>
		public override void OnDead(IAgent agent)
		{
			if (agent == null)
			{
				return;
			}

			// This local shadows the field count, so a death never lowers the camp's Count. Dead
			// climbs toward Count instead.
			int count = alives.Count;
			int i = 0;
			while (i < count)
			{
				if (alives[i] == null || alives[i].Key == agent.Key)
				{
					alives.RemoveAt(i);
					--count;
					++dead;
					continue;
				}
				++i;
			}
		}

		public override IList<IAgent> Agents { get { return agents; } set { agents = value; } }
		public override IList<IAgent> Alives { get { return alives; } set { alives = value; } }
		public override int Total { get { return total; } set { total = value; } }
		public override int Count { get { return count; } set { count = value; } }
		public override int Dead { get { return dead; } set { dead = value; } }
		public override int TeamID { get { return teamID; } set { teamID = value; } }

		/// <summary>
		/// The lists are emptied in place, so anyone holding a list from Agents or Alives sees it
		/// empty as well.
		/// </summary>
		public override void Clear()
		{
			teamID = 0;
			agents.Clear();
			alives.Clear();
			total = 0;
			count = 0;
			dead = 0;
		}

		private int teamID;
		private IList<IAgent> agents;
		private IList<IAgent> alives;
		private int total;
		private int count;
		private int dead;
	}

	public class NoobsGuide : IMission
	{
		/// <summary>
		/// The mission stays INVALID until OnCreate runs. The two camps get their fixed team IDs
		/// here.
		/// </summary>
		public NoobsGuide()
		{
			missionType = MissionType.NOOBSGUIDE;
			missionState = MissionState.INVALID;

			sentinels = new NoobsGuideCamp();
			scourges = new NoobsGuideCamp();
			sentinels.TeamID = NoobsGuide.sentinelTeamID;
			scourges.TeamID = scourgeTeamID;

			id = 0;
			scene = null;
			prefabs = new List<string>();
			units = new List<Unit>();
			scourgesSpawnPoints = new List<SpawnPoint>();
			refresh = false;
			bufIDList = new List<BufInfo>();
			bufEffectList = new List<BufEffectInfo>();
			guideLevel = 0;
		}

		/// <summary>
		/// Static, so it is shared by every NoobsGuide instance. Register fills it,
		/// showHiddenMonster drains it and OnClear empties it. While it holds anything, OnDead
		/// never completes the mission.
		/// </summary>
		private static List<Unit> _hiddenmonster = new List<Unit>();

		/// <summary>
		/// A config of another type makes the cast throw, while a null config passes the cast and
		/// fails the check below. On any false return the state stays LOADINGSTART.
		/// </summary>
		public override bool OnCreate(IMissionConfig config) 
		{
			missionState = MissionState.LOADINGSTART;
			NoobsGuideConfig ng = (NoobsGuideConfig)config;
			if (ng == null || ng.heros == null || !ConfigManager.fuben_dict.ContainsKey(ng.id))
			{
				return false;
			}

			FUBEN_ALL fb = ConfigManager.fuben_dict[ng.id];
			if (fb == null || fb.info == null || fb.mapping_info == null)
			{
				Debuger.Log("Scene config has error [scene id : " + ng.id + "]");
				return false;
			}
			if (!fb.mapping_info.ContainsKey(ng.diff))
			{
				Debuger.Log("Scene config don't has this diff [scene id : " + ng.id + "]");
				return false;
			}

			id = fb.info.id;
			scene = fb.info.sencename;
			guideLevel = ng.guideLevel;
			players = ng.heros;
			// A hero id that no monster mapping carries leaves its slot null.
			orderedPlayers = new Unit[players.Count];
			// The spawn points are copied so that RefreshMonster can remove used points without
			// touching the config.
			if (fb.mapping_info[ng.diff].spawnPoints != null)
			{
				int count = fb.mapping_info[ng.diff].spawnPoints.Count;
				for (int i = 0; i < count; ++i)
				{
					scourgesSpawnPoints.Add(fb.mapping_info[ng.diff].spawnPoints[i]);
				}
			}
			Vector3 heroSpawnPoint = fb.mapping_info[ng.diff].pos_start[0];
			this.heroSpawnPoint = heroSpawnPoint;
			// Register must run before LoadAsync starts, because LoadAsync preloads the prefab
			// names that Register collects.
			if (!Register(fb.mapping_info[ng.diff].monster_map))
			{
				Debuger.Log("register monster error!");
				return false;
			}
			MissionUtility.CreateWayPoint(fb.mapping_info[ng.diff].wayPoints);
			
			// Unity runs LoadAsync up to its first yield inside StartCoroutine, so progress 1 is
			// reported while the state is still LOADINGSTART.
			CoroutineUtility.Instance.StartCoroutine(LoadAsync());
			missionState = MissionState.LOADING;

			return true;
		}

		public override bool OnLoading(float progress)
		{
			return true;
		}

		/// <summary>
		/// The state passes LOADINGEND and START within this one call and ends at UPDATE. The
		/// Hashtable overload is subscribed before SmoothDown is set, so it fires when the camera
		/// finishes its descent. It then reveals the heroes and unsubscribes itself.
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
		/// Agents of any other team are ignored. Summons raise Total here because Register only
		/// counted the configured units.
		/// </summary>
		public override void OnSpawn(IAgent agent)
		{
			if (agent == null)
			{
				return;
			}

			switch (agent.TeamID)
			{
				case NoobsGuide.sentinelTeamID:
					sentinels.OnSpawn(agent);
					if (agent.Type == RoleType.SUMMON)
					{
						sentinels.Total += 1;
					}
					break;
				case NoobsGuide.scourgeTeamID:
					scourges.OnSpawn(agent);
					if (agent.Type == RoleType.SUMMON)
					{
						scourges.Total += 1;
					}
					break;
			}
		}

		/// <summary>
		/// The mission ends when one side's Dead equals its Count, none of that side's units are
		/// still queued, and no hidden monsters wait. For example, scourges with Count 3 and Dead
		/// 3, no scourge in units and an empty _hiddenmonster complete the mission and skip the
		/// buff effect. Deaths after COMPLETE, and reincarnations, change nothing.
		/// </summary>
		public override void OnDead(IAgent agent, bool reincarnate)
		{
			if (agent == null || missionState == MissionState.COMPLETE || reincarnate)
			{
				return;
			}

			switch (agent.TeamID)
			{
				case NoobsGuide.sentinelTeamID:
					sentinels.OnDead(agent);
					break;
				case NoobsGuide.scourgeTeamID:
					scourges.OnDead(agent);
					break;
			}

			if ((sentinels.Dead == sentinels.Count && SentinelsUnitAllRefreshed) ||
				(scourges.Dead == scourges.Count && ScourgesUnitAllRefreshed))
			{
				if (_hiddenmonster.Count == 0)
				{
					OnComplete();
					return;
				}
			}

			MissionUtility.CreateBufEffect(agent);
		}

		public override void OnFinishGuide()
		{
			CoroutineUtility.Instance.StartCoroutine(PlayStartMusic());
		}

		/// <summary>
		/// The camps and lists are set to null, so Sentinels, Scourges, DefaultHero and the update
		/// callbacks must not run after this. RefreshMonster is popped only when the refresh flag
		/// shows Load pushed it.
		/// </summary>
		public override void OnClear()
		{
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
			if (refresh)
			{
				refresh = false;
				UpdateUtility.Pop(UpdateCallBackType.SLOWLOGIC, RefreshMonster);
			}

			_hiddenmonster.Clear();
		}

		public override List<BufInfo> bufInfoList { get { return bufIDList; } set { bufIDList = value; } }
		public override List<BufEffectInfo> bufEffectInfoList { get { return bufEffectList; } set { bufEffectList = value; } }
		/// <summary>
		/// Assigning any ICamp that is not a NoobsGuideCamp throws InvalidCastException.
		/// </summary>
		public override ICamp Sentinels { get { return sentinels; } set { sentinels = (NoobsGuideCamp)value; } }
		public override ICamp Scourges { get { return scourges; } set { scourges = (NoobsGuideCamp)value; } }
		public IList<Unit> Units { get { return units; } }
		public override UIProgressUpdateCallback OnUIProgressUpdateCallback { get { return progressUpdateCallback; } set { progressUpdateCallback = value; } }

		/// <summary>
		/// Returns the first living sentinel, or null when none is alive.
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

		private void HideSentinels()
		{
			IList<IAgent> alives = sentinels.Alives;
			int count = alives.Count;
			for (int i = 0; i < count; ++i)
			{
				alives[i].dummyGameObject.SetActive(false);
			}

			UIFight.instance.AutoFlag = false;
		}

		private void OnLoadingFinish(Hashtable args)
		{
			CoroutineUtility.Instance.StartCoroutine(OnLoadingFinishAsync());
		}

		/// <summary>
		/// For each living hero it waits 0.1 s, plays the spawn effect 0.1 units above the hero,
		/// waits another 0.1 s, and then shows the hero idle with its name bar. With three heroes
		/// that takes about 0.6 s, plus 1 s before combat is enabled. The effect is preloaded only
		/// if it isn't cached yet.
		/// </summary>
		private IEnumerator OnLoadingFinishAsync()
		{
			IList<IAgent> alives = sentinels.Alives;
			int Count = alives.Count;
			for (int i = 0; i < Count; ++i)
			{
				yield return new WaitForSeconds(0.1f);
				
				// create fx
				if (!ResourceUtility.ContainsKey(FooteffectManager.FX_spawn))
				{
					yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_spawn));
				}
				Transform fx = ResourceUtility.Spawn(FooteffectManager.FX_spawn);
				fx.parent = alives[i].transform;
				fx.localPosition = new Vector3(0, 0.1f, 0);
				fx.localRotation = Quaternion.identity;
				// Turning the object off and on fires OnDisable and OnEnable, so a reused pooled
				// instance starts over.
				fx.gameObject.SetActive(false);
				fx.gameObject.SetActive(true);
				ResourceUtility.Despawn(fx, 5f);
				
				// show hero
				yield return new WaitForSeconds(0.1f);
				alives[i].dummyGameObject.SetActive(true);
				alives[i].CrossFade(AnimationName.GetAnimationName("idle"), 0.3f, PlayMode.StopAll);
				CombatManager.OnUpdateNamebar(alives[i].Key, true);
			}
			yield return new WaitForSeconds(1.0f);
			CombatManager.Enable = true;
			ui_info_manager.instance.heroFightEnd();
			CameraController.OnSmoothDownComplete -= OnLoadingFinish;
		}

		/// <summary>
		/// The result defaults to WIN and becomes LOSE when every sentinel is dead. That test comes
		/// first, so when both sides are dead the result is a loss. Setting COMPLETE makes OnDead
		/// ignore any later deaths.
		/// </summary>
		private void OnComplete()
		{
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
			missionState = MissionState.COMPLETE;
		}

		/// <summary>
		/// After 1.5 s it broadcasts the result. It then plays the victory effect on the camera's
		/// target, or the failure effect on the first living scourge. Two seconds later it ends the
		/// battle UI with the sentinel death count, so at least 3.5 s pass before the result
		/// screen.
		/// </summary>
		private IEnumerator OnComplete(GameResult gameResult)
		{
			yield return new WaitForSeconds(1.5f);

			MissionCompleteEvent mce = new MissionCompleteEvent();
			mce.eventType = EventType.MISSIONCOMPLETE;
			mce.broadcastType = BroadcastType.BROADCAST;
			mce.success = gameResult == GameResult.WIN ? true : false;
			CombatManager.OnEvent(0, mce);

			switch (gameResult)
			{
				case GameResult.WIN:
				{
					IAgent agent = CombatManager.GetAgent(CameraController.TargetKey);
					if (agent != null)
					{
						yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agent, FooteffectManager.FX_victory, FooteffectManager.SFX_victory, true)); 
					}
					break;
				}
				case GameResult.LOSE:
				{
					IList<IAgent> agents = MissionUtility.AliveScourges;
					if (agents.Count > 0 && agents[0] != null)
					{
						yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agents[0], FooteffectManager.FX_failure, FooteffectManager.SFX_failure, false));
					}
					break;
				}
			}
			
			yield return new WaitForSeconds(2f);
			OnGameResult(gameResult);
		}

		private void OnGameResult(GameResult gameResult)
		{
			UIFight.instance.endBattle(gameResult, sentinels.Dead, true);
		}

		/// <summary>
		/// Mappings whose id is in heros become PLAYER units in that hero's slot. If two mappings
		/// share a hero id, the later one overwrites the slot. Every other mapping becomes a
		/// scourge unit, held back when its index matches the guide level: 0 at level 0, ≤1 at
		/// level 1, 10–12 at level 2, 8–10 at level 3. Other scourge units are queued in units. At
		/// level 2, index 11 is held back and index 9 is queued. A failed conversion returns false
		/// and leaves the earlier units registered.
		/// </summary>
		private bool Register(List<monster_mapping> monsters)
		{
			if (monsters == null)
			{
				return false;
			}

			int count = monsters.Count;
			Unit unit = null;
			for (int i = 0; i < count; ++i)
			{
				int index = HasPlayer(monsters[i].id);
				if (0 <= index)
				{
					unit = MissionUtility.Converter(monsters[i], null, NoobsGuide.sentinelTeamID, true, false);
					if (unit == null)
					{
						return false;
					}
					unit.type = RoleType.PLAYER;
					orderedPlayers[index] = unit;
				}
				else
				{
					unit = MissionUtility.Converter(monsters[i], null, NoobsGuide.scourgeTeamID, false, true);
					if (unit == null)
					{
						return false;
					}
					if (unit.index == 0 && guideLevel == 0)
					{
						_hiddenmonster.Add(unit);
					}
					else if (unit.index <= 1 && guideLevel == 1)
					{
						_hiddenmonster.Add(unit);
					}
					else if (unit.index <= 12 && unit.index >= 10 && guideLevel == 2)
					{
						_hiddenmonster.Add(unit);
					}
					else if (unit.index <= 10 && unit.index >= 8 && guideLevel == 3)
					{
						_hiddenmonster.Add(unit);
					}
					else
					{
						units.Add(unit);
					}
				}

				// Held-back units count toward Total here too, just like queued ones.
				switch (unit.teamID)
				{
					case NoobsGuide.sentinelTeamID:
						sentinels.Total += 1;
						break;
					case NoobsGuide.scourgeTeamID:
						scourges.Total += 1;
						break;
				}

				RegisterUnitPrefabs(unit);
			}
			
			return true;
		}

		/// <summary>
		/// Adds the names "Dummy" and "Shadow", the model name, and the prefabs of each skill
		/// config and of the buff's config to the preload list, skipping any name already listed.
		/// </summary>
		private void RegisterUnitPrefabs(Unit unit)
		{
			if (unit == null)
			{
				return;
			}
			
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
					SkillConfig sc = SkillConfigManager.GetSkillConfig(unit.skills[i]);
					if (sc != null && sc.prefabs != null)
					{
						int count2 = sc.prefabs.Count;
						for (int j = 0; j < count2; ++j)
						{
							if (!string.IsNullOrEmpty(sc.prefabs[j]) && !prefabs.Contains(sc.prefabs[j]))
							{
								prefabs.Add(sc.prefabs[j]);
							}
						}
					}
				}
			}

			SkillConfig sc2 = SkillConfigManager.GetSkillConfig(unit.buffID);
			if (sc2 != null && sc2.prefabs != null)
			{
				int count = sc2.prefabs.Count;
				for (int i = 0; i < count; ++i)
				{
					if (!string.IsNullOrEmpty(sc2.prefabs[i]) && !prefabs.Contains(sc2.prefabs[i]))
					{
						prefabs.Add(sc2.prefabs[i]);
					}
				}
			}
		}

		/// <summary>
		/// Steps 1 to 4 cover music, the red-bottle effect and the default effects, and 40 marks
		/// the scene as loaded. The prefabs share the next 50 points: ten prefabs add 5 each and
		/// reach 90. The value 101, after Load, signals completion.
		/// </summary>
		private IEnumerator LoadAsync()
		{
			OnProgressbarUpdateCallback(1);
			
			// load music
			yield return CoroutineUtility.Instance.StartCoroutine(BGMManager.PreloadBattle(id));
			OnProgressbarUpdateCallback(2);

			// load fx_redbottle
			yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_redbottle));
			OnProgressbarUpdateCallback(3);

			// load def fx files
			yield return CoroutineUtility.Instance.StartCoroutine(FooteffectManager.Preload());
			OnProgressbarUpdateCallback(4);

			//load scene
			yield return CoroutineUtility.Instance.StartCoroutine(load_scene.instance.loadscenefromconfig(scene));
			
			//optimize
			OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");

			//load paths
			PathData.instance.loadPath();
			AreaData.instance.loadArea();

			AmbienceManager.Register(load_scene.instance.m_root);

			OnProgressbarUpdateCallback(40);
			int Count = prefabs.Count;
			float pro = 50.0f / Count;
			for (int i = 0; i < Count; ++i)
			{
				yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(prefabs[i]));
				OnProgressbarUpdateCallback(40 + pro * (i + 1));
			}
			Load();

			OnProgressbarUpdateCallback(101);
		}
		
		/// <summary>
		/// Heroes spawn in orderedPlayers order, so DefaultHero is the first listed hero that
		/// spawned alive. Each spawned player gets 500 EP, and each boss gets its full MEP. Units
		/// not flagged refresh are spawned now and removed from the queue even if creation fails.
		/// Flagged units stay queued for RefreshMonster.
		/// </summary>
		private void Load()
		{
			refresh = false;
			int count = orderedPlayers.Length;
			for (int i = 0; i < count; ++i)
			{
				IAgent agent = MissionUtility.CreateAgent(orderedPlayers[i]);
				if (agent != null)
				{
					OnSpawn(agent);
					MissionUtility.SetAgentMisc(agent.Attributes);
					if (agent.Type == RoleType.BOSS)
					{
						agent.Attributes.ModifyAttribute(ModifierType.EP, combat.attribute.AttributeType.NUMERICAL, agent.Attributes.MEP.Total);
					}

					if (agent.Type == RoleType.PLAYER)
					{
						agent.Attributes.ModifyAttribute(ModifierType.EP, combat.attribute.AttributeType.NUMERICAL, 500);
					}
				}
			}

			count = units.Count;
			for (int i = 0; i < count; )
			{
				if (!units[i].refresh)
				{
					IAgent agent = MissionUtility.CreateAgent(units[i]);
					if (agent != null)
					{
						OnSpawn(agent);
						MissionUtility.SetAgentMisc(agent.Attributes);
						if (agent.Type == RoleType.BOSS)
						{
							agent.Attributes.ModifyAttribute(ModifierType.EP, combat.attribute.AttributeType.NUMERICAL, agent.Attributes.MEP.Total);
						}
					}

					units.RemoveAt(i);
					--count;
					continue;
				}
				++i;
			}

			// The refresh flag records the Push so that OnClear pops only a registered callback.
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
		/// Runs on the slow-logic update. It acts only while no enemy is alive and both spawn
		/// points and queued units remain. It takes the first spawn point with a hero in range and
		/// removes it, so each point fires once, and spawns every queued unit of that point's
		/// group. With groups [2, 5] and a hero near the second point, group 5 spawns and [2] is
		/// left.
		/// </summary>
		private void RefreshMonster()
		{
			if (!ScourgesAllDead || scourgesSpawnPoints.Count <= 0 || units.Count <= 0)
			{
				return;
			}

			int count = scourgesSpawnPoints.Count;
			int i = 0;
			int groupID = -1;
			IAgent agent = null;
			for (; i < count; ++i)
			{
				if (NeedRefresh(scourgesSpawnPoints[i].position, scourgesSpawnPoints[i].radius))
				{
					groupID = scourgesSpawnPoints[i].groupID;
					scourgesSpawnPoints.RemoveAt(i);
					break;
				}
			}

			count = units.Count;
			i = 0;
			while (i < count && groupID != -1)
			{
				if (units[i].groupID == groupID)
				{
					agent = MissionUtility.CreateAgent(units[i]);
					if (agent != null && agent != null)
					{
						agent.CrossFade(AnimationName.GetAnimationName("idle"), 0.3f, PlayMode.StopAll);
						OnSpawn(agent);
						MissionUtility.SetAgentMisc(agent.Attributes);
					}
					units.RemoveAt(i);
					--count;
					continue;
				}
				++i;
			}
		}

		/// <summary>
		/// Returns true for a null list, an empty list, or a list whose entries all carry the
		/// sentinel team ID.
		/// </summary>
		private bool ScourgesAllDead
		{
			get
			{
				IList<IAgent> alives = scourges.Alives;
				if (alives == null)
				{
					return true;
				}

				int count = alives.Count;
				for (int i = 0; i < count; ++i)
				{
					if (alives[i].TeamID != NoobsGuide.sentinelTeamID)
					{
						return false;
					}
				}
				return true;
			}
		}

		private bool SentinelsUnitAllRefreshed
		{
			get
			{
				int count = units.Count;
				for (int i = 0; i < count; ++i)
				{
					if (units[i].teamID == NoobsGuide.sentinelTeamID)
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
				int count = units.Count;
				for (int i = 0; i < count; ++i)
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
		/// Heights are ignored by zeroing y. The squared distance is compared with radius as given,
		/// so a radius of 25 admits heroes within 5 units.
		/// </summary>
		private bool NeedRefresh(Vector3 position, float radius)
		{
			IList<IAgent> alives = sentinels.Alives;
			if (alives == null || alives.Count <= 0)
			{
				return false;
			}

			int count = alives.Count;
			for (int i = 0; i < count; ++i)
			{
				Vector3 delta = alives[i].Position - position;
				delta.y = 0;
				if (delta.sqrMagnitude <= radius)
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

		private IEnumerator PlayStartMusic()
		{
			yield return null;
		}

		/// <summary>
		/// Returns the index of the first matching hero id. It returns -1 when players is null or
		/// the id is absent.
		/// </summary>
		private int HasPlayer(int id)
		{
			if (players == null)
			{
				return -1;
			}

			int count = players.Count;
			for (int i = 0; i < count; ++i)
			{
				if (players[i] == id)
				{
					return i;
				}
			}

			return -1;
		}

        /// <summary>
        /// Spawns each held-back unit as a summon, registers it through OnSpawn, and then empties
        /// the list. That lets OnDead complete the mission once a side is all dead. Guide levels 2
        /// and 3 set no target.
        /// </summary>
        public void showHiddenMonster()
        {
            Debuger.LogError("showHiddenMonster");
			foreach(Unit unit in _hiddenmonster)
			{
				IAgent agent = MissionUtility.CreateSummon(unit);
				if (agent != null)
				{
					OnSpawn(agent);
					MissionUtility.SetAgentMisc(agent.Attributes);
				}
				if(guideLevel == 0)
				{
					UIFight.instance.noobs1_2Start(agent);
					// At guideLevel 0 the hidden monster targets the third living hero when at
					// least three heroes are alive; at level 1 it targets the first.
					if (Sentinels.Alives.Count > 2)
					{
						agent.AIController.m_InputData.targetAgent = Sentinels.Alives[2];
					}
				}
				else if(guideLevel == 1)
				{
					agent.AIController.m_InputData.targetAgent = Sentinels.Alives[0];
				}
			}
			_hiddenmonster.Clear();
        }

		#region private attribute
		private NoobsGuideCamp sentinels;
		private NoobsGuideCamp scourges;
		private UIProgressUpdateCallback progressUpdateCallback;
		private List<BufInfo> bufIDList;
		private List<BufEffectInfo> bufEffectList;

		private int id;
		private string scene;
		private List<string> prefabs;
		/// <summary>
		/// Queue of scourge units not yet spawned. Load and RefreshMonster remove units as they
		/// spawn them.
		/// </summary>
		private List<Unit> units;
		/// <summary>
		/// Hero units indexed by their position in players.
		/// </summary>
		private Unit[] orderedPlayers;
		private List<SpawnPoint> scourgesSpawnPoints;
		private bool refresh;
        private const int sentinelTeamID = 1;
		private const int scourgeTeamID = 10000;
		private const float refreshRadius = 25 * 25;
		private List<int> players;
		private const float spawnParticleDelay = 0.1f;
		private const float spawnHeroDelay = 0.1f;
		private const float spawnHeroDelay2 = 1.0f;
		/// <summary>
		/// Values 0 to 3 pick a hidden-index range in Register. Any other value holds nothing back.
		/// </summary>
		public int guideLevel;
		#endregion
	}
}

/// <summary>
/// Plain record of one configured unit. The mission here reads index, teamID, groupID, refresh,
/// modelName, skills and buffID, and sets type.
/// </summary>
public class Unit
{
	public Unit(){}

	public int index;
	public int id;
	public float damageToEnergy;
	public int level;
	public string modelName;
	public Vector3 position;
	public Vector3 direction;
	public int teamID;
	public RoleType type;
	public List<int> skills;
	public veldarex.ATTR white;
	public veldarex.EQUIPATTR green;
	public veldarex.ATTR rune;
	public float attackRange;
	public float radius;
	public float damageRadius;
	public string deadsound;
	public float height;
	public float viewRange;
	public int allfireProbility;
	public int groupID; //刷怪ID
	public float MHP;
	public float HP;
	public float EP;
	public bool self;
	public bool refresh;		
	public int buffID;
	public bool active;	
}
