/*
 * Drives the hero screens through the shared game fixture. Each test takes an account from the
 * hall, and Keeper raises it to team level 40 only once. Items and hero levels come from the GM
 * console through Gm, GiveItem and Open. Actions go in as "call" commands and screens are read
 * back with "show". Until then waits for the server's reply to reach ui_info_manager or the screen
 * components before anything is asserted. Every test ends with Home or the altar's close, so the
 * next test starts its clicks from the hall.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Heroes, equipment, runes and the altar, as the player does them from the hall. They play on
// accounts of their own (the keeper at team level 40, where runes open; the altar's player), so
// that what they spend and gain stays theirs; the GM console gives what a job needs.
[Collection("game")]
public class HeroTests
{
    /// <summary>
    /// One fixture, shared by every class in the "game" collection; xUnit runs that collection's
    /// tests one after another, so they never race over the client's singletons.
    /// </summary>
    readonly GameFixture game;

    public HeroTests(GameFixture game)
    {
        this.game = game;
    }

    /// <summary>
    /// Returns to the hall first, then changes role, so the switch always starts from the same
    /// screen whatever the previous test left open.
    /// </summary>
    void As(string account, string name)
    {
        game.Hall();
        game.As(account, name);
    }

    void Keeper()
    {
        As("keeper01", "Keeper");
        // The level stays on the account across tests, so only the first test that takes the
        // keeper pays for the raise.
        if (ui_info_manager.instance.base_info.level == 40)
            return;
        // The wait below requires exactly level 40. If this experience lands on any other level,
        // the assert fails instead of the test going on at the wrong level.
        game.Host.Server.SetPlayerExp("keeper01", 156000);
        Assert.True(game.Until(() => ui_info_manager.instance.base_info.level == 40), "team level 40");
        // Closes the level-up window the raise opens, so that it does not cover the hall's
        // buttons.
        game.Do("call UICommWindow.closeClick");
    }

    static hero_info Hero(int type)
    {
        return ui_info_manager.instance.hero_InfoList[type];
    }

    static int Count(int item)
    {
        return ui_info_manager.instance.getItemNum(item);
    }

    // The test console: "item/id/count" or "hero/type/level/stage/star".
    void Gm(string command)
    {
        // Types the command into the console's input and submits it. Nothing is awaited here; each
        // caller waits for the effect it expects.
        game.Do("type UImain.testInput " + command);
        game.Do("call UImain.sys_subClick");
    }

    void GiveItem(int item, int count)
    {
        // Reads the count before giving, then waits for exactly had + count. Having 3 and being
        // given 10 waits for 13; any other change to that item in the meantime makes the wait
        // fail.
        int had = Count(item);
        Gm("item/" + item + "/" + count);
        Assert.True(game.Until(() => Count(item) == had + count), "item " + item);
    }

    // The roster from the hall, then the hero's page (its level and stage as the GM set them).
    void Open(int type, int level = 0, int stage = 1)
    {
        // Only a positive level makes the GM set the hero, always at star 1. With the default 0
        // the hero is opened as it already stands.
        if (level > 0)
            Gm("hero/" + type + "/" + level + "/" + stage + "/1");
        game.Do("call UIHall.button2Click");
        // Waits for the hero's slot in the roster and, when a level was set, for the server's
        // figures to match. Open(12, 3) waits until heroexp equals getHeroTotalExp(3) and
        // herostage equals 1.
        Assert.True(game.Until(() => UIHeros.instance.slotList.Any(s => (int)s.dataID == type)
            && (level == 0 || Hero(type).server.heroexp == ui_info_manager.instance.getHeroTotalExp(level) && Hero(type).server.herostage == stage)), "the roster");
        // Clicks the slot's game object itself, as a tap on the roster row would.
        UICamera.Click(UIHeros.instance.slotList.First(s => (int)s.dataID == type).gameObject);
        Assert.True(game.Until(() => UIHeroOp.instance.gameObject.activeInHierarchy), "the hero's page");
    }

    // From the hero's page back through the roster to the hall.
    void Home()
    {
        // Closes the hero's page before the roster it sits on, in the reverse of the order they
        // were opened.
        game.Do("call UIHeroOp.activeOff");
        game.Do("call UIHeros.activeOff");
        Assert.True(game.Until(() => game.InHall && !UIHeros.instance.gameObject.activeSelf), "the hall");
    }

    static int Stars(UIcommSlot slot)
    {
        // The star count is the number of star sprites that are enabled on the slot.
        return slot.starsp.Count(s => s.enabled);
    }

    [Fact]
    public void TheRosterSummonsAHeroFromItsSoulStonesAndShowsItsStats()
    {
        Keeper();
        // Ten of item 405 is the full count that the first slot then shows as "10/10".
        GiveItem(405, 10);
        game.Do("call UIHall.button2Click");
        UIcommSlot first = UIHeros.instance.slotList[0];
        // The summonable Mage, dataID 5, is expected in slot 0, ahead of the owned heroes.
        Assert.True(game.Until(() => (int)first.dataID == 5 && first.coollabel.text == "10/10"), "the summonable Mage first");
        Assert.True(first.buttonList[0].gameObject.activeSelf);

        // Passes the slot's button as the argument, as the roster's own click handler receives it.
        game.Do("call UIHeros.button0Click UIHeros.slotList.0.buttonList.0");
        Assert.True(game.Until(() => UIAltar.instance.showindow.activeInHierarchy && UIAltar.instance.confirmbutton.gameObject.activeSelf), "the new hero at the altar");
        // The summon spends all ten stones.
        Assert.Equal(0, Count(405));
        game.Do("call UIAltar.backClick");
        // The Mage counts as owned once its upper label starts with the prefix that owned heroes
        // show.
        Assert.True(game.Until(() => UIHeros.instance.gameObject.activeInHierarchy
            && UIHeros.instance.slotList.Any(s => (int)s.dataID == 5 && s.uplabel.text.StartsWith("战斗力"))), "the Mage in the roster");

        UICamera.Click(UIHeros.instance.slotList.First(s => (int)s.dataID == 5).gameObject);
        Assert.True(game.Until(() => UIHeroOp.instance.gameObject.activeInHierarchy), "the Mage's page");
        // the summon guide the stones began ends for good when the roster closes on its last step
        Assert.True(game.Until(() => ui_info_manager.instance.sys_openList.Contains((int)sys_type.summon)), "the summon guide recorded");
        // The page dump carries the Mage's base stats, which the asserts below match as text.
        string page = game.Do("show UIHeroOp");
        Assert.Contains("infoslot/label: [ffffff]Mage[-]", page);
        Assert.Contains("最大血量:350", page);
        Assert.Contains("法术强度:60", page);
        Home();
    }

    [Fact]
    public void AStarUpNeedsTheSoulStonesThenAddsAStar()
    {
        Keeper();
        Open(10);
        // The star before any attempt; the stones needed are worked out from it below.
        int star = Hero(10).server.herostar;
        game.Do("call UIHeroOp.starUpClick");
        // With no stones, starUpClick only shows message 100 from the string table, and the star
        // stays the same.
        Assert.Contains(ui_info_manager.instance.stringList[100], game.Do("show UIMessage"));

        // The stone count for the next star is derived from the current star by getHasHeroSoul.
        int need = ui_info_manager.instance.getHasHeroSoul(star);
        // Goes home and reopens the page so that the stone counter is read again after the gift.
        Home();
        GiveItem(410, need);
        Open(10);
        Assert.Equal(need + "/" + need, UIHeroOp.instance.picslabel.text);
        game.Do("call UIHeroOp.starUpClick");
        Assert.True(game.Until(() => Hero(10).server.herostar == star + 1), "the new star");
        Assert.Equal(star + 1, Stars(UIHeroOp.instance.infoslot));
        // The stones are spent, so the counter restarts at 0 against the cost of the following
        // star.
        Assert.Equal("0/" + ui_info_manager.instance.getHasHeroSoul(star + 1), UIHeroOp.instance.picslabel.text);
        game.Do("call UICommWindow.closeClick");
        Home();
    }

    [Fact]
    public void FourItemsEquippedPromoteTheHeroToTheNextStage()
    {
        Keeper();
        // One each of the four items for the stage's four equipment slots.
        foreach (int item in new[] { 201, 202, 203, 204 })
            GiveItem(item, 1);
        // Level 3, stage 1, which the next stage's promotion is expected to accept.
        Open(12, 3);
        UIHeroOp op = UIHeroOp.instance;
        for (int i = 0; i < 4; i++)
        {
            // Opens slot i's info and presses its first button to equip. The Until below runs
            // inside this same pass, so its lambda still reads this pass's i.
            game.Do("call UIHeroOp.equip_slotList." + i + ".OnClick");
            game.Do("call UIHeroOp.equip_info.buttonList.0.OnClick");
            Assert.True(game.Until(() => Hero(12).server.heroitemstatus[i]), "item " + i + " equipped");
            // An equipped slot shows no count text.
            Assert.Equal("", op.equip_slotList[i].num.text);
        }
        // The attribute gain from the equipment shows up in the floating text.
        Assert.Contains("法术强度+20", game.Do("show UIText"));
        // The promote button appears only after all four slots are filled.
        Assert.True(op.button_sp[0].gameObject.activeSelf);

        game.Do("call UIHeroOp.levelUpClick");
        // Stage 2 renames the hero, gives slot 2 the item_205 icon and unlocks the second skill at
        // Lv.1.
        Assert.True(game.Until(() => Hero(12).server.herostage == 2), "stage 2");
        Assert.Equal("[24e000]Paladin[-]", op.infoslot.label.text);
        Assert.Equal("item_205", op.equip_slotList[2].icon.spriteName);
        Assert.Equal("Lv.1", op.skill_slotList[1].bindlabel.text);
        game.Do("call UICommWindow.closeClick");
        Home();
    }

    [Fact]
    public void AnItemIsCraftedFromItsRecipe()
    {
        Keeper();
        // Two of item 201 fill the recipe shown below as "2 / 2".
        GiveItem(201, 2);
        // Level 5 at stage 2, where equipment slot 2 wants item 205.
        Open(10, 5, 2);
        UIHeroOp op = UIHeroOp.instance;
        // Item 205 and gold before the craft, for the differences checked after it.
        int blades = Count(205), gold = Count(2);
        game.Do("call UIHeroOp.equip_slotList.2.OnClick");
        game.Do("call UIHeroOp.equip_info.buttonList.0.OnClick");
        Assert.Equal("[8c2100]2 / 2[-]", op.merge_sslot[0].num.text);

        game.Do("call UIHeroOp.merge_button.OnClick");
        // Both 201s are spent, so the counter turns red at 0 of 2. The craft yields one 205 and
        // costs 500 gold.
        Assert.True(game.Until(() => op.merge_sslot[0].num.text == "[8c2100][ff0000]0[-] / 2[-]"), "the recipe spent");
        Assert.Equal(blades + 1, Count(205));
        Assert.Equal(gold - 500, Count(2));
        // The crafted item is now marked as equippable in slot 2.
        Assert.Equal("[00cc00]可装备[-]", op.equip_slotList[2].num.text);
        game.Do("call UIHeroOp.equipClick 0 0");
        Home();
    }

    [Fact]
    public void HoldingAnExpPotionFeedsTheHeroUntilItLevelsUp()
    {
        Keeper();
        GiveItem(102, 5);
        Open(12, 1);
        int potions = Count(102), exp = Hero(12).server.heroexp;
        // Holds the second potion slot down for half a second and then releases it; potions are
        // fed while the slot stays pressed.
        game.Do("call UIHeroOp.exp_slotList.1.OnPress True");
        game.Host.Wait(0.5f);
        game.Do("call UIHeroOp.exp_slotList.1.OnPress False");
        Assert.True(game.Until(() => Hero(12).level > 1), "a level up");
        // How many potions went in depends on the timing, so only the range is fixed, from 1 up to
        // all that were held.
        int used = potions - Count(102);
        Assert.InRange(used, 1, potions);
        // Each potion is worth 300 experience: using 2 adds 600 to the figure read before the
        // press.
        Assert.Equal(exp + 300 * used, Hero(12).server.heroexp);
        Assert.Contains("等级: [ffff00]" + Hero(12).level + "[-]", UIHeroOp.instance.infoslot.num.text);
        Assert.True(game.Until(() => game.Do("show UIMessage").Contains(ui_info_manager.instance.stringList[158])), "the item used");
        Home();
    }

    [Fact]
    public void SkillPointsLevelASkillAndMoreAreBought()
    {
        Keeper();
        // Hero 4 at level 12, with skill points to spend.
        Open(4, 12);
        UIHeroOp op = UIHeroOp.instance;
        // Tab 2 is the skill page; the check that follows also confirms that the first page was
        // hidden.
        UICamera.Click(op.buttonList[2].gameObject);
        Assert.True(op.pageList[2].activeSelf && !op.pageList[0].activeSelf, "the skill page");
        int level = Hero(4).server.heroskilllevel[0];
        game.Do("call UIHeroOp.skill_slotList.0.buttonList.0.OnClick");
        Assert.True(game.Until(() => Hero(4).server.heroskilllevel[0] == level + 1), "the skill's next level");
        Assert.Equal("Lv." + (level + 1), op.skill_slotList[0].bindlabel.text);

        // spent to the last point, the points are bought
        while (!op.skill_buybutton.gameObject.activeSelf)
        {
            int l = Hero(4).server.heroskilllevel[0];
            game.Do("call UIHeroOp.skill_slotList.0.buttonList.0.OnClick");
            Assert.True(game.Until(() => Hero(4).server.heroskilllevel[0] == l + 1), "a level");
        }
        int diamonds = Count(1);
        // Buying asks for confirmation first, and the okClick answers it.
        game.Do("call UIHeroOp.page3_buyClick");
        game.Do("call UIClickBox.okClick");
        Assert.True(game.Until(() => op.skillcount_label.text.EndsWith("10[-]")), "ten skill points");
        // Ten points cost ten diamonds.
        Assert.Equal(diamonds - 10, Count(1));
        Home();
    }

    [Fact]
    public void ARuneIsEquippedSwappedAndLevelledWithItemsAndDiamonds()
    {
        Keeper();
        // One rune-feeding item 251 and 5000 diamonds for the diamond levels below.
        GiveItem(251, 1);
        GiveItem(1, 5000);
        Open(4, 20);
        UIHeroOp op = UIHeroOp.instance;
        UIFuwen fw = UIFuwen.instance;
        // The rune tab is enabled, because Keeper keeps this account at team level 40.
        Assert.True(op.buttonList[3].enabled);
        game.Do("call UIHeroOp.fuwenslot.0.OnClick");
        game.Do("call UIFuwen.allfuwenslot.0.buttonList.0.OnClick");
        // The first rune in the list goes into the empty first socket.
        Assert.True(game.Until(() => op.fuwenslot[0].label.text == "Rune of Might Lv.1"), "the rune on");

        int gold = Count(2);
        game.Do("call UIHeroOp.fuwenslot.0.OnClick");
        game.Do("call UIFuwen.allfuwenslot.1.buttonList.0.OnClick");
        Assert.True(game.Until(() => op.fuwenslot[0].label.text == "Rune of Stone Lv.1"), "the runes swapped");
        // Swapping a socketed rune for another costs 1000 gold.
        Assert.Equal(gold - 1000, Count(2));

        game.Do("call UIHeroOp.fuwenslot.0.OnClick");
        game.Do("call UIFuwen.allfuwenslot.1.buttonList.0.OnClick");
        // The feeding item's row in the rune window's list, matched by its id among the visible
        // rows.
        int stone = fw.slotList.FindIndex(s => (int)s.dataID == 251 && s.gameObject.activeSelf);
        game.Do("call UIFuwen.slotList." + stone + ".OnPress True");
        // A press and a release select one unit of the feeding item.
        game.Do("call UIFuwen.slotList." + stone + ".OnPress False");
        Assert.Equal("1/1", fw.slotList[stone].num.text);
        game.Do("call UIFuwen.button0Click");
        // Feeding the one item raises the rune from Lv.1 to Lv.2 and its armour bonus to +6.
        Assert.True(game.Until(() => fw.base_slot.num.text == "Lv.2"), "level 2 fed");
        Assert.Equal("Armor +6", fw.base_slot.bindlabel.text);

        // with diamonds to the top level, each at the price shown
        for (int level = 2; level < 10; level++)
        {
            int diamonds = Count(1), price = int.Parse(fw.labelList[1].text);
            game.Do("call UIFuwen.button1Click");
            game.Do("call UIClickBox.okClick");
            Assert.True(game.Until(() => fw.base_slot.num.text == "Lv." + (level + 1)), "level " + (level + 1));
            Assert.Equal(diamonds - price, Count(1));
        }
        // Two closes: one for each layer the rune window opened.
        game.Do("call UIFuwen.activeOff");
        game.Do("call UIFuwen.activeOff");
        Assert.Equal("Rune of Stone Lv.10", op.fuwenslot[0].label.text);
        Home();
    }

    [Fact]
    public void TheAltarsChestsOpenOnceAndTenTimesAndANewHeroComesHome()
    {
        // The altar's own account, so that its draws do not touch the keeper.
        As("altar01", "Altarist");
        // The number of heroes before any draw; the heroes added after it are checked later.
        int heroes = ui_info_manager.instance.hero_InfoList.Count;
        game.Do("call UIHall.button4Click");
        UIAltar altar = UIAltar.instance;
        // the altar guide took a free draw of each chest; the coin chest counts down to its next, so this one is paid
        Assert.True(game.Until(() => altar.slotList[0].num.text.EndsWith(ui_info_manager.instance.stringList[30])), "the coin chest's countdown");
        int coins = Count(2);
        game.Do("call UIAltar.button0Click");
        game.Do("call UIAltar.window0_button0Click");
        // One coin draw costs 10000 coins, and the same price is then offered for a redraw.
        Assert.True(game.Until(() => altar.herowindow.activeSelf && altar.objList[0].gameObject.activeSelf && Count(2) == coins - 10000), "one draw");
        Assert.Equal("10000", altar.rebuylabel.text);
        game.Do("call UIAltar.hero_button0Click");

        // Diamonds for up to thirty ten-draws.
        GiveItem(1, 80000);
        int known = ui_info_manager.instance.hero_InfoList.Count;
        game.Do("call UIAltar.button1Click");
        game.Do("call UIAltar.window0_button1Click");
        // After each ten-draw, waits 2 seconds for a new hero. If none arrives, it asserts ten
        // results and draws again, up to 29 more times.
        for (int n = 1; !game.Until(() => ui_info_manager.instance.hero_InfoList.Count > known, 2); n++)
        {
            Assert.True(n < 30, "a new hero in 30 chests of ten");
            Assert.Equal(10, altar.objList.Count(s => s.gameObject.activeSelf));
            game.Do("call UIAltar.hero_button1Click");
        }
        // Assumes the keys keep the order in which heroes were added, so that skipping the earlier
        // count leaves only the new ones. Each new hero's model must appear under the home scene.
        foreach (int type in ui_info_manager.instance.hero_InfoList.Keys.Skip(heroes))
        {
            string model = ConfigManager.hero_dict[type].modelname;
            Assert.True(game.Until(() => HomeManager.home.Cast<UnityEngine.Transform>().Any(t => t.name.StartsWith(model))), model + " at home");
        }
        // The newest hero's name is on the altar's display.
        Assert.Contains("label: " + ConfigManager.hero_dict[ui_info_manager.instance.hero_InfoList.Keys.Last()].name, game.Do("show UIAltar"));
        // Each new hero gets its own display; back steps through them until none are left.
        while (altar.showindow.activeSelf)
        {
            Assert.True(game.Until(() => altar.confirmbutton.gameObject.activeSelf), "the hero shown");
            game.Do("call UIAltar.backClick");
        }
        game.Do("call UIAltar.hero_button0Click");
        game.Do("call UIAltar.activeOff");
        Assert.True(game.InHall);
    }
}
