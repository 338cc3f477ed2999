/*
 * Runs a timed summon as a buff: after a configured delay it spawns units around the agent, one at
 * a time, each with a spawn effect and set pauses. Callers drive it by calling Excute repeatedly,
 * which steps a START, UPDATE, TRIGGER, END state machine and returns true once the buff is
 * finished. OnEvent can move it straight to END on death, debuff, mission completion or a matching
 * interrupt, which cancels the summon only if TRIGGER has not yet run. Spawning runs as a
 * coroutine on CoroutineUtility, which preloads each summon's prefabs before creating it.
 */
using mud;
using mud.combat;
using mud.combat.agent;
using mud.combat.attribute;
using mud.utility;
using mud.utility.fsm;

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace mud.combat.buff
{
    public class SummonBuff : IBuff
    {
        /// <summary>
        /// Selects which handler Excute runs; the constructor resets it to START, and each handler
        /// or event moves it forward.
        /// </summary>
        private BuffState buffState = BuffState.START;

        // config
        private float delay;
        /// <summary>
        /// Passed to MissionUtility.Converter with summonLevel to build each summoned Unit.
        /// </summary>
        private int summonID;
        /// <summary>
        /// Number of units to spawn; zero or less makes CalculateSpawnPoints return null, so
        /// nothing is spawned.
        /// </summary>
        private int amount;
        /// <summary>
        /// Distance from the agent, on the ground plane, at which each summon is placed.
        /// </summary>
        private float radius;
        private int summonLevel;
        /// <summary>
        /// Seconds each spawn effect plays before the summon's model is shown.
        /// </summary>
        private float interval1;
        private string spawnFX;
        private float interval2;
        private float interval3;
        /// <summary>
        /// Checked against an interrupt event's type by CombatUtility.CheckInterruptType; only a
        /// match ends the buff.
        /// </summary>
        private int interruptTypes;

        // variable
        private IAgent owner = null;
        private IAgent agent = null;
        private Vector3 position = Vector3.zero;
        private int level = 0;        
        private bool triggered = false;
        /// <summary>
        /// Absolute Time.realtimeSinceStartup value at which UPDATE moves to TRIGGER.
        /// </summary>
        private float timeout = 0f;
        
        /// <summary>
        /// The config must be a SummonBuffConfig; any other type makes the 'as' cast yield null and
        /// the first field read throws.
        /// </summary>
        public SummonBuff(IBuffConfig config)
        {
            SummonBuffConfig scfg = config as SummonBuffConfig;

            this.buffType = BuffType.SUMMON;
            this.buffState = BuffState.START;
            this.buffID = scfg.buffID;
            this.delay = scfg.delay;
            this.summonID = scfg.summonID;
            this.amount = scfg.amount;
            this.radius = scfg.radius;
            this.summonLevel = scfg.level;
            this.spawnFX = scfg.spawnFX;
            this.interval1 = scfg.interval1;
            this.interval2 = scfg.interval2;
            this.interval3 = scfg.interval3;
            this.interruptTypes = scfg.interruptTypes;

            // variable
            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
            this.triggered = false;
            this.timeout = 0;
        }

        public override IAgent Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        /// <summary>
        /// The summons are placed around this agent, face its rotation and join its team.
        /// </summary>
        public override IAgent Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
            }
        }
        
        public override Vector3 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public override int Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
            }
        }

        /// <summary>
        /// Returns false while the buff is still running and true once it is finished (END, INVALID
        /// or an unknown state).
        /// </summary>
        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return true;
                case BuffState.START:
                    return OnStart();
                case BuffState.UPDATE:
                    return OnUpdate();
                case BuffState.TRIGGER:
                    return OnTrigger();
                case BuffState.END:
                    return OnEnd();
            }

            return true;
        }

        /// <summary>
        /// Event types not listed here are ignored and leave the state unchanged.
        /// </summary>
        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.DEBUFF:
                    OnDebuff(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
            }
        }

        // For OnEvent
        #region
        private void OnDead(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnDebuff(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        /// <summary>
        /// Assumes the event is an InterruptEvent; the buff ends only for interrupt types accepted
        /// by interruptTypes.
        /// </summary>
        private void OnInterrupt(IEvent e)
        {
            InterruptEvent ie = e as InterruptEvent;

            if (CombatUtility.CheckInterruptType(interruptTypes, (int)ie.interruptType))
            {
                ChangeState(BuffState.END);
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            ChangeState(BuffState.END);
        }
        #endregion

        // For state machine
        #region
        private void ChangeState(BuffState state)
        {
            buffState = state;
        }

        /// <summary>
        /// Real time is used, so the delay ignores Time.timeScale; for example a delay of 2 started
        /// at 10.0s fires at 12.0s.
        /// </summary>
        private bool OnStart()
        {
            timeout = delay + Time.realtimeSinceStartup;
            triggered = false;
            ChangeState(BuffState.UPDATE);

            return false;
        }

        /// <summary>
        /// Only the state changes here; spawning waits for the next Excute call, which runs
        /// OnTrigger.
        /// </summary>
        private bool OnUpdate()
        {
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);
            }

            return false;
        }

        /// <summary>
        /// The coroutine runs apart from buffState, so events that end the buff after this point do
        /// not stop spawning already under way.
        /// </summary>
        private bool OnTrigger()
        {
            CoroutineUtility.Instance.StartCoroutine(CreateSummon(summonID, summonLevel, amount));
            ChangeState(BuffState.END);

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }
        #endregion

        // For summon
        #region
        private IEnumerator CreateSummon(int id, int level, int amount)
        {
            // Summons are registered with the current mission, so without one nothing is spawned.
            IMission mission = MissionManager.Mission;

            if (mission == null)
            {
                Debuger.Log("mission is null !");
                yield break;
            }

            // Only the yaw of this rotation is used when computing spawn points.
            Vector3 spawnDirection = agent.transform.rotation.eulerAngles;
            Vector3[] spawnPoints = CalculateSpawnPoints(agent.Position, spawnDirection, amount, radius);

            if (spawnPoints == null)
            {
                Debuger.Log("Calculate spawn positions error !");
                yield break;
            }

            Transform fx = null;

            // Summons are created in order, and each waits for the previous one's preload and
            // pauses to finish.
            for (int i = 0; i < amount; i++)
            {
                // Builds the unit at its own spawn point with the caster's team; a null result
                // skips that slot without spawning.
                Unit unit = MissionUtility.Converter(id, level, agent.TeamID, spawnPoints[i], spawnDirection, MissionUtility.IsEnemy(agent.TeamID));

                if (unit == null)
                {
                    continue;
                }

                IList<string> prefabs = RegisterUnitPrefabs(unit);

                if (prefabs != null && prefabs.Count > 0)
                {
                    for (int j = 0, Count = prefabs.Count; j < Count; j++)
                    {
                        if (!ResourceUtility.ContainsKey(prefabs[j]))
                        {
                            // Missing prefabs are preloaded one by one, and the coroutine waits
                            // for each load before creating the summon.
                            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(prefabs[j]));
                        }
                    }                
                }

                IAgent summon = MissionUtility.CreateSummon(unit);

                if (summon == null)
                {
                    continue;
                }

                // The mission is told of the summon before its attributes are adjusted.
                mission.OnSpawn(summon);
                MissionUtility.SetAgentMisc(summon.Attributes);

                if (summon.Type == RoleType.BOSS)
                {
                    // A boss summon gets EP raised by half of its total MEP; for example MEP 200
                    // adds 100.
                    summon.Attributes.ModifyAttribute(ModifierType.EP, AttributeType.NUMERICAL, summon.Attributes.MEP.Total * 0.5f);
                }

                fx = CombatReflection.Reflect(spawnFX);
                fx.parent = summon.transform;
                fx.localPosition = Vector3.zero;
                fx.localRotation = Quaternion.identity;
                fx.gameObject.SetActive(false);
                // Turning the effect off and on again restarts it when the reflected object is
                // already active.
                fx.gameObject.SetActive(true);

                yield return new WaitForSeconds(interval1);

                // The effect is removed interval2 seconds after this call, while the summon's
                // model is shown at once.
                CombatUtility.Destory(fx, interval2);
                summon.dummyGameObject.SetActive(true);
                summon.CrossFade(AnimationName.GetAnimationName("idle"));

                // Pause before the next summon in the loop.
                yield return new WaitForSeconds(interval3);
            }
        }

        // 水平结构
        public static Vector3[] CalculateSpawnPoints(Vector3 spawnPoint, Vector3 spawnDirection, int Count, float radius)
        {
            // No units means no points, and the caller treats null as an error.
            if (Count <= 0)
            {
                return null;
            }

            Vector3[] points = new Vector3[Count];

            // Height is dropped, so every point lies on y = 0 whatever the caster's height.
            spawnPoint.y = 0f;

            if (Count == 1)
            {
                // One unit goes straight ahead of the caster at the given radius.
                points[0] = spawnPoint + Quaternion.Euler(0f, spawnDirection.y, 0f) * Vector3.forward * radius;

                return points;
            }

            // Several units are spread evenly over a fixed arc from -60 to +60 degrees. With Count
            // 3 the angles are -60, 0 and 60. The arc angles are offset by the yaw of
            // spawnDirection, so they are relative to the caster.
            float end = 120f / (Count - 1);
            float start = -60f;

            for (int i = 0; i < Count; i++)
            {
                points[i] = spawnPoint + Quaternion.Euler(0f, spawnDirection.y + start, 0f) * Vector3.forward * radius;
                // With Count 5 the step is 30, giving angles -60, -30, 0, 30 and 60.
                start += end;
            }

            return points;
        }

        /// <summary>
        /// Collects, without duplicates, every prefab name the unit needs: the shared Dummy and
        /// Shadow, its model, its skills' prefabs and those of the skill config looked up by its
        /// buffID.
        /// </summary>
        private IList<string> RegisterUnitPrefabs(Unit unit)
        {
            if (unit == null)
            {
                return null;
            }

            List<string> prefabs = new List<string>();

            // The list is new and empty here, so Dummy and Shadow always come first.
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
                int Count = unit.skills.Count;
                SkillConfig sc;
                for (int i = 0; i < Count; i++)
                {
                    sc = SkillConfigManager.GetSkillConfig(unit.skills[i]);

                    if (sc != null && sc.prefabs != null)
                    {
                        int _Count = sc.prefabs.Count;
                        for (int j = 0; j < _Count; j++)
                        {
                            if (!string.IsNullOrEmpty(sc.prefabs[j]) && !prefabs.Contains(sc.prefabs[j]))
                            {
                                prefabs.Add(sc.prefabs[j]);
                            }
                        }
                    }
                }
            }

            // The unit's buffID is looked up as a skill config, and that config's prefabs are
            // added too.
            SkillConfig builtIn = SkillConfigManager.GetSkillConfig(unit.buffID);

            if (builtIn != null && builtIn.prefabs != null)
            {
                int Count = builtIn.prefabs.Count;
                for (int i = 0; i < Count; i++)
                {
                    if (!string.IsNullOrEmpty(builtIn.prefabs[i]) && !prefabs.Contains(builtIn.prefabs[i]))
                    {
                        prefabs.Add(builtIn.prefabs[i]);
                    }
                }
            }

            return prefabs;
        }
        #endregion
    }
}
