/*
 * Drives the hall's screens end to end through the shared GameFixture: each test opens a screen
 * with a "call" command, taps its controls through UICamera, and reads the result back as text
 * from "show" commands or as item counts from ui_info_manager. Server replies arrive later, so
 * each check that waits on one polls through game.Until rather than reading once. The tests treat
 * item 1 as diamonds, 2 as coins and 101 as a potion, and compare counts taken before and after
 * each action. OtherPlayer supplies a second connected role for chat, sending raw framed protobuf
 * messages to the gate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using ProtoBuf;
using UnityEngine;
using Xunit;

// The hall's screens as the player uses them against the server stand-in: bag, shop, mail, chat,
// rank, sign-in, tasks, tavern quests and the head window. They play their own role, so what they
// spend and gain stays out of the other tests, and leave the hall to player01 again.
[Collection("game")]
public class ScreensTests : IDisposable
{
    readonly GameFixture game;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts in the hall as screens01 and
    /// Dispose hands the hall back to player01 afterwards.
    /// </summary>
    public ScreensTests(GameFixture game)
    {
        this.game = game;
        game.Hall();
        game.As("screens01", "Screener");
    }

    public void Dispose()
    {
        game.As("player01", "Hero01");
    }

    // A tap on a tab, a list row or a button.
    static void Tap(Component c)
    {
        // Goes through UICamera.Click, the same entry a real touch uses, so the screen's own click
        // handlers decide what happens.
        UICamera.Click(c.gameObject);
    }

    bool Shows(string screen, string text)
    {
        // Reports whether the text appeared before Until gave up rather than throwing, so callers
        // wrap it in Assert.True with a message naming what was expected.
        return game.Until(() => game.Do("show " + screen).Contains(text));
    }

    static int Count(int itemid)
    {
        return ui_info_manager.instance.getItemNum(itemid);
    }

    void CloseItemShow()
    {
        // Every reward popup must be closed this way before the next tap, or the popup stays over
        // the screen underneath.
        game.Do("click UI Root/UIItemShow/bkslot");
    }

    [Fact]
    public void TheBagShowsItsTabsAndSellsAnItem()
    {
        game.Do("call UIHall.button3Click");
        Assert.True(Shows("UIBag", "[item_101]"), "the bag's potions");
        // Tab 1 must hide the potion and tab 3 must bring it back, which shows that the tabs
        // filter the list and do more than restyle it.
        Tap(UIBag.instance.buttonList[1]);
        Assert.DoesNotContain("[item_101]", game.Do("show UIBag"));
        Tap(UIBag.instance.buttonList[3]);
        Assert.True(Shows("UIBag", "[item_101]"), "the consumables tab");

        int potions = Count(101), coins = Count(2);
        // Picks the first visible slot holding item 101, since hidden slots from other tabs can
        // still sit in objList.
        Tap(UIBag.instance.objList.First(s => s.gameObject.activeSelf && (int)s.dataID == 101));
        Assert.Contains("info_slot/label: Small EXP Potion", game.Do("show UIBag"));
        game.Do("call UIBag.sellClick");
        // One right click before confirming, and the test expects two potions gone for 100 coins.
        game.Do("call UIBag.sell_rightClick");
        game.Do("call UIBag.sell_okClick");
        Assert.True(Shows("UIMessage", "出售物品成功"), "the sale's message");
        Assert.True(game.Until(() => Count(101) == potions - 2), "two potions sold");
        // Read only after the potion count has dropped, so the coin label already reflects the
        // sale's reply.
        Assert.Contains("moneylabel1: " + (coins + 100), game.Do("show UImain"));
        game.Do("call UIBag.activeOff");
    }

    [Fact]
    public void TheShopShowsItsTabsRefreshesAndSells()
    {
        game.Do("call UIHall.button5Click");
        Tap(UIShop.instance.toggleList[3]);
        Assert.True(Shows("UIShop", "bindsp: [shop_token_icon]"), "the diamond shop's goods");
        Tap(UIShop.instance.toggleList[0]);
        Assert.True(Shows("UIShop", "bindsp: [goldicon]"), "the coin shop's goods");

        int diamonds = Count(1);
        game.Do("call UIShop.refreshClick");
        game.Do("call UIClickBox.okClick");
        // Confirming the refresh box must cost exactly 20 diamonds.
        Assert.True(game.Until(() => Count(1) == diamonds - 20), "the refresh's price");

        UIcommSlot good = UIShop.instance.objList[0];
        // The price is parsed from the slot's label before tapping it, so int.Parse fails the test
        // if the label holds anything but a plain number.
        int item = (int)good.dataID, had = Count(item), coins = Count(2), price = int.Parse(good.bindlabel.text);
        Tap(good);
        game.Do("call UIShop.window_buyClick");
        Assert.True(Shows("UIMessage", "购买成功"), "the purchase's message");
        Assert.True(game.Until(() => Count(2) == coins - price), "paid in coins");
        // Only a rise is required, since the quantity a good brings is not fixed here.
        Assert.True(Count(item) > had, "the good is in the bag");
        game.Do("call UIShop.activeOff");
    }

    [Fact]
    public void AMailIsReadAndItsAttachmentFetched()
    {
        int diamonds = Count(1);
        game.Do("call UIHall.button7Click");
        Assert.True(Shows("UIMail", "objList/label: Welcome, Screener!"), "the mail list from the login data");
        Tap(UIMail.instance.objList[0]);
        Assert.Contains("iconList/num: 100", game.Do("show UIMail"));
        game.Do("call UIMail.button0Click");
        // The mail leaving the list marks the fetch as done, which is why the diamond count right
        // after can be compared without polling.
        Assert.True(game.Until(() => !UIMail.instance.objList[0].gameObject.activeSelf), "the fetched mail leaves the list");
        Assert.Equal(diamonds + 100, Count(1));
        game.Do("call UIMail.closeClick");
    }

    [Fact]
    public void ChatShowsWorldAndTeamMessagesUnderTheirTabs()
    {
        using (OtherPlayer other = new OtherPlayer(game.Host, "talker01", "Talker"))
        {
            game.Do("call UIHall.button18Click");
            game.Do("type UIChat.chatinput hello all");
            game.Do("call UIChat.subClick");
            // Chat type 2 is expected under the team tab and type 0 under the world tab; the
            // assertions below check that each stays out of the other.
            other.Send(4175, new chat.chatreq { chattype = 2, chatmsg = "team only" });
            other.Send(4175, new chat.chatreq { chattype = 0, chatmsg = "hi from Talker" });
            // Waiting for the last world message also gives the earlier messages time to arrive
            // before the tab contents are compared.
            Assert.True(Shows("UIChat", "hi from Talker"), "the world message at the next poll");
            string world = game.Do("show UIChat");
            Assert.Contains("hello all", world);
            Assert.DoesNotContain("team only", world);

            Tap(UIChat.instance.buttonList[1]);
            string team = game.Do("show UIChat");
            Assert.Contains("team only", team);
            Assert.DoesNotContain("hi from Talker", team);
            Tap(UIChat.instance.buttonList[0]);
            game.Do("call UIChat.activeOff");
        }
    }

    [Fact]
    public void TheRankingsShowLevelAndPower()
    {
        game.Do("call UIHall.button19Click");
        Assert.True(Shows("UIRank", "label: Screener"), "the level ranking");
        // The level ranking must not carry the power label that tab 1 adds.
        Assert.DoesNotContain("战斗力", game.Do("show UIRank"));
        Tap(UIRank.instance.buttonList[1]);
        Assert.True(Shows("UIRank", "num: 战斗力:"), "the power ranking");
        game.Do("call UIRank.activeOff");
    }

    [Fact]
    public void SignInTodayMakeUpAnEarlierDayAndOpenAChest()
    {
        // Slots are indexed by day of the month, so day N is slot N minus one.
        int today = DateTime.Now.Day;
        game.Do("call UIHall.button9Click");
        // A fresh role starts the month with zero days signed.
        Assert.True(game.Until(() => UICheckin.instance.textlabel.text.Contains("累计签到[ffff00]0")), "the month's sign-in");
        string prize = UICheckin.instance.slotList[today - 1].num.text;
        Tap(UICheckin.instance.slotList[today - 1]);
        Assert.True(Shows("UIItemShow", "num: " + prize), "today's prize");
        CloseItemShow();
        // On the first of the month there is no earlier day to make up, so that branch is skipped.
        if (today > 1)
        {
            Tap(UICheckin.instance.slotList[0]);
            game.Do("call UIClickBox.okClick");
            // Signing a past day asks for confirmation first, hence the ok click before the prize
            // shows.
            Assert.True(Shows("UIItemShow", "num: 1100"), "the first day's prize, signed late");
            CloseItemShow();
        }
        // After one day signed, chest 0 opens and its icon must switch to the opened image.
        Tap(UICheckin.instance.buttonList[0]);
        Assert.True(Shows("UIItemShow", "[item_1]"), "the one-day chest");
        CloseItemShow();
        Assert.Contains("buttonList/icon: [xiangzi2]", game.Do("show UICheckin"));
        game.Do("call UISign.activeOff");
        // Another role, with no day signed, sees an empty chest bar.
        game.As("player01", "Hero01");
        game.Do("call UIHall.button9Click");
        Assert.True(game.Until(() => UICheckin.instance.textlabel.text.Contains("累计签到[ffff00]0")), "player01's sign-in");
        Assert.Equal(0f, UICheckin.instance.progress_bar.value);
        game.Do("call UISign.activeOff");
    }

    [Fact]
    public void ADailyTaskAndAnAchievementPayTheirPrizes()
    {
        // a purchase finishes the daily shopping task and the first purchase achievement
        game.Do("call UIHall.button5Click");
        // Waits for a second visible good, because the purchase below taps objList[1].
        Assert.True(game.Until(() => UIShop.instance.objList.Count > 1 && UIShop.instance.objList[1].gameObject.activeSelf), "the shop's goods");
        Tap(UIShop.instance.objList[1]);
        game.Do("call UIShop.window_buyClick");
        Assert.True(Shows("UIMessage", "购买成功"), "the purchase");
        game.Do("call UIShop.activeOff");

        game.Do("call UIHall.button13Click");
        // The null-conditional keeps Until polling while the row is still missing, and a claim
        // label of 领取 marks the task as finished.
        Assert.True(game.Until(() => Row(UITask.instance.objList, "Daily Shopping")?.buttonList[0].mlabel.text == "领取"), "the finished task");
        Tap(Row(UITask.instance.objList, "Daily Shopping").buttonList[0]);
        Assert.True(Shows("UIItemShow", "num: 500"), "the task's coins");
        CloseItemShow();
        // A claimed daily task must leave the list.
        Assert.Null(Row(UITask.instance.objList, "Daily Shopping"));
        game.Do("call UITask.activeOff");

        game.Do("call UIHall.button15Click");
        Assert.True(game.Until(() => Row(UIAchieve.instance.objList, "First Purchase")?.buttonList[0].gameObject.activeSelf == true), "the finished achievement");
        Tap(Row(UIAchieve.instance.objList, "First Purchase").buttonList[0]);
        Assert.True(Shows("UIItemShow", "num: 500"), "the achievement's coins");
        CloseItemShow();
        // Claiming an achievement must bring in the next one of the same kind.
        Assert.True(game.Until(() => Row(UIAchieve.instance.objList, "Regular Customer") != null), "the next achievement of its kind");
        game.Do("call UIAchieve.activeOff");
    }

    static UIcommSlot Row(List<UIcommSlot> rows, string name)
    {
        // Returns null when no visible row has that exact label, which callers use both as "not
        // yet" and as "gone".
        return rows.FirstOrDefault(s => s.gameObject.activeSelf && s.label.text == name);
    }

    [Fact]
    public void ATavernQuestTakesAHeroAndPaysOnReturn()
    {
        // the tavern opens at team level 15: the game's own switch opens it for the test
        ui_info_manager.instance.allsys_openFlg = true;
        try
        {
            game.Do("call UIHall.button10Click");
            Tap(Row(UIPub.instance.slotList, "Run an Errand"));
            Assert.Contains("infolabel: Carry a letter across town.", game.Do("show UIPub"));
            int vit = UImain.instance.vit;
            game.Do("call UIPub.button0Click");
            // Gives the team picker half a second to open before its first hero is tapped.
            game.Host.Wait(0.5f);
            Tap(UITeam.instance.total_teamList[0]);
            game.Do("call UITeam.button1Click");
            Assert.True(game.Until(() => UImain.instance.vit == vit - 5), "the quest's stamina");
            // The quest must be ready to claim after six seconds, when the button reads 领取.
            game.Host.Wait(6);
            Assert.Equal("领取", UIPub.instance.button0.mlabel.text);
            int coins = Count(2);
            game.Do("call UIPub.button0Click");
            Assert.True(Shows("UIItemShow", "num: 500"), "the quest's coins");
            CloseItemShow();
            Assert.Equal(coins + 500, Count(2));
            game.Do("call UIPub.activeOff");
        }
        finally
        {
            ui_info_manager.instance.allsys_openFlg = false;
        }
    }

    [Fact]
    public void StaminaIsBoughtWithDiamonds()
    {
        int vit = UImain.instance.vit, diamonds = Count(1);
        game.Do("call UImain.vitClick");
        // The confirm box states the deal: 50 diamonds for 120 stamina.
        Assert.Contains("是否花费[33b5f9]50[-]钻石购买[ffff00]120[-]体力", game.Do("show UIClickBox"));
        game.Do("call UIClickBox.okClick");
        Assert.True(Shows("UImain", "vitlabel: [00ff00]" + (vit + 120)), "the bought stamina");
        Assert.Equal(diamonds - 50, Count(1));

        // Diamonds for the price, though fewer than the stamina it brings: bought all the same.
        ui_info_manager.instance.item_InfoList[1].itemcount = 110;
        vit = UImain.instance.vit;
        game.Do("call UImain.vitClick");
        game.Do("call UIClickBox.okClick");
        Assert.True(Shows("UImain", "vitlabel: [00ff00]" + (vit + 120)), "the stamina bought with 110 diamonds");
    }

    [Fact]
    public void TheHeadWindowSetsQualityAndRunsTheTestConsole()
    {
        Tap(UImain.instance.head_bk);
        Assert.True(UImain.instance.sys_window.activeSelf);
        Tap(UImain.instance.q_setList[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("quality"));
        // Quality 1 must store 1 in PlayerPrefs and put highlighting at its highest setting, while
        // quality 0 must store 0 and set the color grading low.
        Assert.Equal(Quality.Highest, HighLightingController.QualitySettings);
        Tap(UImain.instance.q_setList[0]);
        Assert.Equal(0, PlayerPrefs.GetInt("quality"));
        Assert.Equal(Quality.Low, AmplifyColorController.QualitySettings);

        int potions = Count(101);
        // The console command item/101/5 must add five of item 101, and the hero command below
        // must bring hero 4 to level 10.
        game.Do("type UImain.testInput item/101/5");
        game.Do("call UImain.sys_subClick");
        Assert.True(game.Until(() => Count(101) == potions + 5), "the console's items");
        Assert.True(Shows("UIMessage", "操作成功"), "the console's answer");
        game.Do("type UImain.testInput hero/4/10/1/1");
        game.Do("call UImain.sys_subClick");
        Assert.True(game.Until(() => ui_info_manager.instance.hero_InfoList[4].level == 10), "the console's hero level");
        game.Do("call UImain.sys_closeClick");
    }
}

// Another player on the gate: an account over HTTP, then a role, speaking the client's frame format.
class OtherPlayer : IDisposable
{
    readonly TcpClient tcp;

    /// <summary>
    /// Registers an account over HTTP, connects to the gate, then sends login and role creation in
    /// that order on the same socket.
    /// </summary>
    public OtherPlayer(Player.Host host, string account, string name)
    {
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "accountId", account }, { "password", "secret" } });
        HttpResponseMessage http = new HttpClient().PostAsync("http://127.0.0.1:" + host.Server.HttpPort + "/register", form).Result;
        JsonElement a = JsonDocument.Parse(http.Content.ReadAsStringAsync().Result).RootElement;
        // The register reply carries uin and key as JSON strings, so they are parsed rather than
        // read as numbers.
        int uin = int.Parse(a.GetProperty("uin").GetString());
        long key = long.Parse(a.GetProperty("key").GetString());
        tcp = new TcpClient("127.0.0.1", host.Server.GatePort);
        Send(4097, new login.loginreq { uin = (uint)uin, privateKey = (ulong)key });
        Send(4101, new login.createrolereq { uin = uin, key = key, name = name });
    }

    public void Send(int id, IExtensible msg)
    {
        MemoryStream body = new MemoryStream();
        Serializer.Serialize(body, msg);
        // The frame holds one leading byte left at zero, then the head written from offset 1, then
        // the body at whatever offset Encode leaves. The length field counts 12 plus the body, one
        // less than the frame: a 10-byte body gives a 23-byte frame with length 22.
        byte[] frame = new byte[13 + body.Length];
        int offset = 1;
        new CSHead { length = 12 + (int)body.Length, messageid = (short)id, serverid = 1 }.Encode(ref frame, ref offset);
        body.ToArray().CopyTo(frame, offset);
        tcp.GetStream().Write(frame, 0, frame.Length);
    }

    public void Dispose()
    {
        // Closing the socket ends this role's connection to the gate.
        tcp.Close();
    }
}
