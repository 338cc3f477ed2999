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
        ui_info_manager.instance.backToLogin();
        Assert.True(game.Until(() => UILogin.instance.gameObject.activeInHierarchy), "back at the login screen");
        game.Do("call UILogin.signCloseClick");
    }

    // Back to the hall as player01, for the tests that follow.
    void BackAsPlayer01()
    {
        ui_info_manager.instance.backToLogin();
        Assert.True(game.Until(() => UILogin.instance.gameObject.activeInHierarchy), "back at the login screen");
        game.Do("call UILogin.signCloseClick");
        game.Do("type UILogin.UIInputUserName player01");
        game.Do("type UILogin.UIInputPassword secretplayer01");
        game.Do("call UILogin.loginBtnOnClick");
        Assert.True(game.Until(() => game.InHall && UImain.instance.namelabel.text == "Hero01"), "the hall as player01");
    }

    // Runs the game until done holds, clicking through the story pages that come up meanwhile.
    bool UntilReading(System.Func<bool> done)
    {
        return game.Until(() =>
        {
            if (UIMovie.instance.bkslot.bk.enabled)
                game.Do("click UI Root/UIMovie/bkslot");
            return done();
        }, 60);
    }

    [Fact]
    public void ANewAccountFightsTheShowBattleToItsEndThenNamesItsRole()
    {
        BackToLogin();
        game.Register("newbie01");
        Assert.Equal(MissionType.BATTLESHOW, MissionManager.Mission.missionType);
        // The fight ends by itself (the story the boss's approach brings up is read on the way).
        Assert.True(UntilReading(() => UIHall.instance.createWindow.activeInHierarchy), "the name window after the fight");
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
}
