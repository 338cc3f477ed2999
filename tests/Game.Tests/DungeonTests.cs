using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using mud;
using mud.combat;
using mud.combat.agent;

// The dungeons, as the player takes them from the map: the team, the battle that the heroes' and
// monsters' AI fight through the combat engine, the result, sweeps, elite resets and the hidden dungeon.
[Collection("game")]
public class DungeonTests
{
    readonly GameFixture game;

    public DungeonTests(GameFixture game)
    {
        this.game = game;
    }

    static bool Shown(Component c)
    {
        return c.gameObject.activeInHierarchy;
    }

    bool AtHome
    {
        get { return game.InHall && MissionManager.Mission.missionType == MissionType.HOME && MissionManager.Mission.missionState == MissionState.UPDATE; }
    }

    // The tutorial's guide battles come first on the map; each is won as soon as it starts (as the
    // fixture ends the show battle), so that the first chapter's dungeons open.
    void PastTheTutorial()
    {
        game.Hall();
        ui_info_manager uim = ui_info_manager.instance;
        while (uim.checkGuideBattle(uim.focusfubenid))
        {
            game.Do("call UIHall.button6Click");
            game.Do("call UIMap.OnSlotClick 0 " + uim.focusfubenid);
            Assert.True(game.Until(() =>
            {
                if (UIMovie.instance.bkslot.bk.enabled)
                    game.Do("click UI Root/UIMovie/bkslot");
                return MissionManager.Mission is NoobsGuide && CombatController.GameStart;
            }), "a guide battle");
            game.Do("call UIFight.complete");
            game.Do("call UIFight.endBattle WIN 0 true");
            Assert.True(game.Until(() => Shown(UIGameResult.instance)), "its result");
            game.Do("call UIGameResult.gameend");
            Assert.True(game.Until(() => AtHome), "home");
        }
    }

    // On the team screen that a stage opened: the whole roster the first time (the team is kept),
    // then the start; returns once the battle runs on UIFight.
    IMission Start()
    {
        Assert.True(Shown(UITeam.instance), "the team screen");
        if (UITeam.instance.focusHeros.Count == 0)
        {
            game.Host.Wait(0.3f);
            for (int i = 0; i < ui_info_manager.instance.hero_InfoList.Count; i++)
                game.Do("call UITeam.onTeam_Click " + i + " " + UITeam.instance.total_teamList[i].dataID);
        }
        game.Do("call UITeam.button1Click");
        Assert.True(game.Until(() => CombatController.GameStart && Shown(UIFight.instance)), "the battle");
        return MissionManager.Mission;
    }

    // The map opens on the chapter of its last stage; the tabs that switch back to the normal chapter
    // show from level 12, so the elite tab is turned off as the normal tab would.
    void NormalChapter()
    {
        game.Do("call UIMap.buttonList.1.setShow False");
    }

    // The stars that the result screen shows.
    static int Stars()
    {
        return UIGameResult.instance.starList.Count(s => s.sp.gameObject.activeInHierarchy);
    }

    void Home()
    {
        game.Do("call UIGameResult.backClick");
        game.Do("call UIMap.activeOff");
        Assert.True(game.Until(() => AtHome), "home");
    }

    [Fact]
    public void ADungeonFromTheMapIsFoughtByTheAiToTheResultScreen()
    {
        PastTheTutorial();
        game.Do("call UIHall.button6Click");
        Assert.Contains("objList/label: Dark Woods", game.Do("show UIMap"));
        game.Do("call UIMap.OnSlotClick 4 10101");
        IMission battle = Start();

        Assert.IsType<Battle>(battle);
        List<IAgent> heroes = battle.Sentinels.Agents.ToList(), monsters = battle.Scourges.Agents.ToList();
        List<Vector3> starts = heroes.Select(h => h.Position).ToList();
        Assert.True(game.Until(() => Shown(UIGameResult.instance)), "the result screen");
        // The heroes walked to the monsters and killed them; the monsters hit back.
        Assert.All(monsters, m => Assert.True(m.Dead));
        Assert.Contains(heroes, h => (h.Position - starts[heroes.IndexOf(h)]).magnitude > 1);
        Assert.Contains(heroes, h => h.Attributes.HP < h.Attributes.MHP.Total);
        // Each hero's slot on UIFight shows its HP.
        Assert.All(heroes, h => Assert.Equal(h.Attributes.HP / h.Attributes.MHP.Total,
            UIFight.instance.heroList[heroes.IndexOf(h)].GetComponentsInChildren<UISlider>(true).First(b => b.name == "hp_bar").value, 2));
        int deaths = heroes.Count(h => h.Dead);
        Assert.Equal(deaths == 0 ? 3 : deaths == 1 ? 2 : 1, Stars());
        Assert.Equal(Stars(), ui_info_manager.instance.getFubenInfo(10101).result);

        Home();
    }

