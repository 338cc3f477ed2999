using System.Linq;
using mud;
using Xunit;

// A new player's first run: the show battle, the name window and the tutorial.
[Collection("game")]
public class NewPlayerTests
{
    readonly GameFixture game;

    public NewPlayerTests(GameFixture game)
    {
        this.game = game;
    }

    // From the hall back to the login screen's login window.
    void BackToLogin()
    {
        game.Hall();
        game.BackToLogin();
    }

    // Back to the hall as player01, for the tests that follow.
    void BackAsPlayer01()
    {
        game.As("player01", "Hero01");
    }

    // Runs the game until done holds, clicking through the story pages that come up meanwhile.
    bool UntilReading(System.Func<bool> done, float timeout)
    {
        return game.Until(() =>
        {
            if (UIMovie.instance.bkslot.bk.enabled)
                game.Do("click UI Root/UIMovie/bkslot");
            return done();
        }, timeout);
    }

    [Fact]
    public void ANewAccountFightsTheShowBattleToItsEndThenNamesItsRole()
    {
        BackToLogin();
        game.Register("newbie01");
        Assert.Equal(MissionType.BATTLESHOW, MissionManager.Mission.missionType);
        // The fight ends by itself, by the fight and not by its time limit (the stories the boss's
        // approach and its ultimate bring up are read on the way).
        Assert.True(UntilReading(() => CombatController.GameEnd, 150), "the fight's end");
        Assert.True(UntilReading(() => UIHall.instance.createWindow.activeInHierarchy, 30), "the name window after the fight");
        Assert.Equal(MissionType.HOME, MissionManager.Mission.missionType);
        game.Do("type UIHall.nameput Newbie01");
        game.Do("call UIHall.createClick");
        Assert.True(game.Until(() => game.InHall && UImain.instance.namelabel.text == "Newbie01"), "the hall");
        BackAsPlayer01();
    }

    // A name with a filtered word, or only spaces, is refused with the code's message; the window stays.
    [Fact]
    public void AFilteredOrBlankNameIsRefused()
    {
        BackToLogin();
        game.Register("newbie02");
        game.Do("call UIFight.endBattleShow");
        Assert.True(game.Until(() => UIHall.instance.createWindow.activeInHierarchy), "the name window");
        string refused = ui_info_manager.instance.stringList[149];
        game.Do("type UIHall.nameput bad admin");
        game.Do("call UIHall.createClick");
        Assert.True(game.Until(() => Refusals(refused) == 1), "the filtered name's message");
        UIHall.instance.nameput.value = "   ";
        game.Do("call UIHall.createClick");
        Assert.True(game.Until(() => Refusals(refused) == 2), "the blank name's message");
        Assert.True(UIHall.instance.createWindow.activeInHierarchy);
        game.Do("type UIHall.nameput Newbie02");
        game.Do("call UIHall.createClick");
        Assert.True(game.Until(() => game.InHall && UImain.instance.namelabel.text == "Newbie02"), "the hall");
        BackAsPlayer01();
    }

    int Refusals(string text)
    {
        return System.Text.RegularExpressions.Regex.Matches(game.Do("show UIMessage"), text).Count;
    }

    // Plays until the guide's hand shows the given step, reading the story's pages and the guide's texts on the way.
    void Hand(sys_type guide, int step)
    {
        Assert.True(game.Until(() =>
        {
            if (UIMovie.instance.bkslot.bk.enabled)
                game.Do("click UI Root/UIMovie/bkslot");
            else if (UIGuide.instance.bkslot.icon.enabled)
                game.Do("click UI Root/UIGuide/bkslot");
            return UIGuide.instance.focus_type == guide && UIGuide.instance.sub_type == step && UIGuide.instance.touch_sp.enabled;
        }, 60), guide + " step " + step);
    }

    // The battle fought to its result and back home; its guide is recorded by then.
    void Won(sys_type guide)
    {
        Assert.True(game.Until(() => UIGameResult.instance.gameObject.activeInHierarchy, 120), "the result");
        Assert.True(UIGameResult.instance.starList.Any(s => s.sp.gameObject.activeInHierarchy), "won");
        Assert.Contains((int)guide, ui_info_manager.instance.sys_openList);
        game.Do("call UIGameResult.backClick");
    }

