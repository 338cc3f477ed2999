/*
 * Runs one expedition battle between two camps: team 1000 on the player side and team 1001 on the
 * opposing side. OnCreate checks the dungeon config and turns each side's hero list into queued
 * Unit records that carry stored HP and energy. It also collects the prefabs those units need and
 * starts LoadAsync, which loads music, effects, the scene and prefabs while reporting progress;
 * Load then turns the queued units into live agents. OnLoadingFinish hooks the camera's
 * smooth-down so OnLoadingFinishAsync can reveal the player heroes one by one and then enable
 * combat. OnSpawn and OnDead keep the camp counts, and once a side is wiped out OnComplete plays
 * the ending and passes both sides' remaining HP and energy to the expedition UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using mud.combat;
using mud.combat.agent;
using mud.utility;

namespace mud
{
    /// <summary>
    /// Mission state moves from INVALID to LOADINGSTART and then LOADING in OnCreate, through
    /// LOADINGEND and START to UPDATE in OnLoadingFinish, and to COMPLETE once a side is wiped out;
    /// OnDead stops counting deaths after COMPLETE.
    /// </summary>
    public class Expedition : IMission
    {
        /// <summary>
        /// These team IDs tag units in Register and route OnSpawn and OnDead to a camp; those
        /// switches ignore agents with any other team ID.
        /// </summary>
        private const int sentinelTeamID = 1000;
        private const int scourgeTeamID = 1001;

        /// <summary>
        /// Seconds waited before and after each spawn effect in OnLoadingFinishAsync, so each hero
        /// takes about 0.2 s to appear.
        /// </summary>
        private const float spawnParticleDelay = 0.1f;
        private const float spawnHeroDelay = 0.1f;
        /// <summary>
        /// Pause after the last hero appears and before CombatManager is enabled.
        /// </summary>
        private const float spawnHeroDelay2 = 1f;

        private ExpeditionCamp sentinels;
        private ExpeditionCamp scourges;

        /// <summary>
        /// Assigned through OnUIProgressUpdateCallback and possibly left null, so every progress
        /// report goes through OnProgressbarUpdateCallback.
        /// </summary>
        private UIProgressUpdateCallback progressUpdateCallback;

        private int id;
        private string scene;
        /// <summary>
        /// Resource names to preload, kept free of duplicates by RegisterUnitPrefabs.
        /// </summary>
        private List<string> prefabs;
        /// <summary>
        /// Units waiting to become agents: Register fills this list and Load empties it, so
        /// OnComplete sees it empty once loading has finished.
        /// </summary>
        private List<Unit> units;

        private bool refresh;


        public Expedition()
        {
            this.missionType = MissionType.Expedition;
            this.missionState = MissionState.INVALID;

            this.sentinels = new ExpeditionCamp();
            this.scourges = new ExpeditionCamp();

            this.sentinels.TeamID = Expedition.sentinelTeamID;
            this.scourges.TeamID = Expedition.scourgeTeamID;

            this.id = 0;
            this.scene = null;
            this.prefabs = new List<string>();
            this.units = new List<Unit>();

            this.refresh = false;
        }

        /// <summary>
        /// Returns false with the state left at LOADINGSTART when the config is not an
        /// ExpeditionConfig, a side list is missing, or the dungeon id, the difficulty or two spawn
        /// points are absent. On success the first spawn point and direction go to the player side
        /// and the second to the opposing side, and loading carries on asynchronously.
        /// </summary>
        public override bool OnCreate(IMissionConfig config)
        {
            this.missionState = MissionState.LOADINGSTART;

            ExpeditionConfig conf = config as ExpeditionConfig;
            if ((conf == null) || (conf.sentinels == null) || (conf.scourges == null) || !ConfigManager.fuben_dict.ContainsKey(conf.id)) {
                return false;
            }

            FUBEN_ALL fuben = ConfigManager.fuben_dict[conf.id];
            if ((fuben == null) || (fuben.info == null) || (fuben.mapping_info == null)) {
                Debuger.Log("Scene config has error [scene id : " + conf.id + "]");
                return false;
            }

            if (!fuben.mapping_info.ContainsKey(conf.diff)) {
                Debuger.Log("Scene config don't has this diff [scene id : " + conf.id + "]");
                return false;
            }

            if ((fuben.mapping_info[conf.diff].pos_start.Count < 2) || (fuben.mapping_info[conf.diff].pos_dirct.Count < 2)) {
                Debuger.Log("Scene config don't has enough spawn point [scene id : " + conf.id + "]");
                return false;
            }

            this.id = fuben.info.id;
            this.scene = fuben.info.sencename;

            Vector3 SP_0 = fuben.mapping_info[conf.diff].pos_start[0];
            // Only the Y component of the direction comes from the config; X and Z stay 0.
            Vector3 SD_0 = new Vector3(0, fuben.mapping_info[conf.diff].pos_dirct[0], 0);

            Vector3 SP_1 = fuben.mapping_info[conf.diff].pos_start[1];
            Vector3 SD_1 = new Vector3(0, fuben.mapping_info[conf.diff].pos_dirct[1], 0);

            this.heroSpawnPoint = SP_0;

            // The player side is registered with self set and active clear, and the opposing side
            // the other way round. If the second call fails, units from the first stay queued.
            if (!this.Register(conf.sentinels, conf.sentinelsHP, SP_0, SD_0, Expedition.sentinelTeamID, true, false)) {
                Debuger.Log("register hero error!");
                return false;
            }

            if (!this.Register(conf.scourges, conf.scourgesHP, SP_1, SD_1, Expedition.scourgeTeamID, false, true)) {
                Debuger.Log("register monster error!");
                return false;
            }

            MissionUtility.CreateWayPoint(fuben.mapping_info[conf.diff].wayPoints);

            // LoadAsync runs on the shared coroutine host, so this returns before anything has
            // been loaded.
            CoroutineUtility.Instance.StartCoroutine(this.LoadAsync());
            this.missionState = MissionState.LOADING;

            return true;
        }

        /// <summary>
        /// Ignores the progress value and always reports success.
        /// </summary>
        public override bool OnLoading(float progress)
        {
            return true;
        }

        /// <summary>
        /// The Hashtable overload is subscribed to the camera's smooth-down event before
        /// smooth-down is switched on, so the hero reveal starts when the camera settles. The state
        /// then steps through START to UPDATE within this call.
        /// </summary>
        public override bool OnLoadingFinish()
        {
            CameraController.Enable = true;

            this.missionState = MissionState.LOADINGEND;
            CameraController.OnSmoothDownComplete += OnLoadingFinish;
            CameraController.SmoothDown = true;

            // GameStart and auto mode are reset here; CombatManager itself is switched on only at
            // the end of OnLoadingFinishAsync.
            CombatController.GameStart = false;
            UIFight.instance.AutoFlag = false;

            InputController.InitData();
            this.missionState = MissionState.START;

            BGMManager.CreateBattle(id);
            this.missionState = MissionState.UPDATE;

            return true;
        }

        /// <summary>
        /// Units from Register were already counted in Total, so only summons, which appear during
        /// the fight, are added to it here.
        /// </summary>
        public override void OnSpawn(IAgent agent)
        {
            if (agent == null) {
                return;
            }

            switch (agent.TeamID) {
                case Expedition.sentinelTeamID:
                    this.sentinels.OnSpawn(agent);
                    if (agent.Type == RoleType.SUMMON) {
                        this.sentinels.Total += 1;
                    }
                    break;
                case Expedition.scourgeTeamID:
                    this.scourges.OnSpawn(agent);
                    if (agent.Type == RoleType.SUMMON) {
                        this.scourges.Total += 1;
                    }
                    break;
            }
        }

        public override void OnDead(IAgent agent, bool reincarnate)
        {
            // Deaths that will reincarnate and deaths after the mission is complete count toward
            // neither side.
            if ((agent == null) || (this.missionState == MissionState.COMPLETE) || reincarnate) {
                return;
            }

            switch (agent.TeamID) {
                case Expedition.sentinelTeamID:
                    this.sentinels.OnDead(agent);
                    break;
                case Expedition.scourgeTeamID:
                    this.scourges.OnDead(agent);
                    break;
            }

            // The fight ends when either side's Dead equals its Count, the number of agents
            // spawned.
            if ((this.sentinels.Dead == this.sentinels.Count) || (this.scourges.Dead == this.scourges.Count)) {
                this.OnComplete();
            }
        }

        public override void OnFinishGuide()
        {

        }

        /// <summary>
        /// Combat is disabled before its agents are cleared, and then both camps are reset.
        /// </summary>
        public override void OnClear()
        {
            CombatManager.Enable = false;
            CombatManager.Clear();

            this.sentinels.Clear();
            this.scourges.Clear();
        }

        public override ICamp Sentinels
        {
            get { return this.sentinels; }
            // The setter keeps the value only when it is an ExpeditionCamp; any other ICamp leaves
            // the field null.
            set { this.sentinels = value as ExpeditionCamp; }
        }
        public override ICamp Scourges
        {
            get { return this.scourges; }
            set { this.scourges = value as ExpeditionCamp; }
        }

        public IList<Unit> Units
        {
            get { return this.units; }
        }

        public override UIProgressUpdateCallback OnUIProgressUpdateCallback
        {
            get { return this.progressUpdateCallback; }
            set { this.progressUpdateCallback = value; }
        }

        /// <summary>
        /// First living player-side agent, or null when none is alive; Load hands it to the camera
        /// and to role selection.
        /// </summary>
        private IAgent DefaultHero
        {
            get
            {
                IList<IAgent> agents = sentinels.Alives;
                if (agents.Count > 0) {
                    return agents[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null and discards any assigned value.
        /// </summary>
        public override List<BufInfo> bufInfoList
        {
            get { return null; }
            set { }
        }

        public override List<BufEffectInfo> bufEffectInfoList
        {
            get { return null; }
            set { }
        }

        #region Implementation

        /// <summary>
        /// Deactivates each living player-side agent's object and turns off auto mode; the agents
        /// are not removed from the camp.
        /// </summary>
        private void HideSentinels()
        {
            IList<IAgent> agents = this.sentinels.Alives;
            int Count = agents.Count;
            for (int i = 0; i < Count; i++) {
                agents[i].dummyGameObject.SetActive(false);
            }
            UIFight.instance.AutoFlag = false;
        }

        /// <summary>
        /// Deactivates each living opposing agent and hides its name bar.
        /// </summary>
        private void HideScourges()
        {
            IList<IAgent> agents = this.scourges.Alives;
            int Count = agents.Count;
            for (int i = 0; i < Count; i++) {
                agents[i].dummyGameObject.SetActive(false);
                CombatManager.OnUpdateNamebar(agents[i].Key, false);
            }
        }

        /// <summary>
        /// Matches the camera's smooth-down event signature and ignores its arguments.
        /// </summary>
        void OnLoadingFinish(Hashtable args)
        {
            CoroutineUtility.Instance.StartCoroutine(OnLoadingFinishAsync());
        }

        /// <summary>
        /// Reveals the living player-side heroes one at a time. For each hero it waits 0.1 s,
        /// preloads the spawn effect if needed, plays it attached to the hero, waits another 0.1 s,
        /// then shows the hero in idle with its name bar. With three heroes this takes about 0.6 s
        /// plus any loading, then 1 s more before combat is enabled and the handler unsubscribes.
        /// </summary>
        IEnumerator OnLoadingFinishAsync()
        {
            IList<IAgent> sentinels = this.sentinels.Alives;
            int Count = sentinels.Count;

            for (int i = 0; i < Count; i++) {
                yield return new WaitForSeconds(spawnParticleDelay);

                if (!ResourceUtility.ContainsKey(FooteffectManager.FX_spawn)) {
                    // Waits for the preload to finish so that the Spawn below finds the effect
                    // loaded.
                    yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FooteffectManager.FX_spawn));
                }

                Transform fx = ResourceUtility.Spawn(FooteffectManager.FX_spawn);
                fx.parent = sentinels[i].transform;
                fx.localPosition = new Vector3(0, spawnParticleDelay, 0);
                fx.localRotation = Quaternion.identity;

                // Deactivating and then reactivating makes a reused instance play from the start.
                fx.gameObject.SetActive(false);
                fx.gameObject.SetActive(true);

                // The effect goes back to the pool after 5 s.
                ResourceUtility.Despawn(fx, 5f);

                yield return new WaitForSeconds(spawnParticleDelay);

                sentinels[i].dummyGameObject.SetActive(true);
                sentinels[i].CrossFade(AnimationName.GetAnimationName("idle"), 0.3f);
                CombatManager.OnUpdateNamebar(sentinels[i].Key, true);
            }

            yield return new WaitForSeconds(spawnHeroDelay2);
            CombatManager.Enable = true;
            ui_info_manager.instance.heroFightEnd();

            // Unsubscribing stops a later smooth-down from starting the reveal again.
            CameraController.OnSmoothDownComplete -= OnLoadingFinish;
        }

        /// <summary>
        /// The player side is checked first, so when both sides are wiped out at once the result is
        /// LOSE; every other case ends as WIN. COMPLETE is set in the same call, because the
        /// coroutine's first step only waits, so later deaths are not counted.
        /// </summary>
        private void OnComplete()
        {
            GameResult gameResult = GameResult.WIN;
            if (this.sentinels.Dead == this.sentinels.Count) {
                gameResult = GameResult.LOSE;
            }
            else if ((this.scourges.Dead == this.scourges.Count) && (units.Count <= 0)) {
                gameResult = GameResult.WIN;
            }

            CombatController.GameEnd = true;
            UIFight.instance.complete();

            CoroutineUtility.Instance.StartCoroutine(this.OnComplete(gameResult));
            this.missionState = MissionState.COMPLETE;
        }

        /// <summary>
        /// Waits 1.5 s and broadcasts the completion event. It then plays the victory effect on the
        /// camera target, or the failure effect on the first living opponent, waits 2 s more and
        /// reports the result. If that agent does not exist, the effect is skipped but the result
        /// is still reported.
        /// </summary>
        private IEnumerator OnComplete(GameResult gameResult)
        {
            yield return new WaitForSeconds(1.5f);

            MissionCompleteEvent eventData = new MissionCompleteEvent();
            eventData.eventType = mud.combat.EventType.MISSIONCOMPLETE;
            eventData.broadcastType = BroadcastType.BROADCAST;
            eventData.success = (gameResult == GameResult.WIN);

            CombatManager.OnEvent((ulong)0, eventData);

            switch (gameResult) {
                case GameResult.WIN: {
                        IAgent winner = CombatManager.GetAgent(CameraController.TargetKey);
                        if (winner != null) {
                            yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(winner, FooteffectManager.FX_victory, FooteffectManager.SFX_victory, true));
                        }
                    }
                    break;
                case GameResult.LOSE: {
                        IList<IAgent> agents = MissionUtility.AliveScourges;
                        if ((agents.Count > 0) && (agents[0] != null)) {
                            yield return CoroutineUtility.Instance.StartCoroutine(MissionUtility.OnComplete(agents[0], FooteffectManager.FX_failure, FooteffectManager.SFX_failure, false));
                        }
                    }
                    break;
            }

            yield return new WaitForSeconds(2f);

            this.OnGameResult(gameResult);
        }

        /// <summary>
        /// Builds one HP and energy record for every agent on each side, dead ones included.
        /// Negative values are clamped to 0 and an agent without attributes gets 0; for example, HP
        /// -12.7 casts to -12 and then becomes 0. Both lists go to the expedition UI.
        /// </summary>
        private void OnGameResult(GameResult gameResult)
        {
            UIFight.instance.pass_flg = true;
            List<common.gherohp> ghp = new List<common.gherohp>();
            foreach (IAgent hero in Sentinels.Agents) {
                common.gherohp ghero = new common.gherohp();
                ghero.herotype = hero.ID;
                if(hero.Attributes == null)
                {
                    ghero.hp = 0;
                    ghero.energy = 0;
                }
                else
                {
                    ghero.hp = Mathf.Max(0, (int)hero.Attributes.HP);
                    ghero.energy = Mathf.Max(0, (int)hero.Attributes.EP);
                }
                ghp.Add(ghero);
            }
            List<common.gherohp> mhp = new List<common.gherohp>();
            foreach (IAgent managent in Scourges.Agents) {
                common.gherohp ghero = new common.gherohp();
                ghero.herotype = managent.ID;
                if(managent.Attributes == null)
                {
                    ghero.hp = 0;
                    ghero.energy = 0;
                }
                else
                {
                    ghero.hp = Mathf.Max(0, (int)managent.Attributes.HP);
                    ghero.energy = Mathf.Max(0, (int)managent.Attributes.EP);
                }
                mhp.Add(ghero);
            }
            UIExpedition.instance.endExpedition(false, false, ghp, mhp);
        }

        /// <summary>
        /// Queues a Unit for each hero whose herotype is non-zero and whose stored HP is not 0,
        /// adding it to the matching camp's Total and registering its prefabs. Returns false for a
        /// null list or a failed conversion, and in that case units converted earlier stay queued.
        /// </summary>
        private bool Register(List<hero.heroinfo> heros, List<common.gherohp> hps, Vector3 spawnPoint, Vector3 spawnDirection, int teamID, bool self, bool active)
        {
            if ((heros == null) || (hps == null)) {
                return false;
            }


            int H_Count = heros.Count;
            // Positions are requested for the full count, skipped entries included, and are read
            // with the same index i as the heroes.
            Vector3[] Poss = CombatController.CalculatePositions(spawnPoint, spawnDirection, H_Count);

            Unit unit = null;
            for (int i = 0; i < H_Count; i++) {
                if (heros[i].herotype == 0) {
                    continue;
                }
                Hashtable extra = this.GetExtra(hps, heros[i].herotype);
                // A hero without an HP record gets -1 from GetExtra and is still spawned; only an
                // HP equal to 0 within float tolerance skips the hero.
                if (!Mathf.Approximately((float)extra["HP"], 0)) {
                    unit = MissionUtility.Converter(this.missionType, heros[i], Poss[i], spawnDirection, extra, teamID, self, active);
                    if (unit == null) {
                        return false;
                    }

                    this.units.Add(unit);
                    switch (unit.teamID) {
                        case Expedition.sentinelTeamID:
                            this.sentinels.Total += 1;
                            break;
                        case Expedition.scourgeTeamID:
                            this.scourges.Total += 1;
                            break;
                    }

                    this.RegisterUnitPrefabs(unit);
                }
            }

            return true;
        }

        /// <summary>
        /// HP -1 and EP 0 are the defaults that mark a hero with no record. The first record with a
        /// matching herotype wins, and later duplicates are ignored. Values are stored as boxed
        /// floats, which the float cast in Register relies on.
        /// </summary>
        private Hashtable GetExtra(List<common.gherohp> hps, int id)
        {
            Hashtable extra = new Hashtable();
            extra.Clear();
            extra.Add("HP", -1f);
            extra.Add("EP", 0f);

            if (hps == null) {
                return extra;
            }

            int Count = hps.Count;
            for (int i = 0; i < Count; i++) {
                if (hps[i].herotype == id) {
                    extra["HP"] = (float)hps[i].hp;
                    extra["EP"] = (float)hps[i].energy;
                    return extra;
                }
            }

            return extra;
        }

        /// <summary>
        /// Adds the shared Dummy and Shadow resources, the unit's model and every prefab listed in
        /// the skill configs of the unit's skills, each at most once. Null or empty names and skill
        /// ids without a config are skipped.
        /// </summary>
        private void RegisterUnitPrefabs(Unit unit)
        {
            if (unit == null) {
                return;
            }

            if (!this.prefabs.Contains("Dummy")) {
                this.prefabs.Add("Dummy");
            }
            if (!this.prefabs.Contains("Shadow")) {
                this.prefabs.Add("Shadow");
            }
            if (!string.IsNullOrEmpty(unit.modelName) && !this.prefabs.Contains(unit.modelName)) {
                this.prefabs.Add(unit.modelName);
            }

            #region listen CreateObjConfig

            List<int> CreateObjConfigIdS = unit.skills;
            if (CreateObjConfigIdS != null) {
                int CreateObjConfigIdS_count = CreateObjConfigIdS.Count;
                for (int j = 0; j < CreateObjConfigIdS_count; j++) {
                    SkillConfig conf = SkillConfigManager.GetSkillConfig(CreateObjConfigIdS[j]);

                    if (conf != null && conf.prefabs != null) {
                        int prefabs_count = conf.prefabs.Count;
                        for (int k = 0; k < prefabs_count; k++) {
                            string prefab = conf.prefabs[k];
                            if (!string.IsNullOrEmpty(prefab) && !this.prefabs.Contains(prefab)) {
                                this.prefabs.Add(prefab);
                            }
                        }
                    }

                }
            }

            #endregion
        }

        /// <summary>
        /// Progress goes 1, 2, 4 and 40 through music, effects and scene loading, then the prefabs
        /// share the span from 40 to 90; for example, 5 prefabs report 50, 60, 70, 80 and 90. The
        /// value 101 marks that Load has finished. With no prefabs the loop does not run and
        /// progress jumps from 40 to 101.
        /// </summary>
        private IEnumerator LoadAsync()
        {
            OnProgressbarUpdateCallback(1f);
            yield return CoroutineUtility.Instance.StartCoroutine(BGMManager.PreloadBattle(id));

            OnProgressbarUpdateCallback(2f);
            yield return CoroutineUtility.Instance.StartCoroutine(FooteffectManager.Preload());

            OnProgressbarUpdateCallback(4f);
            yield return CoroutineUtility.Instance.StartCoroutine(load_scene.instance.loadscenefromconfig(scene));

            // These steps use the loaded scene root, so they must come after loadscenefromconfig.
            OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");
            PathData.instance.loadPath();

            AmbienceManager.Register(load_scene.instance.m_root);

            OnProgressbarUpdateCallback(40f);

            int Count = this.prefabs.Count;
            float pro = 50f / Count;
            for (int i = 0; i < Count; i++) {
                yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(this.prefabs[i]));
                OnProgressbarUpdateCallback(40 + pro * (i + 1));
            }

            // Agents are created only after all their prefabs have been preloaded.
            this.Load();

            OnProgressbarUpdateCallback(101);
        }

        /// <summary>
        /// Turns the queued units into agents and spawns them into their camps, then points the
        /// camera and role selection at the first living player hero.
        /// </summary>
        void Load()
        {
            // Load all units
            int Count = units.Count;
            // i stays 0 while Count falls, so each pass takes the front unit and removes it. The
            // list ends empty even when agent creation returns null for some units.
            for (int i = 0; i < Count; Count--) {
                IAgent agent = MissionUtility.CreateAgent(units[i]);
                if (agent != null) {
                    this.OnSpawn(agent);
                    MissionUtility.SetAgentMisc(agent.Attributes);
                }
                this.units.RemoveAt(i);
            }

            CombatController.ChangeCamera(this.DefaultHero);
            CombatController.SetChooseRole(this.DefaultHero);
            AmbienceManager.Play();
        }

        /// <summary>
        /// Skips the call when no callback is set.
        /// </summary>
        private void OnProgressbarUpdateCallback(float progress)
        {
            if (this.progressUpdateCallback != null)
            {
                this.progressUpdateCallback(progress);
            }
        }

        #endregion
    }
}
