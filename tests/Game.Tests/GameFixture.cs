using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The game as the player starts it: the player host's scene and the server stand-in in process, on
// fresh local and server folders. One game per test run, shared by the tests of the "game" collection.
public class GameFixture : IDisposable
{
    public readonly Player.Host Host = new Player.Host();
    readonly HashSet<string> made = new HashSet<string>();   // the accounts registered so far

    public GameFixture()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", Path.Combine(dir, "persistent"));
        Environment.SetEnvironmentVariable("GAME_SERVER_STATE", Path.Combine(dir, "server"));
        // Free ports, so a test run goes beside a running player.
        Environment.SetEnvironmentVariable("GAME_HTTP_PORT", "0");
        Environment.SetEnvironmentVariable("GAME_GATE_PORT", "0");
        Host.Start();
        Assert.True(Until(() => UILogin.instance.chooseLabel.text.Length > 0 && !UILoadingBar.instance.gameObject.activeSelf), "the login screen");
    }

    public void Dispose()
    {
        Host.Stop();
    }

    public string Do(string command)
    {
        return Host.Do(command);
    }

    public bool Until(Func<bool> done, float timeout = 30f)
    {
        return Host.RunUntil(done, timeout);
    }

    public bool InHall
    {
        get { return UImain.instance.gameObject.activeInHierarchy && ui_info_manager.instance.datareadyFlg; }
    }

    // A new account from the login screen to the hall: ends the show battle early, names the role and
    // walks the altar guide.
    public void NewPlayer(string account, string name)
    {
        Register(account);
        // The story the boss's approach brings up, read, then the fight ends at once.
        Assert.True(Until(() => UIMovie.instance.bkslot.bk.enabled), "the boss's story");
        while (UIMovie.instance.bkslot.bk.enabled)
        {
            Do("click UI Root/UIMovie/bkslot");
            Host.Wait(0.2f);
        }
        // A staged entrance of the boss, once begun, holds the battle's controls until it is over.
        Assert.True(Until(() => mud.CombatController.CanMoveCamera), "the boss's entrance over");
        Do("call UIFight.endBattleShow");
        Assert.True(Until(() => UIHall.instance.createWindow.activeInHierarchy), "the name window");
        Do("type UIHall.nameput " + name);
        Do("call UIHall.createClick");
        Assert.True(Until(() => InHall && UImain.instance.namelabel.text == name && ui_info_manager.instance.hero_InfoList.Count == 1), "the hall");
        // The altar guide the role's one hero opens (a second account in one run keeps the first one's
        // hasGotData, so the hall's checks run as on coming home); the map waits for three heroes.
        if (UIGuide.instance.focus_type != sys_type.altar)
            ui_info_manager.instance.allDataReady(true);
        Do("call UIHall.button6Click");
        Assert.Contains(ui_info_manager.instance.stringList[26], Do("show UIMessage"));
        Assert.True(Until(() => UIAltar.instance.showindow.activeInHierarchy && UIAltar.instance.confirmbutton.gameObject.activeSelf), "the first hero at the altar");
        Do("call UIAltar.backClick");
        // A free draw from each chest at the guide's step that points the hand at it, each a hero of the
        // tutorial's team.
        for (int chest = 0; chest < 2; chest++)
        {
            Assert.Equal(chest + 1, UIGuide.instance.sub_type);
            Do("call UIAltar.button" + chest + "Click");
            Do("call UIAltar.window0_button0Click");
            Assert.True(Until(() => ui_info_manager.instance.hero_InfoList.Count == chest + 2 && UIAltar.instance.confirmbutton.gameObject.activeSelf), "the drawn hero");
            Do("call UIAltar.backClick");
            Do("call UIAltar.hero_button0Click");
        }
        Do("call UIAltar.activeOff");
        Assert.True(Until(() => ui_info_manager.instance.sys_openList.Contains((int)sys_type.altar)), "the altar guide recorded");
        Assert.True(UIHall.instance.topbutton.gameObject.activeSelf);
    }

    // A new account from the login screen into the show battle, its story clicked through.
    public void Register(string account)
    {
        made.Add(account);
        Do("call UILogin.signBtnOnClick");
        Do("type UILogin.d_name " + account);
        Do("type UILogin.d_pass secret" + account);
        Do("type UILogin.d_dpass secret" + account);
        Do("call UILogin.s_OkBtnOnClick");
        // The show battle's story, clicked through.
        Assert.True(Until(() => UIMovie.instance.bkslot.bk.enabled), "the show battle's story");
        while (!UIFight.instance.gameObject.activeInHierarchy)
        {
            Do("click UI Root/UIMovie/bkslot");
            Host.Wait(0.2f);
        }
    }

    // Brings the account's role to the hall from the hall or the name window: registered the first
    // time, logged in after.
    public void As(string account, string name)
    {
        if (InHall && ui_info_manager.instance.base_info.name == name)
            return;
        BackToLogin();
        if (!made.Contains(account))
            NewPlayer(account, name);
        else
        {
            Do("type UILogin.UIInputUserName " + account);
            Do("type UILogin.UIInputPassword secret" + account);
            Do("call UILogin.loginBtnOnClick");
        }
        Assert.True(Until(() => InHall && ui_info_manager.instance.base_info.name == name), name + " in the hall");
    }

    // Back to the login screen's login window (the sign-up window stays open after a registration
    // until the player closes it).
    public void BackToLogin()
    {
        ui_info_manager.instance.backToLogin();
        Assert.True(Until(() => UILogin.instance.gameObject.activeInHierarchy), "back at the login screen");
        Do("call UILogin.signCloseClick");
    }

    // Logs the player in to the hall once, for the tests that start there.
    public void Hall()
    {
        if (!InHall)
            NewPlayer("player01", "Hero01");
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