    // The hall's guide to a finished achievement (the first win, three wins), to its prize.
    void Achievement(sys_type guide)
    {
        Assert.True(game.Until(() => UIGuide.instance.focus_type == guide && UIGuide.instance.bkslot.icon.enabled), guide.ToString());
        game.Do("click UI Root/UIGuide/bkslot");
        Assert.True(game.Until(() => UIAchieve.instance.objList[0].buttonList[0].gameObject.activeInHierarchy), "the finished achievement");
        game.Do("click UIAchieve.objList.0.buttonList.0");
        Assert.True(game.Until(() => ui_info_manager.instance.sys_openList.Contains((int)guide)), guide + " recorded");
        game.Do("call UIAchieve.activeOff");
    }

    // The portal (once the home has turned it to the front), the map and the dungeon where the map's guide points.
    void FromTheMap(sys_type guide, int slot)
    {
        Assert.True(game.Until(() => MissionManager.Mission.missionType == MissionType.HOME && MissionManager.Mission.missionState == MissionState.UPDATE), "home");
        game.Do("wait 1");
        game.Do("tap Home/Home_CuanSongMen_001a");
        Assert.True(UIMap.instance.gameObject.activeInHierarchy, "the map");
        if (guide != sys_type.none)
        {
            Hand(guide, guide == sys_type.fuben ? 1 : 0);
            Assert.Equal(UIMap.instance.objList[slot].transform.localPosition, UIGuide.instance.touch_sp.transform.localPosition);
        }
        game.Do("click UIMap.objList." + slot);
    }

    // The tutorial as a finger plays it, doing where the guide's hand shows: taps, drags of the heroes'
    // portraits and a swipe over them; every guide step is recorded, the battles won by the heroes the
    // altar guide (NewPlayer) brought.
    [Fact]
    public void TheTutorialRunsThroughEveryGuideByTheHostsTapsDragsAndSwipes()
    {
        BackToLogin();
        game.NewPlayer("newbie03", "Newbie03");
        Assert.Equal(new[] { 4, 10, 12 }, ui_info_manager.instance.hero_InfoList.Keys.OrderBy(t => t));
        FromTheMap(sys_type.none, 0);
        Hand(sys_type.noobs1, 0);
        game.Do("click UIFight.heroList.1");
        game.Do("tap UIGuide.touch_sp");
        Hand(sys_type.noobs1, 1);
        game.Do("tap UIGuide.touch_sp");
        Won(sys_type.noobs1);
        Achievement(sys_type.chengjiu);

        FromTheMap(sys_type.noobs2_start, 1);
        Hand(sys_type.noobs2, 0);
        game.Do("drag UIFight.heroList.0 UIGuide.touch_sp.TweenPosition.to");
        Hand(sys_type.noobs2, 1);
        game.Do("drag UIFight.heroList.1 UIGuide.touch_sp.TweenPosition.to");
        Hand(sys_type.noobs2, 2);
        game.Do("drag UIFight.heroList.1 UIGuide.touch_sp.TweenPosition.to 1");
        Hand(sys_type.noobs2, 3);
        game.Do("drag UIFight.heroList.1 UIGuide.touch_sp.TweenPosition.to 1");
        Won(sys_type.noobs2);

        FromTheMap(sys_type.noobs3_start, 2);
        Hand(sys_type.noobs3, 0);
        game.Do("tap UIGuide.touch_sp");
        Hand(sys_type.noobs3, 1);
        game.Do("click UIFight.jihuo_button");
        Won(sys_type.noobs3);
        Achievement(sys_type.chengjiu2);

        FromTheMap(sys_type.noobs4_start, 3);
        Hand(sys_type.noobs4, 0);
        game.Do("swipe UIGuide.touch_sp.TweenPosition.from UIGuide.touch_sp.TweenPosition.to");
        Won(sys_type.noobs4);

        // The hall's dungeon guide: the first dungeon after the tutorial, its team and its start.
        FromTheMap(sys_type.fuben, 0);
        Assert.Equal(10101, UIMap.instance.objList[0].dataID);
        Hand(sys_type.fuben, 2);
        game.Do("wait 1");   // the team's panel opens by itself
        for (int i = 0; UIGuide.instance.sub_type == 2; i++)
            game.Do("click UITeam.total_teamList." + i);
        Hand(sys_type.fuben, 3);
        game.Do("call UITeam.button1Click");
        Won(sys_type.fuben);
        Assert.Equal(new[] { 1, 24, 16, 31, 25, 32, 26, 17, 33, 27, 2 }, ui_info_manager.instance.sys_openList);
        BackAsPlayer01();
    }
}
