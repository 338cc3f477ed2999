using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using mud;
using mud.combat;
using mud.combat.agent;

// The combat engine through the skills of data/bins/Spells: agents made by MissionUtility.CreateAgent
// inside a Battle (its loading skipped), the frames run by EngineHost through UpdateUtility.
[Collection("engine")]
public class CombatTests
{
    static Battle battle;

    static void Start()
    {
        EngineHost.Reset();
        SceneBuilder.Create("Main Camera", typeof(Camera)).tag = "MainCamera";
        SceneBuilder.Create("UI", typeof(ui_info_manager), typeof(UIAllName), typeof(UIFight));
        string dir = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(dir, "data/bins/Spells"))) dir = Path.GetDirectoryName(dir);
        new XMLSpell().Load(Path.Combine(dir, "data/bins/Spells"));
        Row(1001, ModifierType.ATTACKDAMAGE, ModifierProperty.ATTACK, 0);
        Row(1005, ModifierType.MAGICDAMAGE, ModifierProperty.SINGLE, 100);
        Row(1007, ModifierType.ATTACKDAMAGE, ModifierProperty.ATTACK, 0);
        battle = new Battle();
        typeof(MissionManager).GetField("mission", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, battle);
        CombatManager.Enable = true;
    }

    static void Row(int id, ModifierType type, ModifierProperty property, float value)
    {
        veldarex.SPELLEXTRA row = new veldarex.SPELLEXTRA { id = id, type = (int)type, attributeType = 3, modifierProperty = (int)property };
        row.slist.Add(value);
        ConfigManager.spellextra_dict[id] = row;
    }

    // Team 1 is the battle's sentinels, 10000 its scourges.
    static IAgent Spawn(int team, float x, float hp, params int[] skills)
    {
        Unit unit = new Unit { id = 1, level = 1, modelName = "Model", position = new Vector3(x, 0, 0), teamID = team,
            type = RoleType.MONSTER, skills = new List<int>(skills), white = new veldarex.ATTR { hp = hp, attack = 30 },
            radius = 0.5f, MHP = -1, HP = -1, active = true };
        IAgent agent = MissionUtility.CreateAgent(unit);
        agent.AIController.enabled = false;
        battle.OnSpawn(agent);
        return agent;
    }

    [Fact]
    public void AttacksLowerHpAndTheLastDeathEndsTheBattle()
    {
        Start();
        IAgent hero = Spawn(1, 0, 1000, 1001);
        IAgent monster = Spawn(10000, 1, 1500, 1007);

        MissionUtility.UseSkill(1001, 1, SkillTarget.ENEMY, hero, monster);
        EngineHost.RunFor(1.5f);
        Assert.InRange(monster.Attributes.HP, 1, 1499);

        MissionUtility.UseSkill(1001, 1, SkillTarget.ENEMY, hero, monster);
        EngineHost.RunFor(1.5f);
        Assert.True(monster.Dead);
        Assert.Equal(MissionState.COMPLETE, battle.missionState);
    }

    [Fact]
    public void AStunInTheCastWindowCancelsTheCast()
    {
        Start();
        IAgent hero = Spawn(1, 0, 1000, 1005);
        IAgent monster = Spawn(10000, 1, 5000, 1007);

        MissionUtility.UseSkill(1005, 1, SkillTarget.ENEMY, hero, monster);
        EngineHost.RunFor(0.2f);
        MissionUtility.UseSkill(1007, 1, SkillTarget.ENEMY, monster, hero);
        EngineHost.RunFor(1f);
        Assert.False(monster.CanUseSkill);
        Assert.Equal(1000, hero.Attributes.HP);
    }
}
