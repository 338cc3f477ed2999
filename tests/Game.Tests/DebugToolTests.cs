using System;
using System.IO;
using Xunit;

// The debug tool in the scene, driven by its keys.
[Collection("game")]
public class DebugToolTests
{
    readonly GameFixture game;

    public DebugToolTests(GameFixture game)
    {
        this.game = game;
    }

    // Key 5 asks the auth server's account dispatch for the SDK session's account and logs it.
    [Fact]
    public void Key5LogsTheAccountTheDispatchGives()
    {
        game.Hall();
        TextWriter err = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(TextWriter.Synchronized(log));
        try
        {
            game.Do("key 5");
            Assert.True(game.Until(() => log.ToString().Contains("AccountID=")), "the account logged");
        }
        finally
        {
            Console.SetError(err);
        }
        Assert.Matches(@"AccountID=uc(\d+) Uin=\1", log.ToString());
    }
}
