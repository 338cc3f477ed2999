using Xunit;

// Logging in, as the player does it on the login screen, against the server stand-in.
[Collection("game")]
public class LoginTests
{
    readonly GameFixture game;

    public LoginTests(GameFixture game)
    {
        this.game = game;
    }

    // Back from the hall to the login screen's login window (the sign-up window stays open after a
    // registration until the player closes it).
    void BackToLogin()
    {
        game.Hall();
        game.BackToLogin();
    }

    [Fact]
    public void AnAccountWithARoleLogsInToTheHallWithItsName()
    {
        BackToLogin();
        game.Do("type UILogin.UIInputUserName player01");
        game.Do("type UILogin.UIInputPassword secretplayer01");
        game.Do("call UILogin.loginBtnOnClick");

        Assert.True(game.Until(() => game.InHall), "the hall");
        string hall = game.Do("show UImain");
        Assert.Contains("namelabel: Hero01", hall);
        Assert.Contains("mylevel: 1", hall);
        Assert.Contains("vitlabel: [00ff00]61[-]/61", hall);
        Assert.Contains("moneylabel1: 20000", hall);
    }

    [Fact]
    public void AWrongPasswordShowsTheServersAnswer()
    {
        BackToLogin();
        game.Do("type UILogin.UIInputUserName player01");
        game.Do("type UILogin.UIInputPassword wrongpass");
        game.Do("call UILogin.loginBtnOnClick");
        Assert.True(game.Until(() => game.Do("show UIMessage").Contains("用户密码错误")), "the wrong password message");
        // Back to the hall for the next test.
        game.Do("type UILogin.UIInputPassword secretplayer01");
        game.Do("call UILogin.loginBtnOnClick");
        Assert.True(game.Until(() => game.InHall && !UILogin.instance.gameObject.activeInHierarchy), "the hall");
    }
}
