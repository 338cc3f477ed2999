using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using mud;
using mud.combat;
using mud.combat.agent;
using mud.utility;

// Each agent's behaviour tree (aibehaviortree) in a Battle whose loading is skipped: the agents come
// from MissionUtility.CreateAgent over the resource pool, on a square navmesh, run by EngineHost.
[Collection("engine")]
public class AiTests
{
    static Battle battle;

    static void Start()
    {
        EngineHost.Reset();
        SceneBuilder.Create("Main Camera", typeof(Camera)).tag = "MainCamera";
        SceneBuilder.Scene(() =>
        {
            // The name bar prefab that UIAllName copies per agent.
            GameObject bar = new GameObject("namebar");
            foreach (System.Type t in new[] { typeof(UILabel), typeof(UIProgressBar), typeof(UIAnimation) })
                new GameObject(t.Name).AddComponent(t).transform.parent = bar.transform;
            bar.GetComponentInChildren<UIProgressBar>().foregroundWidget = bar.AddComponent<UISprite>();
            SceneBuilder.Create("UI", typeof(ui_info_manager), typeof(UIAllName), typeof(UIFight)).GetComponent<UIAllName>().namebar = bar;
        });
        string dir = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(dir, "data/bins/Spells"))) dir = Path.GetDirectoryName(dir);
        new XMLSpell().Load(Path.Combine(dir, "data/bins/Spells"));
        veldarex.SPELLEXTRA row = new veldarex.SPELLEXTRA { id = 1001, type = (int)ModifierType.ATTACKDAMAGE, attributeType = 3, modifierProperty = (int)ModifierProperty.ATTACK };
        row.slist.Add(0);
        ConfigManager.spellextra_dict[1001] = row;
        battle = new Battle();
        typeof(MissionManager).GetField("mission", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, battle);
        CombatManager.Enable = true;
        Pool("Dummy", "Model", "Shadow");
        // Two triangles over the square -20..20.
        GameObject[] nodes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            nodes[i] = new GameObject("node" + i);
            nodes[i].tag = "PathNode";
            nodes[i].transform.position = new Vector3(i == 0 || i == 3 ? -20 : 20, 0, i < 2 ? -20 : 20);
            nodes[i].AddComponent<PathNode>();
        }
        for (int i = 0; i < 4; i++)
        {
            nodes[i].GetComponent<PathNode>().nodeList.Add(nodes[(i + 1) % 4]);
            if (i % 2 == 0) nodes[i].GetComponent<PathNode>().nodeList.Add(nodes[(i + 2) % 4]);
        }
        PathData.instance.loadPath();
    }

    // What ResourceUtility.Preload does with a loaded bundle's main asset.
    static void Pool(params string[] names)
    {
        ResourceUtility.DestoryResourcePool();
        ResourceUtility.CreateResourcePool(true);
        foreach (string name in names)
            ResourceCache.CreatePrefabPool(((GameObject)Resources.Load(name)).transform);
    }

    // Team 1 is the battle's sentinels, 10000 its scourges.
    static IAgent Spawn(int team, float x)
    {
        Unit unit = new Unit { id = 1, level = 1, modelName = "Model", position = new Vector3(x, 0, 0), teamID = team,
            type = RoleType.MONSTER, skills = new List<int> { 1001 }, white = new veldarex.ATTR { hp = 1000, attack = 30, mov = 250 },
            radius = 0.5f, viewRange = 20, MHP = -1, HP = -1, active = true };
        IAgent agent = MissionUtility.CreateAgent(unit);
        battle.OnSpawn(agent);
        MissionUtility.SetAgentMisc(agent.Attributes);
        return agent;
    }

    [Fact]
    public void TheTreeFindsTheEnemyMovesToItAndStrikes()
    {
        Start();
        IAgent hero = Spawn(1, 0);
        IAgent monster = Spawn(10000, 10);

        EngineHost.RunFor(4f);

        Assert.Same(monster, hero.AIController.m_InputData.targetAgent);
        Assert.InRange((monster.Position - hero.Position).magnitude, 0, 2.5f);
        Assert.True(monster.Attributes.HP < 1000);
        Assert.True(hero.Attributes.HP < 1000);
    }

    [Fact]
    public void ADespawnedCopyIsSpawnedAgainAndAnUnloadedNameGivesNull()
    {
        EngineHost.Reset();
        Pool("FX");
        Transform fx = ResourceUtility.Spawn("FX");
        ResourceUtility.Despawn(fx);

        Assert.False(fx.gameObject.activeSelf);
        Assert.Same(fx, ResourceUtility.Spawn("FX"));
        Assert.Null(ResourceUtility.Spawn("Dummy"));
    }
}
