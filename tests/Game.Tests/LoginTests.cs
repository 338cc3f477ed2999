using System.Linq;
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

        Assert.True(game.Until(() => game.InHall && !UILogin.instance.gameObject.activeInHierarchy), "the hall");
        string hall = game.Do("show UImain");
        Assert.Contains("namelabel: Hero01", hall);
        Assert.Contains("mylevel: 1", hall);
        Assert.Contains("vitlabel: [00ff00]61[-]/61", hall);
        Assert.Contains("moneylabel1: 20000", hall);
    }

    // Ten servers, eight a group: the second group shows its own two from the first slot on.
    [Fact]
    public void APlayerPicksAServerOfTheSecondGroupAndLogsInToIt()
    {
        BackToLogin();
        game.Do("call UILogin.onSelectAreaClick");
        game.Do("call UILogin.server_groupList.1.OnClick");
        Assert.Equal(new[] { "Srv9", "Srv10" }, UILogin.instance.server_srList.Where(s => s.gameObject.activeSelf).Select(s => s.label.text));
        game.Do("call UILogin.server_srList.0.OnClick");
        Assert.Equal("Srv9", UILogin.instance.chooseLabel.text);
        game.Do("type UILogin.UIInputUserName player01");
        game.Do("type UILogin.UIInputPassword secretplayer01");
        game.Do("call UILogin.loginBtnOnClick");
        Assert.True(game.Until(() => game.InHall && !UILogin.instance.gameObject.activeInHierarchy), "the hall");
        Assert.Equal(9, GameInfo.serverid);
    }

    // The same account logs in at the gate from a second device: the first player is told and goes to
    // the login screen.
    [Fact]
    public void ASecondLoginOfTheAccountShowsTheFirstPlayerTheMultiLoginBox()
    {
        game.Hall();
        Assert.True(game.Until(() => !UILogin.instance.gameObject.activeInHierarchy), "the login answered");
        using (System.Net.Sockets.TcpClient other = new System.Net.Sockets.TcpClient(GameInfo.gate_server_ip, GameInfo.gate_server_port))
        {
            System.IO.MemoryStream body = new System.IO.MemoryStream();
            ProtoBuf.Serializer.Serialize(body, new login.loginreq { uin = (uint)GameInfo.uin, privateKey = (ulong)GameInfo.privatekey });
            byte[] frame = new byte[13 + body.Length];
            int offset = 1;
            new CSHead { length = 12 + (int)body.Length, messageid = 4097, serverid = (short)GameInfo.serverid }.Encode(ref frame, ref offset);
            body.ToArray().CopyTo(frame, offset);
            other.GetStream().Write(frame, 0, frame.Length);
            Assert.True(game.Until(() => game.Do("show UIClickBox").Contains(ui_info_manager.instance.stringList[19])), "the multi-login box");
        }
        game.Do("call UIClickBox.okClick");
        Assert.True(game.Until(() => UILogin.instance.gameObject.activeInHierarchy), "the login screen");
        game.As("player01", "Hero01");
    }

    // The account server does not answer: the connecting box goes and the error shows, so the player
    // can log in again.
    [Fact]
    public void AnAccountServerThatDoesNotAnswerLeavesTheLoginScreenToTryAgain()
    {
        BackToLogin();
        int port = GameInfo.auth_server_port;
        System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        closed.Start();
        GameInfo.auth_server_port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        game.Do("type UILogin.UIInputUserName player01");
        game.Do("type UILogin.UIInputPassword secretplayer01");
        game.Do("call UILogin.loginBtnOnClick");
        Assert.True(game.Until(() => game.Do("show UIMessage").Contains("Connection refused")), "the error");
        Assert.False(UIConnect.instance.gameObject.activeSelf);
        GameInfo.auth_server_port = port;
        game.Do("call UILogin.loginBtnOnClick");
        Assert.True(game.Until(() => game.InHall && !UILogin.instance.gameObject.activeInHierarchy), "the hall");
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
