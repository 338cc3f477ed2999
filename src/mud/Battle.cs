/*
 * Runs a standard battle mission. OnCreate reads the dungeon config for the chosen difficulty,
 * registers the heroes on the sentinel team and the monster map on the scourge team as Unit
 * records, collects the prefab names they need, and starts LoadAsync. LoadAsync preloads audio,
 * effects, the scene and those prefabs while reporting progress, then Load turns each non-refresh
 * unit into a live agent. The two BattleCamp objects keep spawn totals and deaths, and OnDead
 * compares them to end the mission through OnComplete. OnClear releases every list and unhooks the
 * monster refresh callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud;
using mud.utility;
using mud.combat;
using mud.combat.agent;
using mud.combat.skill;
using mud.combat.artificial;
using mud.combat.attribute;
using mud.combat.ai;

namespace mud
{
	public class Battle : IMission
	{
		/// <summary>
		/// OnSpawn, OnDead and Register route agents and units to a camp by these IDs; any other
		/// team ID is counted in neither camp.
		/// </summary>
		private const int sentinelTeamID = 1;
		private const int scourgeTeamID = 10000;
		private const float refreshRadius = 25f * 25f;
		/// <summary>
		/// Pacing of the hero entrance in OnLoadingFinishAsync, in seconds. spawnParticleDelay also
		/// serves there as the 0.1 height offset of the spawn effect.
		/// </summary>
		private const float spawnParticleDelay = 0.1f;
		private const float spawnHeroDelay = 0.1f;
		private const float spawnHeroDelay2 = 1.0f;
		
		private BattleCamp sentinels;
		private BattleCamp scourges;
		private UIProgressUpdateCallback progressUpdateCallback;
		private int id;
		private string scene;
		/// <summary>
		/// Distinct resource names gathered by RegisterUnitPrefabs and preloaded one by one in
		/// LoadAsync.
		/// </summary>
		private List<string> prefabs;
		/// <summary>
		/// Units that are registered but not yet spawned. Load and RefreshMonster remove each unit
		/// as they create its agent, so what remains are refresh units waiting for their spawn
		/// group.
		/// </summary>
		private List<Unit> units;
		/// <summary>
		/// Spawn points that are still unused. RefreshMonster removes each one when it fires, so a
		/// point triggers at most once.
		/// </summary>
		private List<SpawnPoint> scourgesSpawnPoints;
		/// <summary>
		/// True only while RefreshMonster is pushed on the slow-logic update, so OnClear knows it
		/// has to pop it.
		/// </summary>
		private bool refresh;
		private List<BufInfo> bufIDList;
		private List<BufEffectInfo> bufEffectList;
		
		public Battle ()
		{
			this.missionType = MissionType.BATTLE;
			this.missionState = MissionState.INVALID;
			
			this.sentinels = new BattleCamp ();
			this.scourges = new BattleCamp ();
			this.sentinels.TeamID = sentinelTeamID;
			this.scourges.TeamID = scourgeTeamID;
			
			this.id = 0;
			this.scene = null;
			this.prefabs = new List<string>();
			this.units = new List<Unit>();
			this.scourgesSpawnPoints = new List<SpawnPoint>();
			this.refresh = false;
			this.bufIDList = new List<BufInfo> ();
			this.bufEffectList = new List<BufEffectInfo> ();
		}
		
		public sealed override bool OnCreate (IMissionConfig config)
		{
			// The state is set before validation, so a create that fails stays in LOADINGSTART.
			this.missionState = MissionState.LOADINGSTART;		
			
			// The explicit cast throws for a config of another type; only null reaches the check
			// below.
			BattleConfig battleConfig = (BattleConfig)config;
			if (battleConfig == null || battleConfig.heros == null || 
				!ConfigManager.fuben_dict.ContainsKey (battleConfig.id))
				return false;
			
			FUBEN_ALL fuben = ConfigManager.fuben_dict [battleConfig.id];
			if(fuben == null || fuben.info == null || fuben.mapping_info == null) {
				Debuger.Log("Scene config has error [scene id : " + battleConfig.id + "]");
				return false;
			}
			
			if(!fuben.mapping_info.ContainsKey(battleConfig.diff)) {
				Debuger.Log("Scene config don't has this diff [scene id : " + battleConfig.id + "]");
				return false;
			}
			
			this.id = fuben.info.id;
			this.scene = fuben.info.sencename;
			
			// Spawn points are copied into the mission's own list, so removals in RefreshMonster
			// leave the config data unchanged.
			if(fuben.mapping_info[battleConfig.diff].spawnPoints != null) {
				int Count = fuben.mapping_info[battleConfig.diff].spawnPoints.Count;
				for(int i = 0; i < Count; i++) {
					this.scourgesSpawnPoints.Add(fuben.mapping_info[battleConfig.diff].spawnPoints[i]);
				}
			}
			
			// Only the first start position and direction entry are used. The direction value
			// becomes the Y component of a Vector3 with X and Z set to zero.
			Vector3 spawnPoint = fuben.mapping_info[battleConfig.diff].pos_start[0];
			Vector3 spawnDirection = new Vector3(0.0f, (float)fuben.mapping_info[battleConfig.diff].pos_dirct[0], 0.0f);
			this.heroSpawnPoint = spawnPoint;
			// Heroes are registered before monsters. A failure in either step aborts the create,
			// but units already added stay in units.
			if (!Register (battleConfig.heros, spawnPoint, spawnDirection, 
			               sentinelTeamID, true, false)) {
				Debuger.Log("register hero error!");
				return false;				
			}
			
			if (!Register (fuben.mapping_info[battleConfig.diff].monster_map, scourgeTeamID, false, true)) {
				Debuger.Log("register monster error!");
				return false;
			}
			
			MissionUtility.CreateWayPoint(fuben.mapping_info[battleConfig.diff].wayPoints);

			// Loading continues in a coroutine, so OnCreate returns while the state is still
			// LOADING.
			CoroutineUtility.Instance.StartCoroutine (LoadAsync ());
			this.missionState = MissionState.LOADING;
			return true;
		}
		
		public sealed override bool OnLoading (float progress)
		{
			return true;
		}
		
		public sealed override bool OnLoadingFinish ()
		{
			CameraController.Enable = true;		
			missionState = MissionState.LOADINGEND;
			// The handler is attached before SmoothDown is set, so it is in place when the
			// camera's smooth-down reports completion.
			CameraController.OnSmoothDownComplete += OnLoadingFinish;
			CameraController.SmoothDown = true;		
			
			CombatController.GameStart = false;
			UIFight.instance.AutoFlag = false;
			
			InputController.InitData();		
			
			// The state moves through START to UPDATE within this one call.
			missionState = MissionState.START;
			BGMManager.CreateBattle(id);
			missionState = MissionState.UPDATE;
			return true;
		}
		
		public sealed override void OnSpawn (IAgent agent)
		{
			if (agent == null)
				return;
			
			switch (agent.TeamID) 
			{
				// A summon adds to its own team's Total.
				case sentinelTeamID:
					sentinels.OnSpawn (agent);
					if(agent.Type == RoleType.SUMMON) 
					{
						sentinels.Total += 1;
					}
					break;
				case scourgeTeamID:
					scourges.OnSpawn (agent);
					if(agent.Type == RoleType.SUMMON) 
					{
						scourges.Total += 1;
					}
					break;
			}
		}
		
		public sealed override void OnDead (IAgent agent, bool reincarnate)
		{
			// Deaths are ignored after COMPLETE, so OnComplete runs only once.
			if (agent == null || missionState == MissionState.COMPLETE)
				return;
			
			// A reincarnating agent is not recorded as dead in its camp.
			if (reincarnate == true) 
			{
				return;
			}
			{
				switch (agent.TeamID) 
				{
					case sentinelTeamID:
						sentinels.OnDead (agent);
						break;
					case scourgeTeamID:
						scourges.OnDead (agent);
						break;
				}
			}

			// A side loses only when its whole camp is dead and none of its units wait for a
			// refresh. For example, with 5 scourges spawned and 5 dead but one scourge refresh
			// unit left in units, the mission goes on and a buff effect is created instead.
			if ((sentinels.Dead == sentinels.Count && SentinelsUnitAllRefreshed)
				|| (scourges.Dead == scourges.Count && ScourgesUnitAllRefreshed))
				OnComplete ();
			else
				MissionUtility.CreateBufEffect(agent);
		}
		
		public sealed override void OnFinishGuide ()
		{
			CoroutineUtility.Instance.StartCoroutine (PlayStartMusic ());
		}
		
		public sealed override ICamp Sentinels {
			get {
				return this.sentinels;
			}
			set {
				this.sentinels = (BattleCamp)value;
			}
		}
		
		public sealed override ICamp Scourges {
			get {
				return this.scourges;
			}
			set {
				this.scourges = (BattleCamp)value;
			}
		}
		
		public IList<Unit> Units {
			get {
				return this.units;
			}
		}
		
		public sealed override UIProgressUpdateCallback OnUIProgressUpdateCallback {
			get {
				return this.progressUpdateCallback;
			}
			set {
				this.progressUpdateCallback = value;
			}
		}
		
		public sealed override List<BufInfo> bufInfoList {
			get {
				return bufIDList;
			}
			set {
				bufIDList = value;
			}
		}
		
		public sealed override List<BufEffectInfo> bufEffectInfoList {
			get {
				return bufEffectList;
			}
			set {
				bufEffectList = value;
			}
		}
		
		public sealed override void OnClear ()
		{	
			CombatManager.Enable = false;
			CombatManager.Clear ();			
			
			if (sentinels != null) {
				sentinels.Clear ();
				sentinels = null;
			}
			
			if (scourges != null) {
				scourges.Clear ();
				scourges = null;
			}

			if (prefabs != null) {
				prefabs.Clear ();
				prefabs = null;
			}

			if (units != null) {
				units.Clear ();
				units = null;
			}
			
			if (scourgesSpawnPoints != null) {
				scourgesSpawnPoints.Clear ();
				scourgesSpawnPoints = null;
			}

			if (bufIDList != null) {
				bufIDList.Clear ();
				bufIDList = null;
			}

			if (bufEffectList != null) {
				bufEffectList.Clear ();
				bufEffectList = null;
			}
			
			if (refresh) {
				refresh = false;
				UpdateUtility.Pop (UpdateCallBackType.SLOWLOGIC, RefreshMonster);
			}
		}
		
		/// <summary>
		/// Falls back to null when no sentinel is alive; Load passes the result to the camera and
		/// role selection.
		/// </summary>
		private IAgent DefaultHero {
			get {
				IList<IAgent> ret = this.sentinels.Alives;
				if (ret.Count > 0)
					return ret [0];
				else
					return null;
			}
		}
		
		/// <summary>
		/// Hides the model of each living sentinel and turns off the auto-fight flag.
		/// </summary>
		private void HideSentinels ()
		{
			IList<IAgent> agents = this.sentinels.Alives;
			int Count = agents.Count;
			for (int i = 0; i < Count; i ++) {
				agents[i].dummyGameObject.SetActive(false);
			}
			UIFight.instance.AutoFlag = false;
		}
		
		/// <summary>
		/// Overload used as the camera smooth-down handler; it starts the hero entrance.
		/// </summary>
		private void OnLoadingFinish(Hashtable args)
		{
			CoroutineUtility.Instance.StartCoroutine (OnLoadingFinishAsync ());
		}
		
		/// <summary>
		/// Heroes appear one after another. With 3 heroes and the effect already cached, combat is
		/// enabled after about 3 × (0.1 + 0.1) + 1.0 = 1.6 seconds.
		/// </summary>
		private IEnumerator OnLoadingFinishAsync () 
		{
			IList<IAgent> alives = this.sentinels.Alives;
			int Count = alives.Count;
			for (int i = 0; i < Count; i ++){
				yield return new WaitForSeconds(spawnParticleDelay);
				
				// The spawn effect is preloaded here only when the cache does not already hold it.
				if(!ResourceUtility.ContainsKey(FooteffectManager.FX_spawn))
					yield return CoroutineUtility.Instance.StartCoroutine (ResourceUtility.Preload (FooteffectManager.FX_spawn));
				
				Transform fx = ResourceUtility.Spawn (FooteffectManager.FX_spawn);
				fx.parent = alives[i].transform;
				fx.localPosition = new Vector3(0.0f, spawnParticleDelay, 0.0f);
				fx.localRotation = Quaternion.identity;
				// Deactivating and then activating restarts the effect on a pooled instance; it is
				// despawned again after 5 seconds.
				fx.gameObject.SetActive(false);
				fx.gameObject.SetActive(true);
				ResourceUtility.Despawn(fx, 5.0f);
				
				yield return new WaitForSeconds(spawnHeroDelay);
				alives[i].dummyGameObject.SetActive(true);
				alives[i].CrossFade(AnimationName.GetAnimationName("idle"));
				CombatManager.OnUpdateNamebar(alives[i].Key, true);
			}
			
			yield return new WaitForSeconds(spawnHeroDelay2);
			CombatManager.Enable = true;
			ui_info_manager.instance.heroFightEnd ();
			
			// Unsubscribing keeps later smooth-downs from replaying the entrance.
			CameraController.OnSmoothDownComplete -= OnLoadingFinish;
		}
	
		private void OnComplete ()
		{
			// The result defaults to WIN. LOSE takes priority whenever all sentinels are dead,
			// even if every scourge is dead too.
			GameResult gameResult = GameResult.WIN;
			
			if (sentinels.Dead == sentinels.Count) {
				gameResult = GameResult.LOSE;
			} else if (scourges.Dead == scourges.Count && units.Count <= 0) {
				gameResult = GameResult.WIN;
			}
			
			CombatController.GameEnd = true;
			UIFight.instance.complete();
			
			CoroutineUtility.Instance.StartCoroutine (OnComplete (gameResult));
			
			// The coroutine waits 1.5 seconds before its first action, so the state is already
			// COMPLETE by then and further deaths are ignored.
			this.missionState = MissionState.COMPLETE;
		}
		
		private IEnumerator OnComplete (GameResult gameResult)
		{		
			yield return new WaitForSeconds (1.5f);
			
			MissionCompleteEvent evt = new MissionCompleteEvent();
			evt.eventType = EventType.MISSIONCOMPLETE;
			evt.broadcastType = BroadcastType.BROADCAST;
			evt.success = (gameResult == GameResult.WIN ? true : false);
			CombatManager.OnEvent( 0, evt);
			
			switch(gameResult)
			{
			case GameResult.WIN:
				// The victory effect plays on the agent the camera follows; it is skipped if that
				// key no longer resolves to an agent.
				IAgent agent = CombatManager.GetAgent(CameraController.TargetKey);
				if(agent != null)
					yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agent, 
						FooteffectManager.FX_victory, FooteffectManager.SFX_victory, true));
				break;
			case GameResult.LOSE:
				// The defeat effect plays on the first living scourge, if there is one.
				IList<IAgent> agents = MissionUtility.AliveScourges;
				if(agents.Count > 0 && agents[0] != null)
					yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agents[0], 
						FooteffectManager.FX_failure, FooteffectManager.SFX_failure, false));
				break;
			}
			yield return new WaitForSeconds (2.0f);
			OnGameResult(gameResult);
		}

		private void OnGameResult (GameResult gameResult)
		{
			UIFight.instance.endBattle(gameResult, sentinels.Dead, true);
		}

		/// <summary>
		/// Builds one Unit for each hero and counts it toward its team's Total. It returns false on
		/// a null list or on the first conversion that fails.
		/// </summary>
		private bool Register (List<hero.heroinfo> heros, Vector3 spawnPoint, Vector3 spawnDirection, 
		                       int teamID, bool self, bool active)
		{
			if (heros == null)
				return false;

			int Count = heros.Count;
			// Positions are computed for every entry, including skipped ones, so hero i always
			// takes slot i.
			Vector3[] positions = CombatController.CalculatePositions (spawnPoint, spawnDirection, Count);

			Unit unit = null;
			for (int i =0; i < Count; i++) {
				// Entries with herotype 0 are skipped and their formation slot stays empty.
				if (heros[i].herotype == 0)
					continue;
				unit = MissionUtility.Converter (this.missionType, heros[i], positions[i], spawnDirection, null, 
				                     teamID, self, active);
				if (unit == null) {
					return false;
				}
				units.Add (unit);

				switch (unit.teamID) {
				case sentinelTeamID:
					sentinels.Total += 1;
					break;
				case scourgeTeamID:
					scourges.Total += 1;
					break;
				}
				RegisterUnitPrefabs (unit);
			}

			return true;
		}

		/// <summary>
		/// Works like the hero overload but without positions: each monster entry carries its own
		/// placement data into Converter.
		/// </summary>
		private bool Register (List<monster_mapping> monsters, int teamID, bool self, bool active)
		{
			if (monsters == null)
				return false;

			int Count = monsters.Count;
			Unit unit = null;

			for (int i =0; i < Count; i++) {
				unit = MissionUtility.Converter (monsters[i], null, 
				                     teamID, self, active);
				if (unit == null) {
					return false;
				}
				units.Add (unit);

				switch (unit.teamID) {
				case sentinelTeamID:
					sentinels.Total += 1;
					break;
				case scourgeTeamID:
					scourges.Total += 1;
					break;
				}

				RegisterUnitPrefabs (unit);
			}

			return true;
		}

		private void RegisterUnitPrefabs (Unit unit)
		{
			if (unit == null)
				return;

			// Dummy and Shadow are added once as soon as any unit is registered.
			if (!prefabs.Contains ("Dummy"))
				prefabs.Add ("Dummy");
			if (!prefabs.Contains ("Shadow"))
				prefabs.Add ("Shadow");

			if (!string.IsNullOrEmpty (unit.modelName) && !prefabs.Contains (unit.modelName))
				prefabs.Add (unit.modelName);

			if (unit.skills != null) {
				int Count = unit.skills.Count;
				for (int i = 0; i < Count; i ++)
				{
					// The prefabs of each skill config are added if the name is non-empty and not
					// yet listed; a missing skill config is skipped.
					SkillConfig skill = SkillConfigManager.GetSkillConfig(unit.skills[i]);
					if (skill == null || skill.prefabs == null)
						continue;
					int num = skill.prefabs.Count;
					for(int j = 0; j < num; j++)
					{
						if (!string.IsNullOrEmpty (skill.prefabs [j]) && !prefabs.Contains (skill.prefabs [j]))
							prefabs.Add (skill.prefabs [j]);
					}
				}
			}

			SkillConfig buff = SkillConfigManager.GetSkillConfig (unit.buffID);
			if (buff != null && buff.prefabs != null) {
				int Count = buff.prefabs.Count;
				for (int i = 0; i < Count; i ++) {
					if (!string.IsNullOrEmpty (buff.prefabs [i]) && !prefabs.Contains (buff.prefabs [i]))
						prefabs.Add (buff.prefabs [i]);
				}
			}

			// The death sound is appended each time a unit carries one, without the duplicate
			// check used for the other names.
			if (!string.IsNullOrEmpty (unit.deadsound)) {
				prefabs.Add (unit.deadsound);
			}
		}

		private IEnumerator LoadAsync ()
		{
			// Progress goes 1, 2, 3 and 4 during the preload steps, 40 after the scene, then
			// spreads 50 points over the prefabs and ends at 101 after Load.
			OnProgressbarUpdateCallback (1.0f);
			yield return CoroutineUtility.Instance.StartCoroutine (BGMManager.PreloadBattle (id));
			OnProgressbarUpdateCallback (2.0f);
			yield return CoroutineUtility.Instance.StartCoroutine (ResourceUtility.Preload (FooteffectManager.FX_redbottle));
			OnProgressbarUpdateCallback (3.0f);
			yield return CoroutineUtility.Instance.StartCoroutine (FooteffectManager.Preload());
			OnProgressbarUpdateCallback (4.0f);
			
			yield return CoroutineUtility.Instance.StartCoroutine (load_scene.instance.loadscenefromconfig (scene));
			OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");
			PathData.instance.loadPath ();
			AreaData.instance.loadArea();
			AmbienceManager.Register(load_scene.instance.m_root);
			
			OnProgressbarUpdateCallback (40.0f);
			
			int prefabCount = prefabs.Count;
			// With 10 prefabs pro is 5, so progress reports 45, 50 and so on up to 90. With no
			// prefabs the loop does not run.
			float pro = 50.0f / (float)prefabCount;
			for (int i =0; i < prefabCount; i ++) {
				yield return CoroutineUtility.Instance.StartCoroutine (ResourceUtility.Preload (prefabs [i]));
				OnProgressbarUpdateCallback (40.0f + pro * (i + 1));
			}
			
			Load ();

			OnProgressbarUpdateCallback (101f);
		}

		private void Load ()
		{
			refresh = false;

			int Count = units.Count;
			// The index advances only when a unit is kept, because RemoveAt shifts the next unit
			// into slot i. For [A, R, B], where only R is a refresh unit, A and B are spawned and
			// units ends as [R].
			for(int i = 0; i < Count; ) {
				if(!units[i].refresh) {
					IAgent agent = MissionUtility.CreateAgent(units[i]);
					if(agent != null)
					{
						OnSpawn(agent);
						MissionUtility.SetAgentMisc(agent.Attributes);
						// A boss starts with extra EP equal to half of its MEP total.
						if( agent.Type == RoleType.BOSS)
							agent.Attributes.ModifyAttribute(ModifierType.EP, mud.combat.attribute.AttributeType.NUMERICAL, agent.Attributes.MEP.Total*0.5f, false);
					}
					units.RemoveAt(i);
					Count--;
				} else {
					i ++;
				}
			}

			// Refresh polling starts only if there are leftover units and also spawn points to
			// release them.
			if (units.Count > 0 && scourgesSpawnPoints.Count > 0) {
				refresh = true;
				UpdateUtility.Push (UpdateCallBackType.SLOWLOGIC, RefreshMonster);
			}

			CombatController.ChangeCamera (DefaultHero);
			CombatController.SetChooseRole (DefaultHero);
			
			AmbienceManager.Play ();
		}

		private void RefreshMonster ()
		{
			// A group is released only once the scourge camp has no living agents that fail the
			// ScourgesAllDead test.
			if (!ScourgesAllDead || scourgesSpawnPoints.Count <= 0 || units.Count <= 0)
				return;

			int Count = scourgesSpawnPoints.Count;
			int i = 0;
			int id = -1;
			// Only the first spawn point that a living sentinel has reached fires on each tick,
			// and its groupID selects the units to spawn.
			for (; i < Count; i++) {
				if (NeedRefresh (scourgesSpawnPoints[i].position, scourgesSpawnPoints[i].radius)) {
					id = scourgesSpawnPoints[i].groupID;
					scourgesSpawnPoints.RemoveAt (i);
					break;
				}
			}
			
			IAgent agent = null;
			Count = units.Count;
			i = 0;
			// If no point fired, id stays -1 and nothing spawns. Otherwise every unit of that
			// group is spawned and removed, using the same in-place removal as Load.
			while(i < Count && id != -1) {
				if(units[i].groupID == id) {
					agent = MissionUtility.CreateAgent (units[i]);
					if(agent != null && agent != null) {
						OnSpawn(agent);
						MissionUtility.SetAgentMisc(agent.Attributes);
					}
					units.RemoveAt(i);
					Count--;
				} else {
					i ++;
				}
			}
		}

		/// <summary>
		/// True when Alives is null or empty, or when every agent in it has the sentinel team ID.
		/// </summary>
		private bool ScourgesAllDead {
			get {
				IList<IAgent> agents = scourges.Alives;
				if (agents == null)
					return true;
				int Count = agents.Count;
				for(int i = 0; i < Count; i ++)
				{
					if(agents[i].TeamID != sentinelTeamID)
						return false;
				}
				
				return true;
			}
		}

		/// <summary>
		/// True when units holds no unit of that team; both end checks in OnDead use these
		/// properties.
		/// </summary>
		private bool SentinelsUnitAllRefreshed {
			get {
				int Count = units.Count;
				for(int i = 0; i < Count; i ++) {
					if (units[i].teamID == sentinelTeamID)
						return false;
				}
				return true;
			}
		}
		
		private bool ScourgesUnitAllRefreshed {
			get {
				int Count = units.Count;
				for (int i = 0; i < Count; i ++) {
					if (units[i].teamID == scourgeTeamID)
						return false;
				}
				return true;		
			}
		}

		/// <summary>
		/// radius is compared with the squared distance on the XZ plane. A sentinel at offset (3,
		/// 7, 4) from a point with radius 25 gives 9 + 16 = 25, which triggers; the height of 7 is
		/// ignored.
		/// </summary>
		private bool NeedRefresh (Vector3 position, float radius)
		{
			IList<IAgent> agents = sentinels.Alives;
			if (agents == null || agents.Count <= 0)
				return false;

			int Count = agents.Count;
			for (int i = 0; i < Count; i++) {
				Vector3 vec = agents [i].Position - position;
				vec.y = 0;
				if (vec.sqrMagnitude <= radius)
					return true;
			}
                                      
			return false;
		}

		private void OnProgressbarUpdateCallback (float progress)
		{
			if (progressUpdateCallback != null) {
				progressUpdateCallback(progress);
			}
		}
		
		/// <summary>
		/// Yields a single frame and does nothing else.
		/// </summary>
		private IEnumerator PlayStartMusic ()
		{
			yield return null;
		}
	}
}