    // Wins Dark Woods (the first chapter's first dungeon) until it holds three stars, which a sweep needs.
    void ThreeStars()
    {
        PastTheTutorial();
        for (int i = 0; i < 3 && (ui_info_manager.instance.getFubenInfo(10101) == null || ui_info_manager.instance.getFubenInfo(10101).result < 3); i++)
        {
            game.Do("call UIHall.button6Click");
            game.Do("call UIMap.OnSlotClick 4 10101");
            Start();
            Assert.True(game.Until(() => Shown(UIGameResult.instance)), "the result screen");
            Home();
        }
        Assert.Equal(3, ui_info_manager.instance.getFubenInfo(10101).result);
    }

    static int Tickets()
    {
        return ui_info_manager.instance.getItemNum(50);
    }

    [Fact]
    public void ThePlayerCastsAnUltimateSwitchesAutoBattleAndSpeedAndLeaves()
    {
        PastTheTutorial();
        int vit = UImain.instance.vit;
        game.Do("call UIHall.button6Click");
        // The elite dungeon lasts long enough to fill the first hero's energy bar.
        game.Do("call UIMap.setTargetInfo 20101 0 True");
        Start();
        IAgent hero = MissionUtility.UIAgent(0);
        Assert.True(game.Until(() => hero.Skills.Ultimate != null), "a full energy bar");
        float ep = hero.Attributes.EP;
        game.Do("call UIFight.skill_click 0");
        Assert.True(game.Until(() => hero.Attributes.EP < ep), "the ultimate cast");
        // With auto-battle on, another hero casts its ultimate by itself.
        game.Do("click UI Root/UIFight/autoAttack");
        Assert.True(game.Until(() => MissionManager.Mission.Sentinels.Agents.Any(a => a != hero && a.Skills.CurrentSkillType == SkillType.ULTIMATE)), "an ultimate on auto");
        game.Do("click UI Root/UIFight/autoAttack");

        game.Do("call UIFight.speedClick");
        Assert.Contains("speed_sp: [x2]", game.Do("show UIFight"));
        game.Do("call UIFight.leftFubenClick");
        game.Do("call UIClickBox.okClick");
        Assert.True(game.Until(() => AtHome && Shown(UIMap.instance)), "home, on the map");
        Assert.Equal(vit, UImain.instance.vit);
        game.Do("call UIFight.speedClick");
        NormalChapter();
        game.Do("call UIMap.activeOff");
    }

    [Fact]
    public void ABattleThatRunsOutOfTimeIsLost()
    {
        PastTheTutorial();
        game.Do("call UIHall.button6Click");
        game.Do("call UIMap.OnSlotClick 4 10101");
        Start();
        game.Do("call UIFight.timeOutEnd");
        Assert.True(game.Until(() => Shown(UIGameResult.instance)), "the result screen");
        Assert.Contains("fail_sp: [failed_title]", game.Do("show UIGameResult"));
        Assert.Equal(0, Stars());
        Home();
    }

