using mud;
using UnityEngine;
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
        // The fight ends by itself, by the fight and not by its time limit, on the fight's real-time clock
        // (the stories the boss's approach and its ultimate bring up are read on the way).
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

    // A tap where the guide's hand points (UI units of a 640-high screen), as a phone gives it: a touch and the mouse.
    void TapGuideHand(TouchPhase phase)
    {
        float scale = Screen.height / 640f;
        Vector3 p = UIGuide.instance.touch_sp.transform.localPosition;
        Vector3 at = new Vector3(p.x * scale + Screen.width / 2f, (p.y + 320) * scale, 0);
        Input.SetMousePosition(at);
        Input.SetMouseButton(0, phase == TouchPhase.Began);
        Input.SetTouches(new Touch(0, at, phase));
        game.Host.Frame();
    }

    [Fact]
    public void TheTutorialsFirstBattleRunsFromTheHallsGuideToItsEndAndRecordsItsStep()
    {
        BackToLogin();
        game.NewPlayer("newbie03", "Newbie03");
        // The hall's guide points at the portal; the first tutorial battle starts from the map. (A second
        // account in one run keeps the first one's hasGotData, so the hall's checks run as on coming home.)
        ui_info_manager.instance.allDataReady(true);
        Assert.Equal(10004, ui_info_manager.instance.focusfubenid);
        Assert.True(UIGuide.instance.arrow.activeSelf);
        game.Do("call UIHall.button6Click");
        UIMap.instance.OnSlotClick(0, 10004);
        Assert.True(game.Until(() => MissionManager.Mission.missionType == MissionType.NOOBSGUIDE), "the tutorial battle");
        // The player reads the story and each guide step and does what the guide's hand shows:
        // tap hero 2's slot, then the point it moves to, then the hidden monster it releases.
        bool shown = false;
        Assert.True(game.Until(() =>
        {
            if (UIMovie.instance.bkslot.bk.enabled)
                game.Do("click UI Root/UIMovie/bkslot");
            else if (UIGuide.instance.bkslot.bk.enabled)
                game.Do("click UI Root/UIGuide/bkslot");
            else if (UIGuide.instance.touch_sp.enabled)
            {
                shown |= UIGuide.instance.sub_type == 1;
                if (UIGuide.instance.sub_type == 0 && UIGuide.instance.touch_sp.transform.localPosition.y < -200)
                    game.Do("call UIFight.slotClick 1 0");
                else
                {
                    TapGuideHand(TouchPhase.Began);
                    TapGuideHand(TouchPhase.Ended);
                }
            }
            return CombatController.GameEnd;
        }, 240), "the tutorial battle's end");
        Assert.True(shown, "the hidden monster's step");
        Assert.True(game.Until(() => ui_info_manager.instance.sys_openList.Contains((int)sys_type.noobs1)), "the step recorded");
        Assert.True(game.Until(() => UIGameResult.instance.gameObject.activeInHierarchy || MissionManager.Mission.missionType == MissionType.HOME), "the result");
        if (UIGameResult.instance.gameObject.activeInHierarchy)
            game.Do("call UIGameResult.backClick");
        Assert.True(game.Until(() => MissionManager.Mission.missionType == MissionType.HOME), "back home");
        BackAsPlayer01();
    }
}
