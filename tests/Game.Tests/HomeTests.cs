using System.Linq;
using UnityEngine;
using Xunit;
using mud;

// The home scene that the hall stands on: its buildings from Home_Scene, the heroes walking among
// them, and a tap on a building opening its screen.
[Collection("game")]
public class HomeTests
{
    readonly GameFixture game;

    public HomeTests(GameFixture game)
    {
        this.game = game;
    }

    [Fact]
    public void TheHomeHoldsTheBuildingsAndHeroesAndATapOnThePortalOpensTheMap()
    {
        game.Hall();
        Assert.True(game.Until(() => MissionManager.Mission != null && MissionManager.Mission.missionType == MissionType.HOME && MissionManager.Mission.missionState == MissionState.UPDATE), "the home");
        Assert.Contains(HomeManager.home.GetComponentsInChildren<Transform>(), t => t.name == "Home_CuanSongMen_001a" && t.tag == "Home");

        game.Do("call HomeManager.HitHomeBuild Home_CuanSongMen_001a");
        Assert.Contains("chapter_name: ", game.Do("show UIMap"));
        // Closing the map places the heroes that came after the home was loaded (a new role's).
        game.Do("call UIMap.activeOff");
        Assert.False(UIMap.instance.gameObject.activeSelf);
        Assert.True(game.Until(() => HomeManager.getDisPlayHeroCount() == ui_info_manager.instance.hero_InfoList.Count), "the heroes at home");
    }
}
