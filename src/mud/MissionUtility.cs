/*
 * Builds and queries combat units for the mission held in MissionManager.Mission. The Converter
 * overloads turn a hero record, monster mapping, mine-cart record or summon id, together with
 * config tables, into a plain Unit description. CreateAgent or CreateSummon then spawns the Dummy
 * and model objects and wraps them in an Agent. They load skills, then attributes, then HP/EP
 * overrides in that order, and register the agent with CombatManager. The query helpers pick a
 * camp by comparing an agent's TeamID with the mission's two camps, then scan its alive list by
 * flat squared distance or by HP ratio. The rest fire skills, play end-of-mission poses, effects
 * and screen tints, choose path waypoints and halt movement; the static pro field is shared
 * saturation state used by RefreshScreenGray.
 */
using HighlightingSystem;
using mud.combat;
using mud.combat.agent;
using mud.combat.attribute;
using mud.utility;
using veldarex;
using System;
using System.Collections;
using System.Collections.Generic;
using mud;
using UnityEngine;
using Object = UnityEngine.Object;

namespace mud
{
    public static class MissionUtility
    {
        /// <summary>
        /// Saturation value kept between calls of RefreshScreenGray, which lowers it by 0.04 and
        /// clamps it at 0. Nothing in this class raises it again.
        /// </summary>
        public static float pro = 0f;

        #region Generate
        /// <summary>
        /// Places Count points evenly on a circle of radius 7 around spawnPoint, with the first
        /// point half a step before the yaw in spawnDirection.y, given in degrees. Example: Count 4
        /// and yaw 0 give a step of 90 and angles -45, 45, 135 and 225. A Count of zero or less
        /// returns null rather than an empty array, so callers must check for null.
        /// </summary>
        public static Vector3[] CalculateSpawnPoints(Vector3 spawnPoint, Vector3 spawnDirection, int Count)
        {
            if (Count <= 0)
            {
                return null;
            }

            Vector3[] spawnPositions = new Vector3[Count];

            // Flattening y puts every result on the y = 0 plane whatever the height of the input
            // point.
            spawnPoint.y = 0;

            float axisY = 360.0f / Count;
            // Starting half a step back puts spawnDirection.y midway between the first two points
            // when Count is 2 or more. With Count 1 the step is 360 and the single point sits at
            // yaw minus 180.
            float forwardY = spawnDirection.y - (axisY / 2);

            for (int i = 0; i < Count; ++i)
            {
                // Rotating Vector3.forward by the yaw about the vertical axis and scaling it by 7
                // gives the offset on the XZ plane.
                spawnPositions[i] = spawnPoint + Quaternion.Euler(0, forwardY, 0) * Vector3.forward * 7f;
                forwardY += axisY;
            }
            return spawnPositions;
        }

        /// <summary>
        /// Looks the agent up by key and reports true only when its team equals the Scourges camp's
        /// team. No mission, an unknown key, the Sentinels team, or a team matching neither camp
        /// all give false.
        /// </summary>
        public static bool IsEnemy(ulong key)
        {
            IMission mission = MissionManager.Mission;
            IAgent agent = CombatManager.GetAgent(key);
            if (mission == null || agent == null)
            {
                return false;
            }

            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                return false;
            }

