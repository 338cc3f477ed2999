/*
 * Runs a tabbed shop window: each tab sends a shop-info request with its shop type, and
 * setShopInfo then fills a grid of reusable slots from the returned item list. The fields
 * shop_type, shop_items and focusidx link the steps: a slot click fills the detail window and
 * records which entry is focused, and window_buyClick sends a buy request for that index.
 * buyitemsuccss greys out the bought slot at the same index. Refresh asks for confirmation first,
 * checks the balance of item 1 against a per-shop-type cost, then sends the same request with
 * operatetype 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShop : MonoBehaviour {
    static public UIShop instance;
    /// <summary>
    /// Slot pool indexed the same way as shop_items, so index i is both the shop entry and its
    /// slot; objList[0] is the template cloned by notifyObj, so the list must start with at least
    /// one slot.
    /// </summary>
    public List<UIcommSlot> objList = new List<UIcommSlot>();
    public UIGrid ugrid;
    public GameObject detailwindow;
    public List<UIToggle> toggleList = new List<UIToggle>();
    public UIcommSlot info_slot;
    public UIScrollView sysscroll;

    /// <summary>
    /// Last list passed to setShopInfo; focusidx and buyitemsuccss index into it.
    /// </summary>
    List<shop.giteminshop> shop_items;
    int focusidx = 0;
    /// <summary>
    /// 0 when the focused item is affordable, otherwise the id (1 to 4) of the price item the
    /// player lacks, which window_buyClick uses to look up a name.
    /// </summary>
    int buy_flg = 0;
    /// <summary>
    /// Index of the current tab, used both into toggleList and into the refresh cost array.
    /// </summary>
    int shop_type = 0;

    Color graycol = new Color(128 / 255f, 128 / 255f, 128 / 255f, 1f);

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        setActive(false);
    }

    /// <summary>
    /// Showing switches on the toggle of the stored shop_type; setPage sets shop_type first so the
    /// intended tab is selected.
    /// </summary>
    public void setActive(bool flg) {
        base.gameObject.SetActive(flg);
        ui_info_manager.instance.windowNotify(base.gameObject, flg);
        if (flg) {
            toggleList[shop_type].Set(true);

            // Tabs 2 and 1 are only visible when their systems are open; the other tabs are always
            // left visible.
            bool is_open_arena = ui_info_manager.instance.getSysOpen(sys_type.arena, false);
            toggleList[2].gameObject.SetActive(is_open_arena);

            bool is_open_expedition = ui_info_manager.instance.getSysOpen(sys_type.expedition, false);
            toggleList[1].gameObject.SetActive(is_open_expedition);
        }
        else {
            // Closing also hides the detail window and unchecks the current toggle, and the money
            // display goes back to type 0.
            detailwindow.SetActive(false);
            toggleList[shop_type].Set(false);
            UImain.instance.showMoneyType(0);
        }
    }

    public void activeOff() {
        setActive(false);
    }

    /// <summary>
    /// idx must match the index used in setShopInfo, since the same value selects both the shop
    /// entry and its slot.
    /// </summary>
    public void buyitemsuccss(int idx) {
        shop_items[idx].hasbuy = true;
        UIcommSlot info = objList[idx];
        info.setSlotEnable(false);
        info.col.color = graycol;
    }

    /// <summary>
    /// Slots are placed by index, not by the grid, and any pooled slots past list.Count are hidden
    /// at the end; an empty list hides them all.
    /// </summary>
    public void setShopInfo(List<shop.giteminshop> list) {
        shop_items = list;
        for (int i = 0; i < list.Count; i++) {
            int itemid = list[i].item.itemid;
            UIcommSlot info = notifyObj(i, true, itemid);

            bool high = false;
            if (ConfigManager.item_dict.ContainsKey(itemid)) {
                veldarex.ITEM lis = ConfigManager.item_dict[itemid];
                info.label.text = lis.name;
                if (lis.type == 1) {
                    //装备需要高亮
                    high = ui_info_manager.instance.checkHeroNeed(itemid);
                }
            }
            else {
                info.label.text = itemid.ToString();
            }
            info.setNumText(list[i].item.itemcount);
            info.setItemSprite(list[i].item.itemid, true);
            info.highLight.enabled = high;
            // An entry with no price gets no cost display and its slot is disabled.
            if (list[i].itemprice == null) {
                info.setSlotEnable(false);
            }
            else {
                string str = ui_info_manager.instance.getCostType(list[i].itemprice.itemid);
                info.bindsp.spriteName = str;
                info.bindsp.MakePixelPerfect();
                info.bindlabel.text = list[i].itemprice.itemcount.ToString();
                // Bought entries stay in the list but are disabled and drawn gray.
                info.setSlotEnable(!list[i].hasbuy);
                info.col.color = list[i].hasbuy ? graycol : Color.white;
            }
            info.onClick = OnSlotClick;
            info.dataID = itemid;
            // Two rows filled column by column: i=3 gives x=1*220+77=297 and y=1*-184+90=-94, so
            // the second column's lower slot.
            info.transform.localPosition = new Vector3(i / 2 * 220 + 77, i % 2 * -184 + 90, 0);
        }
        notifyObj(list.Count, false, 0);
        //重定薪资料位置
        sysscroll.ResetPosition();
    }

    /// <summary>
    /// Requires the clicked slot's entry to have a price. If the item id is missing from item_dict,
    /// the detail window still opens, but its contents and buy_flg are left as before.
    /// </summary>
    public void OnSlotClick(int slotid, object dataid) {

        focusidx = slotid;
        int itemid = (int)dataid;
        if (ConfigManager.item_dict.ContainsKey(itemid)) {
            veldarex.ITEM lis = ConfigManager.item_dict[itemid];
            shop.giteminshop sitem = shop_items[focusidx];
            // Each check overwrites buy_flg only when the held count of that price item is below
            // the price; for example, holding 50 of item 2 with a price of 80 sets buy_flg to 2.
            buy_flg = 0;
            //夺宝令
            if (sitem.itemprice.itemid == 1) {
                int can_get_num = ui_info_manager.instance.getItemNum(1);
                if (can_get_num < sitem.itemprice.itemcount)
                    buy_flg = 1;
            }
            //爵位
            if (sitem.itemprice.itemid == 2) {
                int can_get_num = ui_info_manager.instance.getItemNum(2);
                if (can_get_num < sitem.itemprice.itemcount)
                    buy_flg = 2;
            }
            //荣誉
            if (sitem.itemprice.itemid == 3) {
                int can_get_num = ui_info_manager.instance.getItemNum(3);
                if (can_get_num < sitem.itemprice.itemcount)
                    buy_flg = 3;
            }
            //神器石
            if (sitem.itemprice.itemid == 4) {
                int can_get_num = ui_info_manager.instance.getItemNum(4);
                if (can_get_num < sitem.itemprice.itemcount)
                    buy_flg = 4;
            }


            info_slot.setItemSprite(lis.id, true);
            info_slot.label.text = lis.name;
            // Template strings 38 and 39 have their "x" replaced with the held count and the
            // amount sold.
            int num = ui_info_manager.instance.getItemNum(lis.id);
            info_slot.num.text = ui_info_manager.instance.stringList[38].Replace("x", num.ToString());
            info_slot.bindlabel.text = ui_info_manager.instance.getEquipInfo(lis.id);
            info_slot.uplabel.text = sitem.itemprice.itemcount.ToString();
            string str = ui_info_manager.instance.getCostType(sitem.itemprice.itemid);
            info_slot.bindsp.spriteName = str;
            info_slot.coollabel.text = ui_info_manager.instance.stringList[39].Replace("x", sitem.item.itemcount.ToString());
        }
        detailwindow.SetActive(true);

    }

    public void setPage(int num) {
        shop_type = num;
        setActive(true);
        UImain.instance.setHead(false);
    }

    /// <summary>
    /// Returns early when this toggle is not checked, so only the tab being switched on updates the
    /// money type and sends the request.
    /// </summary>
    public void page0Click() {
        if (!toggleList[0].value) {
            return;
        }
        UImain.instance.showMoneyType(0);
        shop_type = 0;
        shop.shopinforeq send_msg = new shop.shopinforeq();
        send_msg.roleid = GameInfo.id;
        send_msg.shoptype = 0;
        send_msg.operatetype = 0;
        // operatetype 0 requests the listing, unlike the refresh path, which sends 1.
        Net.SendRequest(4119, GameInfo.id, send_msg, GameInfo.serverid);


    }

    public void page1Click() {
        if (!toggleList[1].value) {
            return;
        }
        UImain.instance.showMoneyType(1);
        shop_type = 1;
        shop.shopinforeq send_msg = new shop.shopinforeq();
        send_msg.roleid = GameInfo.id;
        send_msg.shoptype = 1;
        send_msg.operatetype = 0;
        Net.SendRequest(4119, GameInfo.id, send_msg, GameInfo.serverid);

    }

    public void page2Click() {
        if (!toggleList[2].value) {
            return;
        }
        UImain.instance.showMoneyType(2);
        shop_type = 2;
        shop.shopinforeq send_msg = new shop.shopinforeq();
        send_msg.roleid = GameInfo.id;
        send_msg.shoptype = 2;
        send_msg.operatetype = 0;
        Net.SendRequest(4119, GameInfo.id, send_msg, GameInfo.serverid);
    }

    public void page3Click() {
        if (!toggleList[3].value) {
            return;
        }
        UImain.instance.showMoneyType(3);
        shop_type = 3;
        shop.shopinforeq send_msg = new shop.shopinforeq();
        send_msg.roleid = GameInfo.id;
        send_msg.shoptype = 3;
        send_msg.operatetype = 0;
        Net.SendRequest(4119, GameInfo.id, send_msg, GameInfo.serverid);
    }

    public void page4Click() {
        if (!toggleList[4].value) {
            return;
        }
        UImain.instance.showMoneyType(4);
        shop_type = 4;
        shop.shopinforeq send_msg = new shop.shopinforeq();
        send_msg.roleid = GameInfo.id;
        send_msg.shoptype = 4;
        send_msg.operatetype = 0;
        Net.SendRequest(4119, GameInfo.id, send_msg, GameInfo.serverid);
    }
    //刷新
    public void refreshClick() {
        // Only opens the confirmation box; the cost is read again in _refreshClick when OK is
        // pressed.
        int cost_num = ConfigManager.common_dict["shop_refresh_cost"][shop_type];
        UIClickBox.instance.onOKClick = _refreshClick;
        UIClickBox.instance.setText(ui_info_manager.instance.stringList[37].Replace("x", cost_num.ToString()));
    }
    //刷新
    public void _refreshClick() {
        // Affordability is checked against item 1 for every shop type. If the balance is too low,
        // the OK button is rerouted to the pay action and no request is sent.
        int cost_num = ConfigManager.common_dict["shop_refresh_cost"][shop_type];
        int can_get_num = ui_info_manager.instance.getItemNum(1);
        if (can_get_num < cost_num) {
            UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
            UIClickBox.instance.setText(ui_info_manager.instance.stringList[190]);
            return;
        }

        shop.shopinforeq send_msg = new shop.shopinforeq();
        send_msg.roleid = GameInfo.id;
        send_msg.shoptype = shop_type;
        send_msg.operatetype = 1;
        Net.SendRequest(4119, GameInfo.id, send_msg, GameInfo.serverid);
    }

    public void window_closeClick() {
        detailwindow.SetActive(false);
    }

    //购买
    public void window_buyClick() {

        // Blocks the buy when OnSlotClick found the balance too low, and shows the lacking item's
        // name with message 146.
        if (buy_flg > 0) {
            string str = ConfigManager.item_dict[buy_flg].name;
            UIMessage.instance.setText(str + ui_info_manager.instance.stringList[146]);
            return;
        }
        detailwindow.SetActive(false);
        shop.shopbuyitemreq send_msg = new shop.shopbuyitemreq();
        send_msg.roleid = GameInfo.id;
        send_msg.shoptype = shop_type;
        // focusidx is the slot index, which equals the entry's position in shop_items.
        send_msg.itemindex = focusidx;
        Net.SendRequest(4120, GameInfo.id, send_msg, GameInfo.serverid);

    }

    /// <summary>
    /// With isactive true, returns slot i, cloning objList[0] when the pool is short and switching
    /// the slot on. With it false, hides every slot from i onward and returns slot i, or null when
    /// i is past the end.
    /// </summary>
    public UIcommSlot notifyObj(int i, bool isactive, int stypeid) {

        if (isactive) {
            if (i >= objList.Count) {

                // Clones are parented to the grid and reset to zero position and unit scale;
                // setShopInfo overwrites the position afterwards.
                var current = Instantiate(objList[0]) as UIcommSlot;
                current.name = "slot" + objList.Count.ToString();
                current.gameObject.transform.parent = ugrid.transform;
                current.gameObject.transform.localPosition = Vector3.zero;
                current.gameObject.transform.localScale = Vector3.one;
                current.slotid = i;
                objList.Add(current);
            }
            if (!objList[i].gameObject.activeSelf) {
                objList[i].gameObject.SetActive(true);
            }

            objList[i].onClick = OnSlotClick;
            objList[i].dataID = stypeid;
            return objList[i];
        }



        if (i < objList.Count) {
            for (int itr = i; itr < objList.Count; itr++) {
                if (objList[itr].gameObject.activeSelf) {
                    objList[itr].gameObject.SetActive(false);
                }
            }
        }
        else {
            return null;
        }
        return objList[i];
    }

}