    [Fact]
    public void AThreeStarDungeonIsSweptOnceAndManyTimesAndTicketsAreBought()
    {
        ThreeStars();
        game.Do("call UIHall.button6Click");
        game.Do("call UIMap.OnSlotClick 4 10101");
        Assert.True(UITeam.instance.sweepwindow.activeSelf, "the sweep buttons");
        int tickets = Tickets();
        game.Do("call UITeam.button3Click");
        Assert.True(game.Until(() => UITeam.instance.swapWindow.activeSelf && Tickets() == tickets - 1), "one sweep");
        Assert.Contains("swapList/icon: [item_2]", game.Do("show UITeam"));
        game.Do("call UITeam.swap_closeClick");
        if (Tickets() > 0)
        {
            game.Do("call UITeam.button2Click");
            Assert.True(game.Until(() => UITeam.instance.swapWindow.activeSelf && Tickets() == 0), "a sweep of every ticket");
            game.Do("call UITeam.swap_closeClick");
        }
        int diamonds = ui_info_manager.instance.getItemNum(1);
        game.Do("call UITeam.button3Click");
        Assert.Contains("10", game.Do("show UIClickBox"));
        game.Do("call UIClickBox.okClick");
        Assert.True(game.Until(() => Tickets() == 10 && UITeam.instance.base_slot.coollabel.text.EndsWith("10")), "ten tickets bought and shown");
        Assert.Equal(diamonds - 10, ui_info_manager.instance.getItemNum(1));
        game.Do("call UITeam.info_closeClick");
        Assert.True(game.Until(() => !Shown(UITeam.instance)), "the team screen closed");
        game.Do("call UIMap.activeOff");
        Assert.True(game.Until(() => AtHome), "home");
    }

    [Fact]
    public void AfterThreeEliteRunsTheTeamScreenResetsThem()
    {
        PastTheTutorial();
        game.Do("call UIHall.button6Click");
        // The elite chapter, as the hero screen's soul-stone link opens it.
        game.Do("call UIMap.setTargetInfo 20101 0 True");
        Assert.Contains("Dark Woods (Elite)", game.Do("show UIMap"));
        Start();
        for (int run = 1; run <= 3; run++)
        {
            Assert.True(game.Until(() => Shown(UIGameResult.instance)), "the result screen");
            game.Do("call UIGameResult.replayClick");
            if (run < 3)
                Start();
        }
        Assert.Equal(3, ui_info_manager.instance.getFubenInfo(20101).haspasstimes);
        Assert.True(UITeam.instance.resetbutton.gameObject.activeSelf, "the reset button");
        int diamonds = ui_info_manager.instance.getItemNum(1);
        game.Do("call UITeam.button4Click");
        game.Do("call UIClickBox.okClick");
        Assert.True(game.Until(() => !UITeam.instance.resetbutton.gameObject.activeSelf), "runs reset");
        Assert.Equal(0, ui_info_manager.instance.getFubenInfo(20101).haspasstimes);
        Assert.Equal(diamonds - 50, ui_info_manager.instance.getItemNum(1));
        game.Do("call UITeam.info_closeClick");
        Assert.True(game.Until(() => !Shown(UITeam.instance)), "the team screen closed");
        game.Do("call UIGameResult.backClick");
        NormalChapter();
        game.Do("call UIMap.activeOff");
        Assert.True(game.Until(() => AtHome), "home");
    }

    [Fact]
    public void TheHiddenDungeonOpensAfterFiveWinsAndIsFoughtFromTheMap()
    {
        ThreeStars();
        game.Do("call UIHall.button6Click");
        if (!ui_info_manager.instance.hiddenfubenFlg)
        {
            // Every fifth win offers the hidden dungeon; sweeps count as wins.
            game.Do("call UIMap.OnSlotClick 4 10101");
            for (int i = 0; i < 5 && !ui_info_manager.instance.hiddenfubenFlg; i++)
            {
                int tickets = Tickets();
                game.Do("call UITeam.button3Click");
                Assert.True(game.Until(() => Tickets() < tickets), "a sweep");
            }
            Assert.True(UIHiddenWindow.instance.tsTween.gameObject.activeSelf, "the hidden dungeon's offer");
            game.Do("call UIHiddenWindow.okClick");
        }
        else
            game.Do("call UIMap.hiddenClick");
        Assert.True(game.Until(() => UIMap.instance.hiddenList[0].icon.spriteName == "fuben_30101"), "the hidden dungeon on the map");
        game.Do("call UIMap.hidden_slotClick 0 30101");
        IMission battle = Start();

        Assert.IsType<HiddenBattle>(battle);
        Assert.True(game.Until(() => Shown(UIGameResult.instance)), "the result screen");
        // The first monster to die left its potion (its drop); the heroes may have picked it up.
        Assert.Single(battle.bufEffectInfoList.Select(b => b.bufID).Concat(battle.bufInfoList.Select(b => b.bufID)));
        Assert.Contains("labelList: +100", game.Do("show UIGameResult"));
        game.Do("call UIGameResult.backClick");
        game.Do("call UIMap.activeOff");
        Assert.True(game.Until(() => AtHome), "home");
    }
}
