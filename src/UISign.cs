/*
 * Switches a window between pages, keeping only the last opened page visible. The first time the
 * window is shown it opens page 0, which also asks UICheckin for its data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISign : MonoBehaviour {
    static public UISign instance;
    public List<GameObject> pages = new List<GameObject>();
    private bool init = false;
    private GameObject lastpage;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        setActive(false);
    }

    public void setActive(bool flg) {
        base.gameObject.SetActive(flg);
        ui_info_manager.instance.windowNotify(base.gameObject, flg);
        // The init flag makes the default page open only on the first show; later shows keep
        // whichever page was last chosen.
        if (flg && !init) {

            button0Click();
            init = true;
        }
    }

    public void activeOff() {
        setActive(false);
    }

    //每日签到
    public void button0Click() {

        // Hides the previously shown page before switching, so pages never overlap.
        if (lastpage != null) {
            lastpage.SetActive(false);
        }

        lastpage = pages[0];
        pages[0].SetActive(true);

        //签到页面
        UICheckin.instance.reqInfo();
    }
    //vip礼包
    public void button1Click() {

        if (lastpage != null) {
            lastpage.SetActive(false);
        }

        lastpage = pages[1];
        pages[1].SetActive(true);
    }
}
