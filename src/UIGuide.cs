/*
 * Tutorial guide overlay. setGuide starts a guide type by resetting its step counter and showing
 * the first dialog line with a spawned character model; for building guides it also moves the
 * camera and pins an arrow above that building, which Update keeps following. Other screens report
 * progress through finishSub and place a hand sprite with setTouchPos or setTouchTrans, both
 * ignored unless type and step match. Background clicks end the dialog once enableEnd fires a
 * second after the text appears. endGuide finishes the guide only after its last step and then
 * reports it to the server.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using guide;
using mud;
using mud.utility;

public class UIGuide : MonoBehaviour
{
    public static UIGuide instance;
    public TweenPosition tp;
    public TypewriterEffect textlabel;
    public GameObject arrow;
    public UIcommSlot bkslot;
    public UITexture touch_sp;
    /// <summary>
    /// Current step of the active guide; end_sub is the last step index, one less than the guide's
    /// entry count.
    /// </summary>
    public int sub_type=0;
    public int end_sub=0; 
    private Transform focus_go;
    public sys_type focus_type = sys_type.none;

    private bool isactive = true;
    /// <summary>
    /// Blocks background clicks until enableEnd runs one second after each dialog line.
    /// </summary>
    private bool canend = false;
    /// <summary>
    /// Height added above the building's ui_Gwadian child when placing the arrow; buildings without
    /// that child use 44 above their own position.
    /// </summary>
    private int jinatou_posy = 17;
    public delegate void onClick();
    /// <summary>
    /// One-shot callback run on the next accepted background click, then cleared.
    /// </summary>
    public onClick onEndClick;

    public GameObject obj;

    void Awake()
    {
        bkslot.onClick = bkClick;
        instance = this;

    }

    public void bkClick(int slotid, object dataid)
    {
        if (!canend) return;
        endText();
        if (onEndClick != null)
        {
            onEndClick(); onEndClick = null;
        }
    }

    void Start()
    {
        // Computes from.x with the UI scaled to a 640-unit screen height: a 1136x640 screen gives
        // -568 - 306 = -874.
        float inpanel = Screen.height / 640.0f;

        tp.from.x = -(Screen.width * 0.5f / inpanel) - 306f;
        setActive(false);
    }

    public void setActive(bool flg)
    {
        isactive = flg;
        // Turning off hides the arrow; either way the hand sprite and the background are hidden,
        // so callers show them again afterwards.
        if (!flg) arrow.SetActive(false);
        touch_sp.enabled = false;
        bkslot.bk.enabled = false;
    }

	//设置当前指引类型并且显示对话
    public void setGuide(sys_type type)
    {
        // Repeating the current guide while it is active does nothing; once endGuide has cleared
        // isactive the same type restarts from step 0.
        if (focus_type == type && isactive) return;
        focus_type = type;
        sub_type = 0;
        setActive(true);
        GameObject go = null;
        end_sub = ConfigManager.guide_dict[(int)type].Count - 1;
        Debuger.LogError("starguide:" + type + " endsub:" + end_sub);
        // showText reads sub_type, so it must be reset to 0 before this call.
        showText((int)type);
        switch (type)
        {
            case sys_type.altar:
                UIHall.instance.setTopButton(false);
                break;
            case sys_type.fuben:
                go = HomeManager.MoveCameraToBuild("Home_CuanSongMen_001a", true);
                break;
            case sys_type.elitefuben:
                go = HomeManager.MoveCameraToBuild("Home_CuanSongMen_001a", true);
                break;
            case sys_type.arena:
                go = HomeManager.MoveCameraToBuild("Home_JingJiChang_001a", true);
                break;
            case sys_type.expedition:
                go = HomeManager.MoveCameraToBuild("Home_YuanZheng_001a", true);
                break;
            case sys_type.pub:
                go = HomeManager.MoveCameraToBuild("Home_JiuGuan_001a", true);
                break;
            case sys_type.lvlupfuwen:
                break;
            case sys_type.mine:
                go = HomeManager.MoveCameraToBuild("Home_JinKuang_001a", true);
                break;
            case sys_type.fight:
                break;
        }
        // Buildings get the arrow pinned above them and tracked in Update; other types leave
        // focus_go as it was.
        if (go != null)
        {
            focus_go = go.transform;
            arrow.SetActive(true);
            Vector3 tv = go.transform.position;
            Transform tran = go.transform.FindChild("ui_Gwadian");
            if (tran != null)
            {
                tv = tran.position;
                tv.y = tv.y + jinatou_posy;
            }
            else
            {
                tv.y = tv.y + 44;
            }
            arrow.transform.position = tv;
            arrow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            arrow.transform.localScale = Vector3.one;
        }
    }

    public void setFocusGo(GameObject go)
    {
        focus_go = go.transform;
        arrow.SetActive(true);
    }

    void Update()
    {
        if (focus_go != null)
        {
            Vector3 tv =focus_go.transform.position;

            Transform tran =focus_go.transform.FindChild("ui_Gwadian");
            if (tran != null)
            {
                tv = tran.position;
                tv.y = tv.y + jinatou_posy;
            }
            else tv.y = tv.y + 44;
            arrow.transform.position = tv;
        }
        else
        {
            // Hides the arrow whenever there is no focus object.
            if (arrow.activeSelf) arrow.SetActive(false);
        }
    }

	//完成该指引步骤
    public void finishSub(sys_type type, int sub)
    {
        // Reports for another guide or an older step are ignored; a higher step jumps sub_type
        // straight to sub + 1.
        if (focus_type != type) return;
        if (sub < sub_type) return;
        if (!isactive)
            setActive(true);
        Debuger.LogError("finishSub:" + type + "  sub:" + sub);
        sub_type = sub + 1;

        string tmptext = string.Empty;
        if (ConfigManager.guide_dict[(int)type].Count > sub_type)
            tmptext = ConfigManager.guide_dict[(int)type][sub_type].text.Trim();

        // A missing next entry or one with only spaces closes the dialog, so showText only runs
        // when the next entry exists.
        if (string.IsNullOrEmpty(tmptext.Replace(" ", string.Empty)))
            endText();
        else
            showText((int)focus_type);

        // The altar screen is told the new step number.
        if (focus_type == sys_type.altar)
        {
            //祭坛
            UIAltar.instance.guideshow(sub_type);
        }
    }

    //设置鼠标图标的位置
    public void setTouchPos(sys_type type, int sub, Vector3 vp)
    {
        if (type != focus_type) return;
        if (sub_type != sub) return;
        Debuger.LogError("setTouchPos:" + type + " sub:" + sub_type);
        if (!touch_sp.enabled) touch_sp.enabled = true;
        touch_sp.transform.localPosition = vp;
    }

	//设置鼠标图标的位置和移动的位置
    public void setTouchTrans(sys_type type, int sub, Vector3 vp, Vector3 to, float stime = 1.0f)
    {
        if (type != focus_type) return;
        if (sub_type != sub) return;
        Debuger.LogError("setTouchTrans:" + type);
        // Stops the sprite's frame animation while it repeatedly slides from vp to the target over
        // stime seconds.
        touch_sp.GetComponent<UIAnimation>().stopPlay();
        if (!touch_sp.enabled) touch_sp.enabled = true;
        touch_sp.transform.localPosition = vp;
        TweenPosition tween = TweenPosition.Begin(touch_sp.gameObject, stime, to);
        tween.style = UITweener.Style.Loop;
        tween.PlayForward();
    }

    public void endTouchTrans()
    {
        TweenPosition tween = touch_sp.GetComponent<TweenPosition>();
        // Stops the looping slide, hides the sprite and restarts its frame animation.
        tween.enabled = false;
        touch_sp.enabled = false;
        touch_sp.GetComponent<UIAnimation>().Play(0.08f, 0, -1);
    }

    public void endTouch()
    {
        touch_sp.enabled = false;
    }

	//完成该指引
    public bool endGuide(sys_type type)
    {
        if (type == focus_type)
        {
            setActive(false);
            Debuger.LogError("endguide:" + type);
            endText();
            // Only a guide past its last step is finished: focus clears, the altar's top buttons
            // return, and message 4189 is sent unless the system is already in the open list.
            // Otherwise the step resets to 0 and false is returned.
            if (sub_type >= end_sub)
            {
                focus_type = sys_type.none;
                if (type == sys_type.altar)
                    UIHall.instance.setTopButton(true);

                if (!ui_info_manager.instance.sys_openList.Contains((int)type))
                {
                    handlerguidereq req = new handlerguidereq();
                    req.roleid = GameInfo.id;
                    req.guide = (int)type;
                    Net.SendRequest(4189, GameInfo.id, req, GameInfo.serverid);
                }
                
                Debuger.LogError("real endguide:" + sub_type + " end_sub:" + end_sub);
                return true;
            }
            sub_type = 0;
        }
        return false;
    }

    //显示对话
    public void showText(int fid)
    {
        string tUserName = ui_info_manager.instance.base_info.name;
        // @p in the configured text becomes the player's name, and a literal backslash-n becomes a
        // line break.
        string tGuideText = ConfigManager.guide_dict[fid][sub_type].text.Replace("@p", tUserName);
        tGuideText = tGuideText.Replace("\\n", "\n");
        string tModelName = ConfigManager.guide_dict[fid][sub_type].modelname;
        tp.PlayReverse();
        textlabel.setStart(tGuideText);
        StartCoroutine(init_model(tModelName));
        // Schedules enableEnd after one second; endText removes this listener so a closed dialog
        // is not re-enabled.
        ui_info_manager.instance.addTimeListen(enableEnd, 1f, true, false, null);
        canend = false;
        bkslot.bk.enabled = true;
        bkslot.icon.enabled = false;
     
    }

    public void enableEnd()
    {
        canend = true;
        bkslot.icon.enabled = true;
    }

    public void endText()
    {
        tp.PlayForward();
        if (obj != null)
            ResourceUtility.Despawn(obj.transform);
        obj = null;
        ui_info_manager.instance.removeTimeListen(enableEnd);
        bkslot.bk.enabled = false;
        bkslot.icon.enabled = false;
    }

    public IEnumerator init_model(string filename)
    {
        // Despawns the previous model, waits for the prefab to preload, then spawns it under the
        // tween's transform so it moves with the dialog panel.
        if (obj != null)
            ResourceUtility.Despawn(obj.transform);
        yield return StartCoroutine(ResourceUtility.Preload(filename));
        Transform tf = ResourceUtility.Spawn(filename);
        Debuger.LogError("tf: " + tf + " tp: " + tp);
        if(tf == null || tf.gameObject == null)
        {
            yield break;
        }
        tf.parent = tp.transform;
        // Puts the model on this window's layer so it is drawn along with the window.
        NGUITools.SetLayer(tf.gameObject, gameObject.layer);
        tf.localPosition = new Vector3(64f, -30f, 100f);
        tf.localRotation = Quaternion.Euler(new Vector3(0f, 160f, 0f));
        tf.localScale = new Vector3(45f, 45f, 45f);
        obj = tf.gameObject;
        if (obj != null)
        {
            obj.GetComponent<Animation>().playAutomatically = true;
            StartCoroutine(AnimationPlayIgnoreTimeScale.Play(obj.GetComponent<Animation>(), AnimationName.GetAnimationName("idle"), true, null));
        }
    }
}
