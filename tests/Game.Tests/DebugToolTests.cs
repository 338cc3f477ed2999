using System;
using System.IO;
using Xunit;

// The debug tool in the scene and the particle tool, driven by their keys.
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

    // Each press of p plays the clip, shows the particle for its duration and goes back to idle.
    [Fact]
    public void EachPressOfPPlaysTheClipAndTheParticleOnce()
    {
        game.Do("add ParticleAnimationUtility");
        game.Do("set ParticleAnimationUtility.clipName attack");
        game.Do("set ParticleAnimationUtility.duration 0.5");
        var tool = (mud.combat.test.ParticleAnimationUtility)UnityEngine.Object.FindObjectOfType(typeof(mud.combat.test.ParticleAnimationUtility));
        tool.particle.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            game.Do("key p");
            Assert.True(tool.player.animation.IsPlaying("attack"));
            Assert.True(game.Until(() => tool.particle.activeSelf), "the particle");
            Assert.True(game.Until(() => !tool.particle.activeSelf && tool.player.animation.IsPlaying("idle")), "back to idle");
        }
    }
}