            if (agent.TeamID == mission.Scourges.TeamID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the key overload, any team other than the Sentinels counts as an enemy, including
        /// a team that matches neither camp. With no mission it returns false.
        /// </summary>
        public static bool IsEnemy(int teamID)
        {
            IMission mission = MissionManager.Mission;
            if (mission == null)
            {
                return false;
            }

            if (teamID == mission.Sentinels.TeamID)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a PLAYER Unit from a hero record. Energy, model name, skills and fire probability
        /// come from ConfigManager.hero_dict; level, skill levels and attributes come from
        /// ui_info_manager. A null record, or a herotype with no config entry, returns null; the
        /// type is logged only when the record exists.
        /// </summary>
        public static Unit Converter(MissionType missionType, hero.heroinfo hero, Vector3 spawnPoint, Vector3 spawnDirection, Hashtable extra, int teamID, bool self, bool active)
        {
            if (hero == null || !ConfigManager.hero_dict.ContainsKey(hero.herotype))
            {
                if (hero != null)
                {
                    Debuger.Log("no hero:" + hero.herotype);
                }
                return null;
            }
            Debuger.Log("Hero " + hero.herotype);

            Unit attacker = new Unit();
            // Index -1 means the unit has no map monster mapping; only the monster overload stores
            // a real index.
            attacker.index = -1;
            attacker.id = hero.herotype;
            attacker.damageToEnergy = ConfigManager.hero_dict[attacker.id].energy;
            attacker.level = ui_info_manager.instance.getHeroLevel(hero.heroexp);
            // A non-positive level from the experience lookup is raised to 1, so SetSkill never
            // falls back to a level below 1 for this unit.
            attacker.level = attacker.level > 0 ? attacker.level : 1;
            attacker.modelName = ConfigManager.hero_dict[attacker.id].modelname;
            attacker.position = spawnPoint;
            attacker.direction = spawnDirection;
            attacker.teamID = teamID;
            attacker.type = RoleType.PLAYER;
            attacker.skills = ui_info_manager.instance.getHeroSkill(attacker.id, hero.heroskilllevel);
            // After the levelled skills, the last skill listed in the hero config is appended as
            // well. An empty config list adds nothing.
            int count = ConfigManager.hero_dict[attacker.id].skill.Count;
            if (count > 0)
                attacker.skills.Add(ConfigManager.hero_dict[attacker.id].skill[count - 1]);
            attacker.white = ui_info_manager.instance.getHeroBaseAttr(hero);
            attacker.green = ui_info_manager.instance.getHeroExtAttrForClient(hero);
            attacker.rune = null;
            // GetAttackRange gives the range of the first GENERAL skill, or 5 when there is none,
            // and the result is divided by 250. For example, a skill range of 500 becomes 2.
            attacker.attackRange = GetAttackRange(attacker.skills) / 250f;
            MODEL model = new MODEL();
            // getModel fills the MODEL passed by ref from the base attributes' model id. It
            // supplies the collider radius, damage radius, death sound and height read below.
            ConfigFunction.getModel(attacker.white.modelID, ref model);
            attacker.radius = model.radius;
            attacker.damageRadius = model.damageradius;
            attacker.deadsound = model.deadsound;
            attacker.height = model.height;
            attacker.viewRange = attacker.white.viewRange;
            attacker.allfireProbility = ConfigManager.hero_dict[attacker.id].Probability;
            attacker.groupID = 0;
            // -1 is the marker value that SetExtra skips, so max HP stays at the value summed from
            // attributes.
            attacker.MHP = -1f;
            // When extra is given it must hold boxed floats under HP and EP; a missing key or a
            // boxed value of another type makes the unboxing cast throw. Without extra, HP stays
            // at the -1 marker and EP starts at 0.
            if (extra != null)
            {
                attacker.HP = (float)extra["HP"];
                attacker.EP = (float)extra["EP"];
            }
            else
            {
                attacker.HP = -1f;
                attacker.EP = 0f;
            }
            attacker.self = self;
            attacker.refresh = false;
            attacker.buffID = 0;
            attacker.active = active;

            // In arena missions the base hp on the white attributes is multiplied by
            // CombatCoefficient.KArenaHealthMultiply. SetAttribute later adds that hp to both HP
            // and max HP, so the arena multiplier reaches both.
            if (attacker.white != null && missionType == MissionType.ARENA)
                attacker.white.hp *= CombatCoefficient.KArenaHealthMultiply;

            return attacker;
        }

        /// <summary>
        /// Builds a MONSTER or BOSS Unit from a map monster mapping using
        /// ConfigManager.monster_dict. It keeps the mapping's id as index and its position, yaw,
        /// group, refresh flag and appear id. A null mapping, or a tid with no config entry,
        /// returns null.
        /// </summary>
        public static Unit Converter(monster_mapping monster, Hashtable extra, int teamID, bool self, bool active)
        {
            if (monster == null || !ConfigManager.monster_dict.ContainsKey(monster.tid))
            {
                if (monster != null)
                {
                    Debuger.Log("register monster error mid: " + monster.tid);
                }
                return null;
            }
            Debuger.Log("Monster " + monster.tid);

            Unit monsterAgent = new Unit();
            monsterAgent.index = monster.id;
            monsterAgent.id = monster.tid;
            monsterAgent.damageToEnergy = ConfigManager.monster_dict[monsterAgent.id].energy;
            // The mapping's own level is used, and a value of 0 or less becomes 1 for both the
            // attributes and the skills.
            monsterAgent.level = monster.level > 0 ? monster.level : 1;
            monsterAgent.modelName = ConfigManager.monster_dict[monsterAgent.id].modelname;
            monsterAgent.position = monster.mpos;
            // Only the yaw is stored. CreateAgent passes direction to Quaternion.Euler, so this
            // becomes a turn about the vertical axis.
            monsterAgent.direction = new Vector3(0.0f, monster.mangley, 0.0f);
            monsterAgent.teamID = teamID;
            monsterAgent.type = monster.boss ? RoleType.BOSS : RoleType.MONSTER;
            monsterAgent.skills = ConfigManager.monster_dict[monsterAgent.id].skill;
            monsterAgent.white = ui_info_manager.instance.getMonsterAttr(monsterAgent.id, monsterAgent.level);
            // Monsters carry no equipment or rune attributes, so SetAttribute applies only the
            // base set.
            monsterAgent.green = null;
            monsterAgent.rune = null;
            monsterAgent.attackRange = GetAttackRange(monsterAgent.skills) / 250f;
            MODEL model = new MODEL();
            ConfigFunction.getModel(monsterAgent.white.modelID, ref model);
            monsterAgent.radius = model.radius;
            monsterAgent.damageRadius = model.damageradius;
            monsterAgent.deadsound = model.deadsound;
            monsterAgent.height = model.height;
            monsterAgent.viewRange = monsterAgent.white.viewRange;
            monsterAgent.allfireProbility = 0;
            monsterAgent.groupID = monster.groupid;
            monsterAgent.MHP = -1f;
            if (extra != null)
            {
                monsterAgent.HP = (float)extra["HP"];
                monsterAgent.EP = (float)extra["EP"];
            }
            else
            {
                monsterAgent.HP = -1f;
                monsterAgent.EP = 0f;
            }
            monsterAgent.self = self;
            // Both values are used by CreateAgent: a BOSS with refresh set skips the 1.3 scale-up,
            // and buffID is copied onto the agent, where CreateBufEffect reads it.
            monsterAgent.refresh = monster.isfreashflg;
            monsterAgent.buffID = monster.appearid;
            monsterAgent.active = active;

            return monsterAgent;
        }

        /// <summary>
        /// Builds a level 1 MINE Unit from a mine-cart record whose herotype is looked up in
        /// monster_dict. Attributes come from GetMineAttribute with maxhp / 40 passed twice. Max
        /// and current HP are set directly from the record, so SetExtra overrides the attribute
        /// totals. For example, maxhp 4000 passes 100 to GetMineAttribute and sets MHP to 4000.
        /// </summary>
        public static Unit Converter(mine.gminecar mine, Vector3 spawnPoint, Vector3 spawnDirection, int teamID, bool self, bool active)
        {
            if (mine == null || !ConfigManager.monster_dict.ContainsKey(mine.herotype))
            {
                if (mine != null)
                {
                    Debuger.Log("no hero:" + mine.herotype);
                }
                return null;
            }
            Debuger.Log("Mine " + mine.herotype);

            Unit mineAgent = new Unit();
            mineAgent.index = -1;
            mineAgent.id = mine.herotype;
            mineAgent.damageToEnergy = ConfigManager.monster_dict[mineAgent.id].energy;
            mineAgent.level = 1;
            mineAgent.modelName = ConfigManager.monster_dict[mineAgent.id].modelname;
            mineAgent.position = spawnPoint;
            mineAgent.direction = spawnDirection;
            mineAgent.teamID = teamID;
            mineAgent.type = RoleType.MINE;
            mineAgent.skills = ConfigManager.monster_dict[mineAgent.id].skill;
            mineAgent.white = ui_info_manager.instance.GetMineAttribute(mineAgent.id, mineAgent.level, mine.maxhp / 40f, mine.maxhp / 40f);
            mineAgent.green = null;
            mineAgent.rune = null;
            // Attack range and view range are fixed at zero; GetAttackRange is not consulted for
            // mines.
            mineAgent.attackRange = 0f;
            MODEL model = new MODEL();
            ConfigFunction.getModel(mineAgent.white.modelID, ref model);
            mineAgent.radius = model.radius;
            mineAgent.damageRadius = model.damageradius;
            mineAgent.deadsound = model.deadsound;
            mineAgent.height = model.height;
            mineAgent.viewRange = 0f;
            mineAgent.allfireProbility = 0;
            mineAgent.groupID = 0;
            // Unlike the other overloads, MHP holds a real value here, so SetExtra writes it
            // unless it happens to equal -1.
            mineAgent.MHP = (float)mine.maxhp;
            mineAgent.HP = (float)mine.curhp;
            mineAgent.EP = 0f;
            mineAgent.self = self;
            mineAgent.refresh = false;
            mineAgent.buffID = 0;
            mineAgent.active = active;

            return mineAgent;
        }

        /// <summary>
        /// Builds a SUMMON Unit from a monster config id and a level, with active defaulting to
        /// true. Only an id missing from monster_dict returns null, and nothing is logged in that
        /// case. HP and MHP stay at the -1 marker, so the summon starts from its attribute values.
        /// </summary>
        public static Unit Converter(int id, int level, int teamID, Vector3 spawnPoint, Vector3 spawnDirection, bool self, bool active = true)
        {
            if (!ConfigManager.monster_dict.ContainsKey(id))
            {
                return null;
            }
            Debuger.Log("Summon " + id);

            Unit summonAgent = new Unit();
            summonAgent.index = -1;
            summonAgent.id = id;
            summonAgent.damageToEnergy = ConfigManager.monster_dict[summonAgent.id].energy;
            summonAgent.level = level > 0 ? level : 1;
            summonAgent.modelName = ConfigManager.monster_dict[summonAgent.id].modelname;
            summonAgent.position = spawnPoint;
            summonAgent.direction = spawnDirection;
            summonAgent.teamID = teamID;
            summonAgent.type = RoleType.SUMMON;
            summonAgent.skills = ConfigManager.monster_dict[summonAgent.id].skill;
            summonAgent.white = ui_info_manager.instance.getMonsterAttr(summonAgent.id, summonAgent.level);
            summonAgent.green = null;
            summonAgent.rune = null;
            summonAgent.attackRange = GetAttackRange(summonAgent.skills) / 250f;
            MODEL model = new MODEL();
            ConfigFunction.getModel(summonAgent.white.modelID, ref model);
            summonAgent.radius = model.radius;
            summonAgent.damageRadius = model.damageradius;
            summonAgent.deadsound = model.deadsound;
            summonAgent.height = model.height;
            summonAgent.viewRange = summonAgent.white.viewRange;
            summonAgent.allfireProbility = 0;
            summonAgent.groupID = 0;
            summonAgent.MHP = -1f;
            summonAgent.HP = -1f;
            summonAgent.EP = 0f;
            summonAgent.self = self;
            summonAgent.refresh = false;
            summonAgent.buffID = 0;
            summonAgent.active = active;

            return summonAgent;
        }

        /// <summary>
        /// Spawns a Dummy root at unit.position and parents the model under it with the unit's
        /// rotation. It adds a box collider when needed, builds an Agent and loads skills,
        /// attributes and HP/EP overrides. It then registers the agent with CombatManager, runs its
        /// passive skills, and sets animation, name bar and scale by role. With no active mission
        /// it returns null, after both objects have already been spawned.
        /// </summary>
        public static IAgent CreateAgent(Unit unit)
        {
            Transform dummyTransform = ResourceUtility.Spawn("Dummy", unit.position, Quaternion.identity);
            Transform transform = ResourceUtility.Spawn(unit.modelName, dummyTransform);
            transform.localPosition = Vector3.zero;
            // direction holds Euler angles in degrees, so a monster loaded with (0, yaw, 0) faces
            // that yaw relative to the Dummy.
            transform.localRotation = Quaternion.Euler(unit.direction);

            IMission mission = MissionManager.Mission;
            if (mission == null)
            {
                return null;
            }

            #region boxcollider
            // && binds tighter than ||, so the collider is added for any non-player unit with
            // positive height, and for every unit in Expedition or Mine missions. The same test
            // gates AgentBoxInfo further down, so the two components appear together.
            if (unit.height > 0f && unit.type != RoleType.PLAYER || mission.missionType == MissionType.Expedition || mission.missionType == MissionType.Mine)
            {
                BoxCollider bc = transform.gameObject.GetComponent<BoxCollider>();
                if (bc == null)
                {
                    bc = transform.gameObject.AddComponent<BoxCollider>();
                }

                // The box is as wide as the unit's diameter and 1.5 taller than its model height,
                // with its centre raised by half that height so its base sits at the model origin.
                // For example, radius 0.5 and height 2 give size (1, 3.5, 1) centred at y 1.75.
                float width = unit.radius * 2;
                float height = unit.height + 1.5f;
                bc.size = new Vector3(width, height, width);
                bc.center = new Vector3(0.0f, height / 2, 0.0f);
            }
            #endregion

            // NGUITools.SetLayer applies the layer recursively, so the Dummy and the model
            // parented under it both join the Units layer.
            NGUITools.SetLayer(dummyTransform.gameObject, LayerMask.NameToLayer("Units"));
            // The shadow is parented to the model transform, not to the Dummy.
            Transform shadowTransform = CreateShadow(unit.type, transform);
            Agent agent = new Agent(dummyTransform.gameObject, transform.gameObject, shadowTransform, unit.modelName);
            agent.ID = unit.id;
            agent.ModelName = unit.modelName;
            agent.Type = unit.type;
            agent.TeamID = unit.teamID;
            agent.Radius = unit.radius;
            agent.DamageRadius = unit.damageRadius;
            agent.DeadSound = unit.deadsound;
            agent.AllFireProbability = unit.allfireProbility;
            agent.AttackRange = unit.attackRange;
            agent.ViewRange = unit.viewRange;
            agent.GroupID = unit.groupID;
            agent.Level = unit.level;
            agent.DamageToEnergy = unit.damageToEnergy;
            agent.ADOController.teamID = unit.teamID;
            agent.BuffID = unit.buffID;

            // Order matters: skills first, then attributes from white, green and rune, then
            // SetExtra. This lets explicit MHP, HP and EP values overwrite what the attribute pass
            // has summed.
            SetSkill(agent.Skills, unit.skills, unit.white, unit.id, unit.type, unit.level);
            SetAttribute(agent.Attributes, unit.white, unit.green, unit.rune);
            SetExtra(agent.Attributes, unit.MHP, unit.HP, unit.EP);

            CombatManager.RegisterAgent(agent);
            // Passive skills are processed only after the agent is registered and its skills and
            // attributes are in place.
            agent.Skills.ProcessPassiveSkill();

            // Monsters and bosses start with the spawn animation and ActiveSG off. They get an
            // enemy-style name bar whose HP display is switched off.
            if (agent.Type == RoleType.MONSTER || agent.Type == RoleType.BOSS)
            {
                agent.CrossFade(AnimationName.GetAnimationName("spawn"), 0.3f);
                agent.ActiveSG = false;
                UIAllName.instance.addnamebar(agent.Key, true, string.Empty, agent.TeamID, agent.gameObject, agent.combatSlot.Slot(SlotType.OVERHEAD));
                UIAllName.instance.setHpEnable(agent.Key,false);
            }

            // The Dummy root is shown or hidden only after all setup, so an inactive unit is still
            // fully built and registered.
            agent.dummyGameObject.SetActive(unit.active);

            // Bosses are scaled up 1.3 times unless the unit came with refresh set. Players get a
            // foot ring and a name bar; the second argument is true for other players, and the
            // player's own unit has its HP display hidden.
            if (agent.Type == RoleType.BOSS)
            {
                if (!unit.refresh)
                {
                    transform.localScale = transform.localScale * 1.3f;
                }
            }
            else if (agent.Type == RoleType.PLAYER)
            {
                FooteffectManager.CreateFootRing(agent);
                UIAllName.instance.addnamebar(agent.Key, !unit.self, string.Empty, agent.TeamID, agent.gameObject, agent.combatSlot.Slot(SlotType.OVERHEAD));
                if (unit.self)
                    UIAllName.instance.setHpEnable(agent.Key, false);
            }

            #region boxcollider
            // AgentBoxInfo stores the agent key on the model object that carries the BoxCollider,
            // under the same condition used when the collider was added.
            if (unit.height > 0f && unit.type != RoleType.PLAYER || mission.missionType == MissionType.Expedition || mission.missionType == MissionType.Mine)
            {
                AgentBoxInfo bci = transform.gameObject.GetComponent<AgentBoxInfo>();
                if (bci == null)
                {
                    bci = transform.gameObject.AddComponent<AgentBoxInfo>();
                }
                bci.KEY = agent.Key;
            }
            #endregion
            return agent;
        }

        /// <summary>
        /// Runs the same spawn, collider, skill, attribute and extra steps as CreateAgent, but
        /// registers through CombatManager.RegisterSummon and does not copy AllFireProbability.
        /// Summons, monsters and bosses start in idle with AI, shadow and ActiveSG switched on at
        /// once, instead of the spawn animation. There is no boss scaling, foot ring or player name
        /// bar here.
        /// </summary>
        public static IAgent CreateSummon(Unit unit)
        {
            Vector3 spawnPosition = unit.position;
            Transform dummyTransform = ResourceUtility.Spawn("Dummy", spawnPosition, Quaternion.identity);
            Transform transform = ResourceUtility.Spawn(unit.modelName, dummyTransform);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.Euler(unit.direction);

            IMission mission = MissionManager.Mission;
            if (mission == null)
            {
                return null;
            }

            #region boxcollider
            if (unit.height > 0f && unit.type != RoleType.PLAYER || mission.missionType == MissionType.Expedition || mission.missionType == MissionType.Mine)
            {
                BoxCollider bc = transform.gameObject.GetComponent<BoxCollider>();
                if (bc == null)
                {
                    bc = transform.gameObject.AddComponent<BoxCollider>();
                }

                float width = unit.radius * 2;
                float height = unit.height + 1.5f;
                bc.size = new Vector3(width, height, width);
                bc.center = new Vector3(0.0f, height / 2, 0.0f);
            }
            #endregion

            NGUITools.SetLayer(dummyTransform.gameObject, LayerMask.NameToLayer("Units"));
            Transform shadowTransform = CreateShadow(unit.type, transform);
            Agent agent = new Agent(dummyTransform.gameObject, transform.gameObject, shadowTransform, unit.modelName);
            agent.ID = unit.id;
            agent.ModelName = unit.modelName;
            agent.Type = unit.type;
            agent.TeamID = unit.teamID;
            agent.Radius = unit.radius;
            agent.DamageRadius = unit.damageRadius;
            agent.DeadSound = unit.deadsound;
            agent.AttackRange = unit.attackRange;
            agent.ViewRange = unit.viewRange;
            agent.GroupID = unit.groupID;
            agent.Level = unit.level;
            agent.DamageToEnergy = unit.damageToEnergy;
            agent.ADOController.teamID = unit.teamID;
            agent.BuffID = unit.buffID;

            SetSkill(agent.Skills, unit.skills, unit.white, unit.id, unit.type, unit.level);
            SetAttribute(agent.Attributes, unit.white, unit.green, unit.rune);
            SetExtra(agent.Attributes, unit.MHP, unit.HP, unit.EP);

            CombatManager.RegisterSummon(agent);
            agent.Skills.ProcessPassiveSkill();

            if (agent.Type == RoleType.SUMMON || agent.Type == RoleType.MONSTER || agent.Type == RoleType.BOSS)
            {
                agent.CrossFade(AnimationName.GetAnimationName("idle"), 0.3f);
                // bFirstAppear is cleared and the AI enabled here; CreateAgent leaves both of
                // these as they are.
                agent.AIController.m_InputData.bFirstAppear = false;
                agent.ActiveSG = true;
                // The shadow is switched on because CreateShadow hides it for MONSTER units.
                agent.shadowTransform.gameObject.SetActive(true);
                agent.AIController.bEnableAi = true;

                UIAllName.instance.addnamebar(agent.Key, true, string.Empty, agent.TeamID, agent.gameObject, agent.combatSlot.Slot(SlotType.OVERHEAD));
            }

            agent.dummyGameObject.SetActive(unit.active);

            #region boxcollider
            if (unit.height > 0f && unit.type != RoleType.PLAYER || mission.missionType == MissionType.Expedition || mission.missionType == MissionType.Mine)
            {
                AgentBoxInfo bci = transform.gameObject.GetComponent<AgentBoxInfo>();
                if (bci == null)
                {
                    bci = transform.gameObject.AddComponent<AgentBoxInfo>();
                }
                bci.KEY = agent.Key;
            }
            #endregion
            return agent;
        }

        /// <summary>
        /// Calls ModifyAttribute with a zero numerical amount for HP, EP, speed and attack speed,
        /// passing the manager's own Owner as the source. A null manager does nothing.
        /// </summary>
        public static void SetAgentMisc(AttributeManager manager)
        {
            if (manager == null)
            {
                return;
            }

            manager.ModifyAttribute(ModifierType.HP, AttributeType.NUMERICAL, 0, false, manager.Owner);
            manager.ModifyAttribute(ModifierType.EP, AttributeType.NUMERICAL, 0, false, manager.Owner);
            manager.ModifyAttribute(ModifierType.SPEED, AttributeType.NUMERICAL, 0.0f, false, manager.Owner);
            manager.ModifyAttribute(ModifierType.ATTACKSPEED, AttributeType.NUMERICAL, 0, false, manager.Owner);
        }
        #endregion

        #region get agent
        /// <summary>
        /// Alive agents of the Sentinels camp, or null when no mission is active.
        /// </summary>
        public static IList<IAgent> AliveSentinels
        {
            get
            {
                IMission mission = MissionManager.Mission;
                if (mission == null)
                {
                    return null;
                }

                return mission.Sentinels.Alives;
            }
        }

        /// <summary>
        /// Alive agents of the Scourges camp, or null when no mission is active.
        /// </summary>
        public static IList<IAgent> AliveScourges
        {
            get
            {
                IMission mission = MissionManager.Mission;
                if (mission == null)
                {
                    return null;
                }

                return mission.Scourges.Alives;
            }
        }

        /// <summary>
        /// Returns the alive list of whichever camp has the same TeamID as the agent. A null agent,
        /// no mission, or a team that matches neither camp gives null.
        /// </summary>
        public static IList<IAgent> AliveTeammates(IAgent agent)
        {
            if (agent == null)
            {
                return null;
            }

            IMission mission = MissionManager.Mission;
            if (mission == null)
            {
                return null;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Sentinels;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Scourges;
            }

            if (camp == null)
            {
                return null;
            }

            return camp.Alives;
        }
        #endregion

        #region find
        /// <summary>
        /// Finds the nearest alive agent of the opposite camp. If there is none and the mission is
        /// a BATTLE, it falls back to the nearest Unit in battle.Units whose team differs. position
        /// is Vector3.zero whenever false is returned. agent is read without a null check, so it
        /// must not be null.
        /// </summary>
        public static bool NearestEnemyPosition(IAgent agent, out Vector3 position)
        {
            IMission mission = MissionManager.Mission;
            position = Vector3.zero;
            if (mission == null)
            {
                return false;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Scourges;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Sentinels;
            }

            if (camp == null)
            {
                return false;
            }

            IAgent target = NearestEnemy(agent, camp.Alives);
            if (target != null)
            {
                position = target.Position;
                return true;
            }

            // Only BATTLE missions have the Units fallback, and the cast requires the mission
            // object to be a Battle.
            switch (mission.missionType)
            {
                case MissionType.BATTLE:
                    Battle battle = (Battle)mission;
                    Unit unit = NearestEnemy(agent, battle.Units);
                    if (unit != null)
                    {
                        position = unit.position;
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Works like NearestEnemyPosition but on the agent's own camp. The alive search skips the
        /// agent by key, while the Units fallback filters by team only.
        /// </summary>
        public static bool NearestTeammatePosition(IAgent agent, out Vector3 position)
        {
            IMission mission = MissionManager.Mission;
            position = Vector3.zero;
            if (mission == null)
            {
                return false;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Sentinels;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Scourges;
            }

            if (camp == null)
            {
                return false;
            }

            IAgent target = NearestTeammate(agent, camp.Alives);
            if (target != null)
            {
                position = target.Position;
                return true;
            }

            switch (mission.missionType)
            {
                case MissionType.BATTLE:
                    Battle battle = (Battle)mission;
                    Unit unit = NearestTeammate(agent, battle.Units);
                    if (unit != null)
                    {
                        position = unit.position;
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// UI使用
        /// </summary>
        public static IAgent UIAgent(int index)
        {
            // Maps a UI slot index to the agent at that position in the Sentinels' full Agents
            // list, which is not limited to alive agents. A negative or too large index gives
            // null.
            IMission mission = MissionManager.Mission;
            if (mission == null || index < 0)
            {
                return null;
            }

            IList<IAgent> agents = mission.Sentinels.Agents;
            if (agents == null || agents.Count <= index)
            {
                return null;
            }

            return agents[index];
        }

        /// <summary>
        /// Does the reverse of UIAgent: a linear search of the Sentinels' Agents list by key that
        /// skips null entries. Key 0, no mission, a missing list or no match all give -1.
        /// </summary>
        public static int UIAgentIndex(ulong key)
        {
            IMission mission = MissionManager.Mission;
            if (mission == null || key <= 0)
            {
                return -1;
            }

            IList<IAgent> agents = mission.Sentinels.Agents;
            if (agents == null)
            {
                return -1;
            }

            for (int i = 0, Count = agents.Count; i < Count; ++i)
            {
                if (agents[i] == null)
                {
                    continue;
                }

                if (agents[i].Key == key)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Nearest alive member of the agent's own camp, excluding the agent itself, by flat
        /// squared distance.
        /// </summary>
        public static IAgent NearestTeammate(IAgent agent)
        {
            IMission mission = MissionManager.Mission;
            if (mission == null || agent == null)
            {
                return null;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Sentinels;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Scourges;
            }

            if (camp == null)
            {
                return null;
            }

            return NearestTeammate(agent, camp.Alives);
        }

        /// <summary>
        /// Nearest alive member of the opposite camp; an agent whose team matches neither camp gets
        /// null.
        /// </summary>
        public static IAgent NearestEnemy(IAgent agent)
        {
            IMission mission = MissionManager.Mission;
            if (mission == null || agent == null)
            {
                return null;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Scourges;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Sentinels;
            }

            if (camp == null)
            {
                return null;
            }

            return NearestEnemy(agent, camp.Alives);
        }

        /// <summary>
        /// 离Position的position范围最近的一个敌人
        /// </summary>
        public static IAgent NearestEnemy(IAgent agent, Vector3 position, float range)
        {
            // Searches the opposite camp's alive list for the agent closest to position, not to
            // the caller, on the XZ plane. Only agents within range plus their own radius count.
            // Squared values are compared, so range 3 and radius 1 accept squared distances below
            // 16. Entries are not filtered by key or team here.
            IMission mission = MissionManager.Mission;
            if (mission == null || agent == null)
            {
                return null;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Scourges;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Sentinels;
            }

            if (camp == null)
            {
                return null;
            }

            IAgent target = null;
            float targetMag = float.PositiveInfinity;
            float distance;

            IList<IAgent> agents = camp.Alives;
            for (int i = 0, lenth = agents.Count; i < lenth; i++)
            {
                Vector3 temp = position - agents[i].Position;
                temp.y = 0;
                distance = temp.sqrMagnitude;
                float value = range + agents[i].Radius;
                if ((distance < value * value) && (distance < targetMag))
                {
                    targetMag = distance;
                    target = agents[i];
                }
            }
            return target;
        }

        /// <summary>
        /// Returns the position of the alive Sentinel closest to the given point on the XZ plane.
        /// With no mission or no alive Sentinel it returns Vector3.zero, which can also be a real
        /// answer.
        /// </summary>
        public static Vector3 NearestPosition(Vector3 position)
        {
            Vector3 target = Vector3.zero;
            IMission mission = MissionManager.Mission;
            if (mission == null || mission.Sentinels == null)
            {
                return target;
            }

            float targetMag = float.PositiveInfinity;
            float distance;

            IList<IAgent> agents = mission.Sentinels.Alives;

            for (int i = 0, lenth = agents.Count; i < lenth; i++)
            {
                Vector3 temp = position - agents[i].Position;
                temp.y = 0;
                distance = temp.sqrMagnitude;
                if (distance < targetMag)
                {
                    targetMag = distance;
                    target = agents[i].Position;
                }
            }
            return target;
        }

        /// <summary>
        /// 血量百分比最小的友方
        /// </summary>
        public static IAgent WeaknessTeammate(IAgent agent, float range)
        {
            // Picks the agent's own camp by team and delegates to the private WeaknessTeammate,
            // which applies range.
            IMission mission = MissionManager.Mission;
            if (mission == null || agent == null)
            {
                return null;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Sentinels;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Scourges;
            }

            if (camp == null)
            {
                return null;
            }

            return WeaknessTeammate(agent, camp.Alives, range);
        }

        /// <summary>
        /// 血量百分比最小的敌方
        /// </summary>
        public static IAgent WeaknessEnemy(IAgent agent)
        {
            // Picks the opposite camp and delegates to the private WeaknessEnemy, which chooses by
            // the lowest HP to max-HP ratio.
            IMission mission = MissionManager.Mission;
            if (mission == null || agent == null)
            {
                return null;
            }

            ICamp camp = null;
            if (agent.TeamID == mission.Sentinels.TeamID)
            {
                camp = mission.Scourges;
            }
            else if (agent.TeamID == mission.Scourges.TeamID)
            {
                camp = mission.Sentinels;
            }

            if (camp == null)
            {
                return null;
            }

            return WeaknessEnemy(agent, camp.Alives);
        }

        /// <summary>
        /// 任意对象
        /// </summary>
        public static IAgent AnyAliveAgent
        {
            get
            {
                // Picks a random alive agent from either camp, or null when no mission is active
                // or both lists are empty.
                IMission mission = MissionManager.Mission;
                if (mission == null)
                {
                    return null;
                }

                IList<IAgent> sentinels = mission.Sentinels.Alives;
                IList<IAgent> scourges = mission.Scourges.Alives;

                int sentinelCount = 0;
                int scourgeCount = 0;
                if (sentinels != null)
                {
                    sentinelCount = sentinels.Count;
                }

                if (scourges != null)
                {
                    scourgeCount = scourges.Count;
                }

                // One index is drawn over the combined counts, with Sentinels first and Scourges
                // after. For example, 3 Sentinels and 2 Scourges give Range(0, 5), and index 4
                // maps to scourges[1]. With both counts 0, Range(0, 0) returns 0 and both checks
                // fail.
                int index = UnityEngine.Random.Range(0, sentinelCount + scourgeCount);
                if (sentinelCount > 0 && sentinelCount > index)
                {
                    return sentinels[index];
                }

                if (scourgeCount > 0 && sentinelCount + scourgeCount > index)
                {
                    return scourges[index - sentinelCount];
                }

                return null;
            }
        }
        #endregion

        #region misc op
        /// <summary>
        /// Turns a SkillTarget into at most one CombatManager.OnSkill call. Key modes pass a target
        /// key and a zero position; position modes pass UInt64.MinValue (0) as the key, with a
        /// position taken from the attacker, the attackee or a random alive agent. Modes that need
        /// an attackee do nothing when it is null, and INVALID does nothing.
        /// </summary>
        public static void UseSkill(int id, int level, SkillTarget skillTarget, IAgent attacker, IAgent attackee)
        {
            if (attacker == null)
            {
                return;
            }

            switch (skillTarget)
            {
                case SkillTarget.INVALID:
                    break;
                case SkillTarget.SELF:
                    CombatManager.OnSkill(id, level, attacker.Key, UInt64.MinValue, Vector3.zero, Vector3.zero);
                    break;
                case SkillTarget.ENEMY:
                    if (attackee != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, attackee.Key, Vector3.zero, Vector3.zero);
                    }
                    break;
                case SkillTarget.TEAMMATE:
                    if (attackee != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, attackee.Key, Vector3.zero, Vector3.zero);
                    }
                    break;
                case SkillTarget.ANY:
                    // ANY and ANYPOSITION each draw their own random agent from AnyAliveAgent,
                    // which may be on either camp.
                    IAgent any = AnyAliveAgent;
                    if (any != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, any.Key, Vector3.zero, Vector3.zero);
                    }
                    break;
                case SkillTarget.SELFPOSITION:
                    CombatManager.OnSkill(id, level, attacker.Key, UInt64.MinValue, attacker.Position, Vector3.zero);
                    break;
                case SkillTarget.ENEMYPOSITION:
                    if (attackee != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, UInt64.MinValue, attackee.Position, Vector3.zero);
                    }
                    break;
                case SkillTarget.TEAMMATEPOSITION:
                    if (attackee != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, UInt64.MinValue, attackee.Position, Vector3.zero);
                    }
                    break;
                case SkillTarget.ANYPOSITION:
                    IAgent anyPosition = AnyAliveAgent;
                    if (anyPosition != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, UInt64.MinValue, anyPosition.Position, Vector3.zero);
                    }
                    break;
                // BLINK passes the attacker's own key as the target together with the attackee's
                // position.
                case SkillTarget.BLINK:
                    if (attackee != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, attacker.Key, attackee.Position, Vector3.zero);
                    }
                    break;
            }
        }

        /// <summary>
        /// In this variant, position modes use the given position instead of deriving one, and
        /// BLINK needs no attackee. There is no ENEMY case here, so an ENEMY target matches nothing
        /// and fires no skill.
        /// </summary>
        public static void UseSkill(int id, int level, SkillTarget skillTarget, IAgent attacker, IAgent attackee, Vector3 position)
        {
            if (attacker == null)
            {
                return;
            }

            switch (skillTarget)
            {
                case SkillTarget.INVALID:
                    break;
                case SkillTarget.SELF:
                    CombatManager.OnSkill(id, level, attacker.Key, UInt64.MinValue, Vector3.zero, Vector3.zero);
                    break;
                case SkillTarget.TEAMMATE:
                    if (attackee != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, attackee.Key, Vector3.zero, Vector3.zero);
                    }
                    break;
                case SkillTarget.ANY:
                    IAgent any = AnyAliveAgent;
                    if (any != null)
                    {
                        CombatManager.OnSkill(id, level, attacker.Key, any.Key, Vector3.zero, Vector3.zero);
                    }
                    break;
                case SkillTarget.SELFPOSITION:
                case SkillTarget.ENEMYPOSITION:
                case SkillTarget.TEAMMATEPOSITION:
                case SkillTarget.ANYPOSITION:
                    CombatManager.OnSkill(id, level, attacker.Key, UInt64.MinValue, position, Vector3.zero);
                    break;
                case SkillTarget.BLINK:
                    CombatManager.OnSkill(id, level, attacker.Key, attacker.Key, position, Vector3.zero);
                    break;
            }
        }

        /// <summary>
        /// Turns each alive agent of one side toward the camera on the horizontal plane and
        /// cross-fades it to the shengli animation: Sentinels when win is true, Scourges otherwise.
        /// The body contains only yield break, so all of its work happens as soon as it starts.
        /// </summary>
        public static IEnumerator OnCompleteAction(bool win)
        {
            IMission mission = MissionManager.Mission;
            if (mission == null)
            {
                yield break;
            }

            IList<IAgent> agents = null;
            if (win)
            {
                agents = mission.Sentinels.Alives;
            }
            else
            {
                agents = mission.Scourges.Alives;
            }

            if (agents == null)
            {
                yield break;
            }

            int Count = agents.Count;
            for (int i = 0; i < Count; ++i)
            {
                Vector3 direction = CameraController.CameraTransform.position - agents[i].transform.position;
                // Zeroing y keeps agents upright. When the camera is straight above an agent,
                // Normalize leaves a zero vector and the turn is skipped, but the animation still
                // plays.
                direction.y = 0;
                direction.Normalize();
                if (direction != Vector3.zero)
                {
                    agents[i].transform.rotation = Quaternion.LookRotation(direction);
                }
                agents[i].CrossFade(AnimationName.GetAnimationName("shengli"), 0.3f);
            }
        }

        /// <summary>
        /// Appends each waypoint's position to the mission's waypointList in order; entries already
        /// there are kept.
        /// </summary>
        public static void CreateWayPoint(List<wayPoint> wPoints)
        {
            IMission mission = MissionManager.Mission;
            if (mission == null)
            {
                return;
            }

            for (int i = 0; i < wPoints.Count; i++)
            {
                mission.waypointList.Add(wPoints[i].position);
            }
        }

        /// <summary>
        /// Picks the next waypoint to head for. For each segment from posList[i] to posList[i+1],
        /// pos is projected onto the segment on the XZ plane, and segments whose projection falls
        /// outside are ignored. The end point i+1 of the closest segment is kept, with later ties
        /// winning through &lt;=. With no match it returns posList[0]; an empty list gives zero.
        /// </summary>
        public static Vector3 CalNextPosition(Vector3 pos, List<Vector3> posList)
        {
            Vector3 target = Vector3.zero;
            if (posList.Count == 0)
                return target;
            target = posList[0];
            int n = 0;

            float mag = float.PositiveInfinity;
            for (int i = 0; i < posList.Count - 1; ++i)
            {
                Vector3 projA = posList[i] - posList[i + 1];
                Vector3 projB = pos - posList[i + 1];
                projA.y = 0f;
                projB.y = 0f;
                float projAB = Vector3.Dot(projA, projB);
                float projAA = Vector3.Dot(projA, projA);
                // projAB becomes the fraction along the segment measured from posList[i+1]: 0
                // there and 1 at posList[i]. For example, posList[i] (10,0,0), posList[i+1]
                // (0,0,0) and pos (4,0,3) give 40 / 100 = 0.4, point (4,0,0) and squared offset 9.
                // Two equal points make projAA zero; the NaN ratio passes the range test, but its
                // NaN distance never wins the <= comparison.
                projAB /= projAA;
                if (projAB < 0 || projAB > 1)
                    continue;
                Vector3 projPos = posList[i + 1] + (projA * projAB);
                Vector3 result = projPos - pos;
                result.y = 0f;
                float tempMag = result.sqrMagnitude;
                if (tempMag <= mag)
                {
                    mag = tempMag;
                    target = posList[i + 1];
                    n = i + 1;
                }
            }
            // If pos is already within 30 units of the chosen point and another point follows, the
            // target moves one step further along the list.
            if (n + 1 < posList.Count)
            {
                Vector3 agentDis = pos - target;
                float sDis = agentDis.sqrMagnitude;
                // 30 * 30 matches the squared distance. This distance keeps y, unlike the
                // projection above.
                if (sDis < 30 * 30)
                {
                    target = posList[n + 1];
                }
            }
            return target;
        }

        /// <summary>
        /// For each alive Sentinel, finds the first waypoint whose squared distance from
        /// heroSpawnPoint exceeds the agent's by at least 100, and keeps the largest such index
        /// over all agents. It returns that waypoint and appends it and every later one to pList.
        /// When no agent has such a waypoint, it returns zero and pList is unchanged.
        /// </summary>
        public static Vector3 CalNextPosition(List<Vector3> posList, ref List<Vector3> pList)
        {
            Vector3 target = Vector3.zero;
            IMission mission = MissionManager.Mission;

            if (mission == null)
            {
                return target;
            }

            int maxIndex = -1;

            IList<IAgent> agents = mission.Sentinels.Alives;
            for (int i = 0; i < agents.Count; i++)
            {
                Vector3 temp = agents[i].Position - mission.heroSpawnPoint;
                float sDis = temp.sqrMagnitude;
                for (int j = 0; j < posList.Count; j++)
                {
                    Vector3 wayPointDis = posList[j] - mission.heroSpawnPoint;
                    float wDis = wayPointDis.sqrMagnitude;
                    // Squared distances are subtracted, not distances. An agent 20 from the spawn
                    // point (400) accepts a waypoint 23 away (529), since 129 >= 100, but rejects
                    // one at 22 (484).
                    if (wDis - sDis >= 10 * 10)
                    {
                        if (maxIndex < j)
                        {
                            maxIndex = j;
                        }
                        break;
                    }
                }
            }
            if (maxIndex != -1)
            {
                target = posList[maxIndex];
                // pList is appended to, not cleared, so callers that need only these points must
                // empty it first.
                for (int i = maxIndex; i < posList.Count; i++)
                {
                    pList.Add(posList[i]);
                }
            }

            return target;
        }

        /// <summary>
        /// Runs the end-of-mission sequence: pauses background music, points the camera at the
        /// agent and waits for OnCompleteAction. If fx is given, it is preloaded when missing,
        /// spawned at the camera target or else the agent, and despawned after 3 seconds. sfx is
        /// then handled the same way and its audio played, and finally the defeat tint is applied.
        /// An empty fx ends the sequence before sound and tint; an empty sfx skips the tint.
        /// </summary>
        public static IEnumerator OnComplete(IAgent agent, string fx, string sfx, bool win = false)
        {
            if (agent == null)
            {
                yield break;
            }

            BGMManager.Pause();
            CameraController.OnVictory(agent.dummyTransform, agent.transform, 25f, 25f);
            yield return CoroutineUtility.Instance.StartCoroutine(OnCompleteAction(win));

            if (string.IsNullOrEmpty(fx))
            {
                yield break;
            }

            if (!ResourceUtility.ContainsKey(fx))
            {
                yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(fx));
            }

            Transform t = ResourceUtility.Spawn(fx);
            // The effect is placed at the agent the camera is tracking, if CombatManager still
            // knows that key, otherwise at the agent passed in.
            IAgent target = CombatManager.GetAgent(CameraController.TargetKey);
            if (target != null)
            {
                t.position = target.dummyTransform.position;
            }
            else
            {
                t.position = agent.dummyTransform.position;
            }

            t.localRotation = Quaternion.identity;
            // Toggling the object off and then on makes Unity run its disable and enable callbacks
            // again, even when the spawned object was already active.
            t.gameObject.SetActive(false);
            t.gameObject.SetActive(true);
            ResourceUtility.Despawn(t, 3f);

            if (string.IsNullOrEmpty(sfx))
            {
                yield break;
            }

            if (!ResourceUtility.ContainsKey(sfx))
            {
                yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(sfx));
            }

            // The sound object comes from CombatReflection.Reflect and its audio source is played.
            // A null result plays nothing, but the tint step still follows.
            Transform st = CombatReflection.Reflect(sfx);
            if (st != null)
            {
                AudioManager.Play(st.audio);
            }

            OnScreenEffect(win);
        }
        /// <summary>
        /// On defeat only, enables the AmplifyColorEffect on InputController.C when one is present,
        /// and applies the game-over colour texture when one is set. A win changes nothing.
        /// </summary>
        static void OnScreenEffect(bool win)
        {
            if (!win)
            {
                Camera sl = InputController.C;
                if (sl != null)
                {
                    AmplifyColorEffect AmplifyColorEffectScript = sl.GetComponent<AmplifyColorEffect>();
                    if (AmplifyColorEffectScript != null)
                    {
                        if (!AmplifyColorEffectScript.enabled)
                        {
                            AmplifyColorEffectScript.enabled = true;

                        }
                        if (AmplifyColorController.GameOverColorTexture2D != null)
                        {
                            AmplifyColorController.ApplyAmplifyColor(AmplifyColorController.GameOverColorTexture2D, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets the AmplifyColorEffect on InputController.C by quality: enabled at Highest,
        /// disabled otherwise. A missing camera or component is ignored.
        /// </summary>
        public static void DisableScreenGray()
        {
            Camera sl = InputController.C;
            if (sl != null)
            {
                AmplifyColorEffect AmplifyColorEffectScript = sl.GetComponent<AmplifyColorEffect>();
                if (AmplifyColorEffectScript != null)
                {
                    if (AmplifyColorController.QualitySettings == Quality.Highest)
                    {
                        // 特效等级最高，使用AmplifyColor效果
                        if (!AmplifyColorEffectScript.enabled)
                        {
                            AmplifyColorEffectScript.enabled = true;

                        }
                    }
                    else
                    {
                        AmplifyColorEffectScript.enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Lowers ColorCorrectionCurves saturation by 0.04 per call through the shared pro field.
        /// It uses ColorC at Highest highlighting quality and C otherwise. If pro had been set to
        /// 1, 25 calls would bring it to 0, where it stays; a missing camera or component leaves
        /// pro unchanged.
        /// </summary>
        public static void RefreshScreenGray()
        {
            Camera sl;
            if (HighLightingController.QualitySettings == Quality.Highest)
            {
                sl = InputController.ColorC;
            }
            else
            {
                sl = InputController.C;
            }
            if (sl != null)
            {
                ColorCorrectionCurves CCC = sl.gameObject.GetComponent<ColorCorrectionCurves>();
                if (CCC != null)
                {
                    pro -= 0.04f;
                    if (pro < 0)
                    {
                        pro = 0;
                    }
                    CCC.saturation = pro;
                }
            }
        }
        /// <summary>
        /// For an agent with a positive BuffID, spawns the FX_redbottle effect at its position and
        /// records the buff id with that transform in the mission's bufEffectInfoList. Any other
        /// agent, or no active mission, adds nothing.
        /// </summary>
        public static void CreateBufEffect(IAgent agent)
        {
            if (agent != null && agent.BuffID > 0)
            {
                IMission mission = MissionManager.Mission;
                if (mission == null || agent == null)
                {
                    return;
                }
                Transform t = ResourceUtility.Spawn(FooteffectManager.FX_redbottle);
                t.position = agent.Position;
                BufEffectInfo buf = new BufEffectInfo();
                buf.bufID = agent.BuffID;
                buf.tf = t;
                mission.bufEffectInfoList.Add(buf);
            }
        }

        /// <summary>
        /// Returns the attackRange of the first skill, in list order, whose config type is GENERAL.
        /// Unknown ids are skipped, and a null list or no GENERAL skill yields
        /// DEFAULT_ATTACK_RANGE. The callers in this class divide the result by 250.
        /// </summary>
        public static float GetAttackRange(IList<int> skills)
        {
            if (skills != null)
            {
                for (int i = 0, Count = skills.Count; i < Count; ++i)
                {
                    Skill skill = SkillConfigManager.GetSkill(skills[i]);
                    if (skill != null && skill.skillType == SkillType.GENERAL)
                    {
                        return skill.attackRange;
                    }
                }
            }

            return DEFAULT_ATTACK_RANGE;
        }

        /// <summary>
        /// Fallback range of 5 before the callers' division by 250, which gives 0.02 on the unit.
        /// </summary>
        const float DEFAULT_ATTACK_RANGE = 5.0f;

        /// <summary>
        /// 游戏结束，停止怪物和小兵的移动
        /// </summary>
        public static void ClearPathWhenGameEnd()
        {
            // Stops movement for every alive agent in both camps. If either camp is missing,
            // nothing happens, not even for the other camp.
            IMission mission = MissionManager.Mission;
            if (mission == null)
            {
                return;
            }
            if (mission.Scourges == null || mission.Sentinels == null)
            {
                return;
            }

            for (int i = 0; i < mission.Scourges.Alives.Count; i++)
            {
                IAgent agent = mission.Scourges.Alives[i];
                if (agent.ADOController.Enable)
                {
                    agent.ADOController.Stop();

                }
                // Enable is cleared even when it was already false, and Stop runs only for
                // controllers that were enabled. Every alive agent ends with both its ADO and AI
                // controllers off.
                agent.ADOController.Enable = false;
                agent.AIController.enabled = false;
            }
            for (int i = 0; i < mission.Sentinels.Alives.Count; i++)
            {
                IAgent agent = mission.Sentinels.Alives[i];
                if (agent.ADOController.Enable)
                {
                    agent.ADOController.Stop();

                }
                agent.ADOController.Enable = false;
                agent.AIController.enabled = false;
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// Linear scan for the closest agent on the same team, excluding the caller by key, using
        /// squared XZ distance. Null inputs or no candidate return null. Among equal distances the
        /// first one wins, because the test is strict.
        /// </summary>
        private static IAgent NearestTeammate(IAgent agent, IList<IAgent> agents)
        {
            IAgent target = null;

            if (agent != null && agents != null)
            {
                float distance = float.PositiveInfinity;
                float temp = float.PositiveInfinity;
                Vector3 relative = Vector3.zero;
                for (int i = 0, Count = agents.Count; i < Count; ++i)
                {
                    if (agents[i].Key == agent.Key || agents[i].TeamID != agent.TeamID)
                    {
                        continue;
                    }

                    relative = agent.Position - agents[i].Position;
                    relative.y = 0;
                    temp = relative.sqrMagnitude;
                    if (temp < distance)
                    {
                        distance = temp;
                        target = agents[i];
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Same scan as the teammate version, but keeps only agents whose team differs from the
        /// caller's.
        /// </summary>
        private static IAgent NearestEnemy(IAgent agent, IList<IAgent> agents)
        {
            IAgent target = null;

            if (agent != null && agents != null)
            {
                float distance = float.PositiveInfinity;
                float temp = float.PositiveInfinity;
                Vector3 relative = Vector3.zero;
                for (int i = 0, Count = agents.Count; i < Count; ++i)
                {
                    if (agents[i].Key == agent.Key || agents[i].TeamID == agent.TeamID)
                    {
                        continue;
                    }

                    relative = agent.Position - agents[i].Position;
                    relative.y = 0;
                    temp = relative.sqrMagnitude;
                    if (temp < distance)
                    {
                        distance = temp;
                        target = agents[i];
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Unit-list version: Units have no key, so it filters by team only and measures to each
        /// unit's stored position.
        /// </summary>
        private static Unit NearestTeammate(IAgent agent, IList<Unit> units)
        {
            Unit target = null;

            if (agent != null && units != null)
            {
                float distance = float.PositiveInfinity;
                float result = float.PositiveInfinity;
                Vector3 relative = Vector3.zero;
                for (int i = 0, Count = units.Count; i < Count; ++i)
                {
                    if (units[i].teamID != agent.TeamID)
                    {
                        continue;
                    }

                    relative = agent.Position - units[i].position;
                    relative.y = 0;
                    result = relative.sqrMagnitude;
                    if (result < distance)
                    {
                        distance = result;
                        target = units[i];
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Unit-list enemy version: keeps only units whose team differs, measured to their stored
        /// position on the XZ plane.
        /// </summary>
        private static Unit NearestEnemy(IAgent agent, IList<Unit> units)
        {
            Unit target = null;

            if (agent != null && units != null)
            {
                float distance = float.PositiveInfinity;
                float result = float.PositiveInfinity;
                Vector3 relative = Vector3.zero;
                for (int i = 0, Count = units.Count; i < Count; ++i)
                {
                    if (units[i].teamID == agent.TeamID)
                    {
                        continue;
                    }

                    relative = agent.Position - units[i].position;
                    relative.y = 0;
                    result = relative.sqrMagnitude;
                    if (result < distance)
                    {
                        distance = result;
                        target = units[i];
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// range is divided by 250 and squared, then compared with the squared 3D distance. For
        /// example, range 500 gives 2, so only same-team agents within distance 2 get their HP
        /// ratio recomputed. The caller itself is not excluded.
        /// </summary>
        private static IAgent WeaknessTeammate(IAgent agent, IList<IAgent> agents, float range)
        {
            IAgent target = null;
            float alive = (range / 250f) * (range / 250f);

            if (agent != null && agents != null)
            {
                float health = float.PositiveInfinity;
                float result = float.PositiveInfinity;
                for (int i = 0, Count = agents.Count; i < Count; ++i)
                {
                    if (agents[i].TeamID != agent.TeamID)
                    {
                        continue;
                    }
                    Vector3 relative = agent.Position - agents[i].Position;
                    float temp = relative.sqrMagnitude;
                    if (temp <= alive)
                    {
                        result = agents[i].Attributes.HP / agents[i].Attributes.MHP.Total;
                    }
                    // This test runs for every same-team agent with whatever result currently
                    // holds, so an agent out of range is compared using the last in-range ratio,
                    // or infinity before any. A ratio of 0 always replaces the current pick.
                    if (result == 0 || result < health)
                    {
                        health = result;
                        target = agents[i];
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Picks the enemy with the lowest HP to max-HP ratio, skipping the caller and its team.
        /// The == 0 test lets a later agent at 0 replace an earlier one. For example, ratios 0.5,
        /// 0.2 and 0.2 pick the second agent.
        /// </summary>
        private static IAgent WeaknessEnemy(IAgent agent, IList<IAgent> agents)
        {
            IAgent target = null;

            if (agent != null && agents != null)
            {
                float health = float.PositiveInfinity;
                float result = float.PositiveInfinity;
                for (int i = 0, Count = agents.Count; i < Count; ++i)
                {
                    if (agents[i].Key == agent.Key || agents[i].TeamID == agent.TeamID)
                    {
                        continue;
                    }

                    result = agents[i].Attributes.HP / agents[i].Attributes.MHP.Total;
                    if (result == 0 || result < health)
                    {
                        health = result;
                        target = agents[i];
                    }
                }
            }

            return target;
        }

        /// <summary>
        /// Spawns a Shadow object on the Units layer as a child of the model, lifted 0.1 above its
        /// origin. For MONSTER units it starts inactive; CreateSummon switches it back on.
        /// </summary>
        private static Transform CreateShadow(RoleType type, Transform parent)
        {
            Transform shadowTransform = ResourceUtility.Spawn("Shadow");
            NGUITools.SetLayer(shadowTransform.gameObject, LayerMask.NameToLayer("Units"));
            shadowTransform.parent = parent;
            shadowTransform.localPosition = new Vector3(0, 0.1f, 0);
            shadowTransform.localRotation = Quaternion.identity;
            if (type == RoleType.MONSTER)
            {
                shadowTransform.gameObject.SetActive(false);
            }

            return shadowTransform;
        }

        /// <summary>
        /// Adds each known skill to the manager with its level set, counts COMMON skills and
        /// remembers the last GENERAL id. It then sets the cast sequence: only the GENERAL skill
        /// with no COMMON skills, skillseq1 to skillseq3 from the base attributes for one to three,
        /// and no sequence for four or more. A null manager, skill list or base attributes skips
        /// everything.
        /// </summary>
        private static void SetSkill(SkillManager manager, List<int> skills, ATTR white, int id, RoleType roleType, int level)
        {
            if (manager == null || skills == null || white == null)
            {
                return;
            }

            int count = skills.Count;
            int generalId = 0;
            int commonNumer = 0;
            for (int i = 0; i < count; ++i)
            {
                Skill skill = SkillConfigManager.GetSkill(skills[i]);
                if (skill == null)
                {
                    // Unknown skill ids are neither counted nor added.
                    continue;
                }

                if (roleType == RoleType.PLAYER)
                {
                    // Players use their per-skill level from hero data and fall back to the unit
                    // level when that is 0 or less. Every other role uses the unit level for each
                    // skill.
                    skill.level = ui_info_manager.instance.getHeroSkillLevelByID(id, skills[i]);
                    if (skill.level <= 0)
                    {
                        skill.level = level;
                    }
                }
                else
                {
                    skill.level = level;
                }

                switch (skill.skillType)
                {
                    case SkillType.INVALID:
                        break;
                    case SkillType.GENERAL:
                        generalId = skill.id;
                        break;
                    case SkillType.COMMON:
                        commonNumer++;
                        break;
                    case SkillType.ULTIMATE:
                        break;
                    case SkillType.RUNE:
                        break;
                    default:
                        break;
                }

                manager.Add(skill);
            }

            switch (commonNumer)
            {
                // With no COMMON skills the sequence holds the GENERAL id, or 0 when no GENERAL
                // skill was found.
                case 0:
                    manager.SetSequence(new List<int>() { generalId });
                    break;
                case 1:
                    manager.SetSequence(white.skillseq1);
                    break;
                case 2:
                    manager.SetSequence(white.skillseq2);
                    break;
                case 3:
                    manager.SetSequence(white.skillseq3);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds base (white), equipment (green) and rune values onto the manager in that order, and
        /// skips any part that is null.
        /// </summary>
        private static void SetAttribute(AttributeManager manager, ATTR White, EQUIPATTR Green, ATTR Rune)
        {
            if (manager == null)
            {
                return;
            }

            //基础属性
            if (White != null)
            {
                manager.Strength.Basic += White.str;
                manager.Agility.Basic += White.adv;
                manager.Intelligence.Basic += White.intel;

                // HP and max HP both grow by the base hp, so a new unit starts at full health
                // before SetExtra applies any override.
                manager.HP += White.hp;
                manager.MHP.Basic += White.hp;
                manager.MP = manager.MP;
                // Max MP is assigned 100 rather than added to, and max energy gains
                // CombatCoefficient.KMaxEnergy. Both hit values get a base of 100.
                manager.MMP.Basic = 100.0f;
                manager.EP = manager.EP;
                manager.MEP.Basic += CombatCoefficient.KMaxEnergy;

                manager.Physics.Basic += White.attack;
                manager.PhysicsArmor.Basic += White.def;
                manager.PhysicsPenetrate.Basic += 0.0f;
                manager.PhysicsDodge.Basic += 0.0f;
                manager.PhysicsHit.Basic += 100.0f;
                manager.PhysicsCritical.Basic += White.strcri;
                manager.PhysicsVampire.Basic += 0.0f;

                manager.Magic.Basic += White.mgi;
                manager.MagicArmor.Basic += White.mgidef;
                manager.MagicPenetrate.Basic += 0.0f;
                manager.MagicDodge.Basic += 0.0f;
                manager.MagicHit.Basic += 100.0f;
                manager.MagicCritical.Basic += 0.0f;
                manager.MagicVampire.Basic += 0.0f;

                manager.Speed.Basic += White.mov;
                manager.AttackSpeed.Basic += White.attacksp;

                // This block resets the increase, strengthen, thorns and special fields to zero
                // and Soul to -1, so equipment additions start from those values. When White is
                // null, the resets do not happen.
                manager.PhysicsIncrease = 0.0f;
                manager.MagicIncrease = 0.0f;
                manager.PureIncrease = 0.0f;

                manager.PhysicsStrengthen = 0.0f;
                manager.MagicStrengthen = 0.0f;
                manager.PureStrengthen = 0.0f;

                manager.PhysicsThorns = 0.0f;
                manager.MagicThorns = 0.0f;
                manager.PureThorns = 0.0f;

                manager.HealStrengthen = 0.0f;

                manager.EPArmor = 0.0f;

                manager.Threat.Basic += 0.0f;

                manager.AttackStrengthen = 0.0f;
                manager.SingleStrengthen = 0.0f;
                manager.DOTStrengthen = 0.0f;
                manager.AOEStrengthen = 0.0f;

                manager.Refresher = 0.0f;

                manager.BristleReduction = 0.0f;
                manager.Bristle = 0.0f;
                manager.Necromastery = 0.0f;

                manager.FlameblastLevel = 0;
                manager.EssenceShiftLevel = 0;
                manager.Soul = -1; 
            }

            //绿色装备
            if (Green != null && Green.attrs != null)
            {
                for (int i = 0, Count = Green.attrs.Count; i < Count; ++i)
                {
                    // Each equipment entry's id is read as a ModifierType. MHP, MMP and MEP raise
                    // both the current and the maximum value, while HP, MP and EP raise only the
                    // current value. INVALID, MAX and unlisted ids are ignored.
                    switch ((ModifierType)Green.attrs[i].id)
                    {
                        case ModifierType.INVALID:
                            break;
                        case ModifierType.STRENGTH:
                            manager.Strength.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.AGILITY:
                            manager.Agility.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.INTELLIGENCE:
                            manager.Intelligence.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.HP:
                            manager.HP += Green.attrs[i].value;
                            break;
                        case ModifierType.MHP:
                            manager.HP += Green.attrs[i].value;
                            manager.MHP.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MP:
                            manager.MP += Green.attrs[i].value;
                            break;
                        case ModifierType.MMP:
                            manager.MP += Green.attrs[i].value;
                            manager.MMP.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.EP:
                            manager.EP += Green.attrs[i].value;
                            break;
                        case ModifierType.MEP:
                            manager.EP += Green.attrs[i].value;
                            manager.MEP.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICS:
                            manager.Physics.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSARMOR:
                            manager.PhysicsArmor.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSPENETRATE:
                            manager.PhysicsPenetrate.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSDODGE:
                            manager.PhysicsDodge.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSHIT:
                            manager.PhysicsHit.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSCRITICAL:
                            manager.PhysicsCritical.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSVAMPIRE:
                            manager.PhysicsVampire.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGIC:
                            manager.Magic.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICARMOR:
                            manager.MagicArmor.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICPENETRATE:
                            manager.MagicPenetrate.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICDODGE:
                            manager.MagicDodge.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICHIT:
                            manager.MagicHit.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICCRITICAL:
                            manager.MagicCritical.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICVAMPIRE:
                            manager.MagicVampire.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.SPEED:
                            manager.Speed.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.ATTACKSPEED:
                            manager.AttackSpeed.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSINCREASE:
                            manager.PhysicsIncrease += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICINCREASE:
                            manager.MagicIncrease += Green.attrs[i].value;
                            break;
                        case ModifierType.PUREINCREASE:
                            manager.PureIncrease += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSSTRENGTHEN:
                            manager.PhysicsStrengthen += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICSTRENGTHEN:
                            manager.MagicStrengthen += Green.attrs[i].value;
                            break;
                        case ModifierType.PURESTRENGTHEN:
                            manager.PureStrengthen += Green.attrs[i].value;
                            break;
                        case ModifierType.PHYSICSTHORNS:
                            manager.PhysicsThorns += Green.attrs[i].value;
                            break;
                        case ModifierType.MAGICTHORNS:
                            manager.MagicThorns += Green.attrs[i].value;
                            break;
                        case ModifierType.PURETHORNS:
                            manager.PureThorns += Green.attrs[i].value;
                            break;
                        case ModifierType.HEALSTRENGTHEN:
                            manager.HealStrengthen += Green.attrs[i].value;
                            break;
                        case ModifierType.EPARMOR:
                            manager.EPArmor += Green.attrs[i].value;
                            break;
                        case ModifierType.THREAT:
                            manager.Threat.Basic += Green.attrs[i].value;
                            break;
                        case ModifierType.MAX:
                            break;
                        default:
                            break;
                    }
                }
            }

            //紫色符石
            if (Rune != null)
            {
                // Runes add stats, HP and max HP. The remaining assignments in this block write
                // fields back to themselves and leave them unchanged.
                manager.Strength.Basic += Rune.str;
                manager.Agility.Basic += Rune.adv;
                manager.Intelligence.Basic += Rune.intel;

                manager.HP += Rune.hp;
                manager.MHP.Basic += Rune.hp;
                manager.MP = manager.MP;
                manager.MMP.Basic += 0.0f;
                manager.EP = manager.EP;
                manager.MEP.Basic += 0.0f;

                manager.Physics.Basic += Rune.attack;
                manager.PhysicsArmor.Basic += Rune.def;
                manager.PhysicsPenetrate.Basic += 0.0f;
                manager.PhysicsDodge.Basic += 0.0f;
                manager.PhysicsHit.Basic += 0.0f;
                manager.PhysicsCritical.Basic += Rune.strcri;
                manager.PhysicsVampire.Basic += 0.0f;

                manager.Magic.Basic += Rune.mgi;
                manager.MagicArmor.Basic += Rune.mgidef;
                manager.MagicPenetrate.Basic += 0.0f;
                manager.MagicDodge.Basic += 0.0f;
                manager.MagicHit.Basic += 0.0f;
                manager.MagicCritical.Basic += 0.0f;
                manager.MagicVampire.Basic += 0.0f;

                manager.Speed.Basic += Rune.mov;
                manager.AttackSpeed.Basic += Rune.attacksp;

                manager.PhysicsIncrease = manager.PhysicsIncrease;
                manager.MagicIncrease = manager.MagicIncrease;
                manager.PureIncrease = manager.PureIncrease;

                manager.PhysicsStrengthen = manager.PhysicsStrengthen;
                manager.MagicStrengthen = manager.MagicStrengthen;
                manager.PureStrengthen = manager.PureStrengthen;

                manager.PhysicsThorns = manager.PhysicsThorns;
                manager.MagicThorns = manager.MagicThorns;
                manager.PureThorns = manager.PureThorns;

                manager.HealStrengthen = manager.HealStrengthen;

                manager.EPArmor = manager.EPArmor;

                manager.Threat.Basic = manager.Threat.Basic;

                manager.AttackStrengthen = manager.AttackStrengthen;
                manager.SingleStrengthen = manager.SingleStrengthen;
                manager.DOTStrengthen = manager.DOTStrengthen;
                manager.AOEStrengthen = manager.AOEStrengthen;

                manager.Refresher = manager.Refresher;

                manager.BristleReduction = manager.BristleReduction;
                manager.Bristle = manager.Bristle;
                manager.Necromastery = manager.Necromastery;

                manager.FlameblastLevel = manager.FlameblastLevel;
                manager.EssenceShiftLevel = manager.EssenceShiftLevel;
                manager.Soul = manager.Soul;
            }
        }

        /// <summary>
        /// Overrides max HP and HP only when they differ from the -1 marker, as checked by
        /// Mathf.Approximately, but always writes EP. A hero without extra keeps its attribute HP
        /// and gets EP 0, while a mine sets both MHP and HP from its record. A null manager does
        /// nothing.
        /// </summary>
        private static void SetExtra(AttributeManager manager, float MHP, float HP, float EP)
        {
            if (manager == null)
            {
                return;
            }

            if (!Mathf.Approximately(MHP, -1))
            {
                manager.MHP.Basic = MHP;
            }

            if (!Mathf.Approximately(HP, -1))
            {
                manager.HP = HP;
            }

            manager.EP = EP;
        }
        #endregion
    }
}
