/*
 * Plays the arena, the mine and the expedition on their own accounts. The constructor sets the
 * mine's hour, goes to the hall and takes pvp001, and Dispose gives the hall back to player01. As
 * raises an account to team level 30 once. Open and Close move between the hall and a screen. Pick
 * fills the team window, and Fight waits out a battle to its result screen and back home. The
 * tests share pvp001's tries, cooldowns and mine, so each test clears what it finds before it
 * asserts, and the robbery test reuses another test's body as the second player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The arena, the mine and the expedition, as the player does them from the hall, on accounts of
// their own at team level 30 (where the mine opens; the arena opens at 10, the expedition at 20), so
// that what they spend and gain stays theirs; each test ends in the hall of player01.
[Collection("game")]
public class PvpTests : IDisposable
{
    /// <summary>
    /// One fixture, shared with every test class in the "game" collection.
    /// </summary>
    readonly GameFixture game;

    public PvpTests(GameFixture game)
    {
        this.game = game;
        // Set in this process's environment before any mine is taken, so an occupation runs for
        // two seconds.
        Environment.SetEnvironmentVariable("GAME_MINE_HOUR", "2");   // a mine's hour, in the server's seconds
        game.Hall();
        As("pvp001", "Raider");
    }

    public void Dispose()
    {
        game.As("player01", "Hero01");
    }

    void As(string account, string name)
    {
        game.As(account, name);
        // Any level at or above 30 is enough here; the raise happens only below it.
        if (ui_info_manager.instance.base_info.level >= 30)
            return;
        // The wait that follows requires exactly level 30.
        game.Host.Server.SetPlayerExp(account, 87000);
        Assert.True(game.Until(() => ui_info_manager.instance.base_info.level == 30), "team level 30");
        game.Do("call UICommWindow.closeClick");
    }

    string Open(string hallButton, string screen, string shows = "NPC")
    {
        // Opens the screen and waits until its dump contains the expected text, which is "NPC"
        // unless a caller passes another.
        game.Do("call UIHall." + hallButton);
        Assert.True(game.Until(() => game.Do("show " + screen).Contains(shows)), screen + " showing " + shows);
        game.Host.Wait(0.5f); // the screen's replies arrive
        // Returns the dump taken after the pause, once the screen's replies have arrived.
        return game.Do("show " + screen);
    }

    void Close(string screen)
    {
        game.Do("call " + screen + ".activeOff");
        // Closing only counts once the client is back in the hall.
        Assert.True(game.Until(() => game.InHall), "the hall");
    }

    // Taps heroes into the team window (it keeps the last team) up to n and confirms (a short team
    // after the prompt).
    void Pick(int n)
    {
        // The window keeps the last team, so as many as n heroes may already be picked, and then
        // nothing is tapped.
        UITeamShort t = UITeamShort.instance;
        Assert.True(game.Until(() => t.gameObject.activeInHierarchy), "the team window");
        // Counts the nonzero places, since zero marks an empty place. Taps visible heroes that are
        // not yet in the team until n places are filled or the list ends.
        for (int i = 0; i < t.total_teamList.Count && t.focusHeros.Count(h => h != 0) < n; i++)
            if (t.total_teamList[i].gameObject.activeSelf && !t.focusHeros.Contains((int)t.total_teamList[i].dataID))
                game.Do("call UITeamShort.total_teamList." + i + ".OnClick");
        game.Do("call UITeamShort.buttonClick");
        // A short team brings up a confirmation box, which is accepted.
        if (UIClickBox.instance.gameObject.activeInHierarchy)
            game.Do("call UIClickBox.okClick");
    }

    // The fight plays out to the result screen; back goes home and opens the mode's screen again.
    string Fight(string screen)
    {
        // Waits up to 60 seconds for the battle. If it never ends, the failure text carries the
        // current message.
        Assert.True(game.Until(() => UIGameResult.instance.gameObject.activeInHierarchy, 60), "the result screen: " + game.Do("show UIMessage"));
        string result = game.Do("show UIGameResult");
        game.Do("call UIGameResult.backClick");
        // Home means the home state with the loading bar gone. The result dump is taken before
        // back is pressed.
        Assert.True(game.Until(() => ui_info_manager.instance.inHomeState() && !UILoadingBar.instance.gameObject.activeSelf), "back home");
        game.Host.Wait(0.5f);
        return result;
    }

    [Fact]
    public void TheArenaShowsTheRankTheTriesAndThreeOpponents()
    {
        string arena = Open("button11Click", "UIArena");
        // The rank shows as numeral sprites named num_ followed by one digit.
        Assert.Matches(@"numList: \[num_\d\]", arena);
        Assert.Contains("今日剩余次数", arena);
        // One rank label line for each of the three opponents.
        Assert.Equal(3, arena.Split('\n').Count(l => l.Contains("bindlabel: 排名:")));
        Close("UIArena");
    }

    [Fact]
    public void TheArenaDefenceTeamKeepsItsEmptiedPlace()
    {
        Open("button11Click", "UIArena");
        // The hero in the defence team's first place before the edit.
        int first = UIArena.instance.focusHeros[0];
        // button0Click enters the team edit, and the second button0Click saves it.
        game.Do("call UIArena.button0Click");
        game.Do("call UIArena.total_teamList.1.OnClick");   // a bench hero joins
        game.Do("call UIArena.total_teamList.0.OnClick");   // the first leaves its place empty
        game.Do("call UIArena.button0Click");
        // The bench hero that joined, which now sits in the second place.
        int second = UIArena.instance.focusHeros[1];
        Close("UIArena");

        Open("button11Click", "UIArena");
        // The server's team must come back as exactly {0, second}: the emptied first place is kept
        // as 0, not packed away.
        Assert.True(game.Until(() => UIArena.instance.focusHeros.SequenceEqual(new[] { 0, second })), "the team from the server");
        Assert.NotEqual(first, second);
        // The save must not bring back a "Bad request" message.
        Assert.DoesNotContain("Bad request", game.Do("show UIMessage"));
        Close("UIArena");
    }

    [Fact]
    public void AnArenaChallengeEndsOnTheResultScreenAndItsCooldownIsBoughtOff()
    {
        Open("button11Click", "UIArena");
        int diamonds = ui_info_manager.instance.getItemNum(itemid_type.ZUANSHI);
        game.Do("call UIArena.fightList.0.buttonList.0.OnClick");
        Pick(3);
        // The fight may be won or lost; either result sprite passes.
        Assert.Matches(@"fail_sp: \[(failed_title|stagedone_win_tag)\]", Fight("UIArena"));

        Assert.True(game.Until(() => game.Do("show UIArena").Contains("history_slotList/bindsp: [pvp_")), "the fight in the history");
        Assert.Contains("后再来挑战", game.Do("show UIArena"));
        // button4Click buys off the cooldown that the fight started.
        game.Do("call UIArena.button4Click");
        Assert.True(game.Until(() => !game.Do("show UIArena").Contains("后再来挑战")), "the cooldown gone");
        // The buy-off costs 50 diamonds.
        Assert.Equal(diamonds - 50, ui_info_manager.instance.getItemNum(itemid_type.ZUANSHI));
        Close("UIArena");
    }

    [Fact]
    public void ANewSetOfArenaTriesIsBoughtWhenTheDaysAreUsed()
    {
        Open("button11Click", "UIArena");
        // Other tests use this account's tries too, so the test fights until the counter reads 0
        // of 5, clearing each cooldown before a fight.
        while (!game.Do("show UIArena").Contains("[ffc834]0/5[-]"))
        {
            if (game.Do("show UIArena").Contains("后再来挑战"))
            {
                game.Do("call UIArena.button4Click");
                Assert.True(game.Until(() => !game.Do("show UIArena").Contains("后再来挑战")), "the cooldown gone");
            }
            game.Do("call UIArena.fightList.0.buttonList.0.OnClick");
            Pick(3);
            Fight("UIArena");
        }
        int diamonds = ui_info_manager.instance.getItemNum(itemid_type.ZUANSHI);
        // With no tries left, button4Click buys five new ones for 50 diamonds.
        game.Do("call UIArena.button4Click");
        Assert.True(game.Until(() => game.Do("show UIArena").Contains("[ffc834]5/5[-]")), "five new tries");
        Assert.Equal(diamonds - 50, ui_info_manager.instance.getItemNum(itemid_type.ZUANSHI));
        game.Do("call UIArena.button4Click");   // and the last fight's cooldown
        Assert.True(game.Until(() => !game.Do("show UIArena").Contains("后再来挑战")), "the cooldown gone");
        Close("UIArena");
    }

    // A gold mine for an hour, held by one hero.
    void Occupy()
    {
        // The mine screen counts as ready once its bread counter, shown as "n/5", appears.
        Open("button12Click", "UIMine", "/5");
        game.Do("call UIMine.button0Click");
        game.Do("call UIMine.goldClick");
        // time0Click picks the one-hour occupation.
        game.Do("call UIMine.time0Click");
        Pick(1);
        Assert.True(game.Until(() => game.Do("show UIMine").Contains("my_mineList/label: 产量")), "the mine");
    }

    [Fact]
    public void AMineIsOccupiedAndHarvestedForItsGold()
    {
        Occupy();
        int gold = ui_info_manager.instance.getItemNum(2);
        // Waits 2.5 seconds, past the two-second hour.
        game.Host.Wait(2.5f); // the mine's hour (GAME_MINE_HOUR, 2 s in the tests) passes
        game.Do("call UIMine.my_mineList.0.OnClick");
        // One hour of a level 1 hero's mine pays exactly 100 gold.
        Assert.True(game.Until(() => ui_info_manager.instance.getItemNum(2) == gold + 100), "100 gold an hour for a level 1 hero");
        Close("UIMine");
    }

    [Fact]
    public void ARobberyNamesItsTargetAndEndsOnTheResultScreen()
    {
        Open("button12Click", "UIMine", "/5");
        // The cost label before the search; a changed label shows that a target was found.
        string cost = UIMine.instance.labelList[1].text;
        game.Do("call UIMine.button1Click");
        Assert.True(game.Until(() => UIMine.instance.title_List[2].gameObject.activeSelf && UIMine.instance.labelList[1].text != cost), "a target found");
        game.Do("call UIMine.enemy_mineList.0.OnClick");
        game.Do("call UITeamShort.nextClick");
        Pick(3);
        // A robbery always ends on the zdjs result sprite.
        Assert.Contains("fail_sp: [zdjs]", Fight("UIMine"));
        Close("UIMine");
    }

    [Fact]
    public void ARobbedPlayerSeesTheRobberyAndFetchesABread()
    {
        // The Raider takes a mine and leaves, so that the Robber has a target.
        Occupy();
        Close("UIMine");

        // As raises the Robber to level 30 the first time.
        As("pvp002", "Robber");   // the only other player holding a mine is the Raider
        // Runs the robbery test's body as the Robber against the Raider's mine.
        ARobberyNamesItsTargetAndEndsOnTheResultScreen();

        As("pvp001", "Raider");
        Open("button12Click", "UIMine", "/5");
        game.Do("call UIMine.button3Click");
        Assert.Contains("history_slotList/label: Robber", game.Do("show UIMine"));
        string bread = UIMine.instance.labelList[0].text;
        game.Do("call UIMine.history_slotList.0.buttonList.0.OnClick");
        // Fetching the bread raises the count before the slash by one: "2/5" becomes "3/5".
        Assert.True(game.Until(() => UIMine.instance.labelList[0].text == (int.Parse(bread.Split('/')[0]) + 1) + "/5"), "one bread more");
        game.Do("call UIMine.closehistoryClick");
        int gold = ui_info_manager.instance.getItemNum(2);
        // Harvests the mine, so that later tests find none to rob.
        game.Do("call UIMine.my_mineList.0.OnClick");   // the mine harvested, as the other tests find none
        Assert.True(game.Until(() => ui_info_manager.instance.getItemNum(2) > gold), "the mine harvested");
        Close("UIMine");
    }

    [Fact]
    public void TheExpeditionOpensOnItsStageWithThreeOpponents()
    {
        string expedition = Open("button14Click", "UIExpedition");
        // Opening the expedition spends the day's reset, so none are left.
        Assert.Contains("resetlabel: 剩余重置次数:0", expedition);   // the day's run was reset on the first look
        // Exactly one line ends in a label of a number ending in 00.
        Assert.Single(expedition.Split('\n'), l => System.Text.RegularExpressions.Regex.IsMatch(l, @"label: \d+00$"));
        Assert.Equal(3, expedition.Split('\n').Count(l => l.Contains("info_headList/label: NPC")));
        Close("UIExpedition");
    }

    [Fact]
    public void AnExpeditionFightCarriesTheHeroesHitPointsToTheNext()
    {
        Open("button14Click", "UIExpedition");
        game.Do("call UIExpedition.info_button0Click");
        Pick(3);
        Assert.Matches(@"fail_sp: \[(failed_title|stagedone_win_tag)\]", Fight("UIExpedition"));

        game.Do("call UIExpedition.info_button0Click");
        Assert.True(game.Until(() => UITeamShort.instance.gameObject.activeInHierarchy), "the team window");
        string team = game.Do("show UITeamShort");
        // After a fight, at least one hero in the team grid has a hit-point fraction below full,
        // that is, not ending in "1.00".
        Assert.True(team.Split('\n').Any(l => l.Contains("teamgrid/") && l.Contains("/hp: ") && !l.EndsWith("1.00")), team);
        game.Do("call UITeamShort.info_closeClick");
        Close("UIExpedition");
    }
}
