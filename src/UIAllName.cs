/*
 * Keeps name plates, health bars, target markers and floating damage numbers over world objects.
 * Awake prebuilds 20 plates into cachePoolList. addnamebar takes a plate from that pool, or makes
 * a new one, and keys it by role id in namebarList. cleanNamebar resets a plate and returns it to
 * the pool. Each frame Update projects every plate's target into the viewport through setPos.
 * damageText draws numbers from each plate's own label pool. realDestroy puts a label back when
 * its position tween finishes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One plate's widgets and state. offset shifts floating numbers, and hp_flg must be true for
/// setPos to show the plate. last_damtime and off_damcount stack hits that land close together.
/// </summary>
public class namebarInfo
{
    public Transform hud_ob;
    public UILabel nameLabel;
    public ulong id;
    public int teamid;
    public GameDefine.role_type type;
    public Transform target;
    public Vector3 offset;
    public UIProgressBar hpbar;
    public float last_damtime;
    public int off_damcount;

    public bool hp_flg;

    public UIAnimation animation_sp;

    /// <summary>
    /// labelPoolList holds idle damage labels ready for reuse; the plate keeps it while it sits in
    /// the cache pool.
    /// </summary>
    public List<UILabel> labelPoolList = new List<UILabel>();
    public List<UILabel> labelList = new List<UILabel>();
}

public class UIAllName : MonoBehaviour
{
    public static UIAllName instance;

    public GameObject namebar;
    public Dictionary<ulong, namebarInfo> namebarList = new Dictionary<ulong, namebarInfo>();

    public List<namebarInfo> cachePoolList = new List<namebarInfo>();

    public float flowtime = .8f;
    public float flowalphadelay = .4f;
    public float flowalphatime = .4f;
    public float flowposy = 160;

    public float delaytime = 2f;


    public UISprite paSp;

    public Color healthcol = Color.green;
    public Color damagecol = Color.red;
    public Color cricol = Color.red;

    public Color enemy_healthcol = Color.green;
    public Color enemy_damagecol = Color.red;
    public Color enemy_cricol = Color.red;


    void Awake() {
        instance = this;
		
		for (int i=0; i<20; ++i) {
			namebarInfo info = getNewInfo();
			cachePoolList.Add(info);
		}
    }

	/// <summary>
	/// The label, bar and animation are the first of each type found among the prefab's children,
	/// inactive ones included. The plate starts with hp_flg false, so setPos keeps it hidden until
	/// addnamebar sets it up.
	/// </summary>
	public namebarInfo getNewInfo()
	{
		GameObject ob = NGUITools.AddChild(gameObject, namebar);
		namebarInfo info = new namebarInfo();
		info.hud_ob = ob.transform;
		info.type = GameDefine.role_type.none;
		info.nameLabel = ob.GetComponentsInChildren<UILabel>(true)[0];
		info.hpbar = ob.GetComponentsInChildren<UIProgressBar>(true)[0];
		info.animation_sp = ob.GetComponentsInChildren<UIAnimation>(true)[0];
		info.animation_sp.gameObject.SetActive(false);
		info.hpbar.alpha = 0;
		info.hp_flg =false;
		info.hud_ob.name ="name";
		info.teamid = -1;
		return info;
	}

	/// <summary>
	/// Floating labels, all named with a "damage" prefix, have their tweens stopped and text
	/// cleared. The plate is hidden, unbound from its target and moved to the cache.
	/// </summary>
	public void cleanNamebar(ulong roleID)
	{
		if(namebarList.ContainsKey(roleID)){
			targetOff(roleID);
            UILabel[] labelList = namebarList[roleID].hud_ob.GetComponentsInChildren<UILabel>(true);

            foreach (UILabel ul in labelList)
            {
                if (ul.name.StartsWith("damage"))
                {
                    TweenPosition tp = ul.gameObject.GetComponent<TweenPosition>();
                    TweenAlpha ta = ul.gameObject.GetComponent<TweenAlpha>();

                    ul.name = "damageText";
                    tp.enabled = false;
                    ta.enabled = false;
                    ul.text = string.Empty;
                }
            }

            namebarList[roleID].id = 0;
            namebarList[roleID].hpbar.alpha = 0;

			namebarList[roleID].hp_flg =false;
			namebarList[roleID].target = null;

			namebarList[roleID].hud_ob.name ="name";

			namebarList[roleID].animation_sp.gameObject.SetActive(false);

			namebarList[roleID].hud_ob.gameObject.SetActive(false);
			// 把namebarList[roleID] 放到回收列表中
			cachePoolList.Add(namebarList[roleID]);
			namebarList.Remove(roleID);
		}
	}
	/// <summary>
	/// Keys are copied first because cleanNamebar removes entries, and changing a Dictionary while
	/// enumerating it throws.
	/// </summary>
	public void cleanAllNameBar()
	{
		List<ulong> removelist = new  List<ulong>();
		removelist.AddRange(namebarList.Keys);

		foreach(ulong roleid in removelist)
		{		
			cleanNamebar(roleid);
		}
	}
    /// <summary>
    /// Called by a label's TweenPosition when it finishes. It reads the role id that damageText
    /// stored on the label's listener and only returns the label to that plate's pool if the plate
    /// is still registered.
    /// </summary>
    public void realDestroy(UITweener caller){
        caller.GetComponent<UILabel>().text = string.Empty;

        UIEventListener l = UIEventListener.Get(caller.gameObject);

        ulong roleID = (ulong)l.parameter;


        if (namebarList.ContainsKey(roleID))
        {

            namebarList[roleID].labelPoolList.Add(caller.GetComponent<UILabel>());
        }

    }
    public void targetOff(ulong id) {
    }
    /// <summary>
    /// Shows and plays the marker animation, red when isEmy is false and green when it is true.
    /// </summary>
    public void setTarget(ulong id, bool isEmy) {

        if (!namebarList.ContainsKey(id))
        {
            return;
        } 
		
		if(!namebarList[id].animation_sp.gameObject.activeSelf)
			namebarList[id].animation_sp.gameObject.SetActive(true);
		namebarList[id].animation_sp.Play(0.08f,0,1);
		
		if(!isEmy)
			namebarList[id].animation_sp.GetComponent<UITexture>().color= Color.red;
		else
			namebarList[id].animation_sp.GetComponent<UITexture>().color= Color.green;
    }

    public void setHpEnable(ulong id, bool sflg)
    {
        if (!namebarList.ContainsKey(id))
        {
            return;
        }

        namebarList[id].hp_flg = sflg;
    }
    /// <summary>
    /// The cast to float avoids integer division, e.g. 250/1000 gives 0.25 instead of 0.
    /// </summary>
    public void setHp(ulong id, GameObject obj,int curhp, int maxhp) {

        if (!namebarList.ContainsKey(id))
        {
            return;
        }

        namebarList[id].hpbar.value = curhp / (float)maxhp;

        bool sflg = curhp == maxhp;

    }

    /// <summary>
    /// Does nothing for unknown ids or hidden plates. When the pool is empty, one label is cloned
    /// from the name label and given position and alpha tweens that call realDestroy. The first
    /// pooled label is then restarted, coloured, placed and taken out of the pool until its tween
    /// ends.
    /// </summary>
    public void damageText(ulong id, string num, bool isenemy, GameObject obj, float delay, bool isdamage,bool iscri)
    {
        if (!namebarList.ContainsKey(id))
        {
            return;
        }

		if(!namebarList[id].hud_ob.gameObject.activeSelf)
			return;
        int labelCount = namebarList[id].labelPoolList.Count;

        {
            if (labelCount == 0)
            {
                UILabel reuselabel = NGUITools.AddChild(namebarList[id].hud_ob.gameObject, namebarList[id].nameLabel.gameObject).GetComponent<UILabel>();

				reuselabel.gameObject.name = "damage"+id;

                reuselabel.depth += 1;
                reuselabel.fontSize = 32;

                TweenPosition tp = reuselabel.gameObject.AddComponent<TweenPosition>();
                TweenAlpha ta = reuselabel.gameObject.AddComponent<TweenAlpha>();


                tp.eventReceiver = gameObject;
                tp.callWhenFinished = "realDestroy";


                namebarList[id].labelPoolList.Add(reuselabel);
            }

            UILabel label = namebarList[id].labelPoolList[0];
            TweenPosition tcp = label.GetComponent<TweenPosition>();
            TweenAlpha tca = label.GetComponent<TweenAlpha>();
            TweenScale tcs = label.GetComponent<TweenScale>();
            tcp.ResetToBeginning();
            tca.ResetToBeginning();
            tcs.ResetToBeginning();

            Vector3 tpos = Vector3.zero;
            tpos += namebarList[id].offset;
            tpos.z = 0;

            // Hits within 0.1 s of the previous one step down 12 units each, so a third quick hit
            // sits at y-24. A slower hit resets the count.
            if(Time.time - namebarList[id].last_damtime <= .1f){
                namebarList[id].off_damcount ++;
                tpos.y -= namebarList[id].off_damcount * 12;
            }else{
                namebarList[id].off_damcount = 0;
            }


            // The colour depends on damage versus healing, then on isenemy, then for damage on
            // whether it is a critical hit.
            if(isdamage){
                if(!isenemy){
                    if(iscri){
                        label.color = cricol;   
                    }else{
                        label.color = damagecol;
                    }
                }else{
                    if(iscri){
                        label.color = enemy_cricol;   
                    }else{
                        label.color = enemy_damagecol;
                    }
                }
                setUITweer(tcp, tca, tcs, tpos, delaytime,iscri);
            }
            else{
                if(isenemy){
                    label.color = enemy_healthcol;     
                }else{
                    label.color = healthcol;
                }
                setUITweer(tcp, tca, tcs, tpos, delaytime, iscri);
            }
            label.transform.localPosition = tpos;
            label.text = num;



            UIEventListener l = UIEventListener.Get(label.gameObject);

            l.parameter = id;
			label.gameObject.name = "damage"+id;
            namebarList[id].labelPoolList.RemoveAt(0);

            namebarList[id].last_damtime =Time.time;
        }
    }


    /// <summary>
    /// With defaults and a delay of 2, the number rises 160 units over 0.4 s after 2 s. It fades
    /// from 1 to 0 starting at 2.4 s, and shrinks to 0.4 scale from 1, or 1.5 on a crit, over 0.2
    /// s.
    /// </summary>
    public void setUITweer(TweenPosition tp, TweenAlpha tc,TweenScale ts, Vector3 vpos,float delay,bool iscri)
    {
        float off = 0;
        tp.duration = flowalphatime;
        tp.from = new Vector3(vpos.x, vpos.y+off, 0);
        tp.to = new Vector3(vpos.x, vpos.y + flowposy, 0);

        tp.delay = delay;

        tc.delay = flowalphadelay + delay;
        tc.duration = flowalphatime;
        tc.from = 1f;
        tc.to = 0f;

        ts.to =new Vector3(.4f,.4f,1);
        if(iscri){
            ts.from = new Vector3(1.5f,1.5f,1.5f);
        }else{
            ts.from = new Vector3(1f,1f,1f);
        }
        ts.duration = flowalphadelay/2;

        ts.PlayForward();
        tp.PlayForward();
        tc.PlayForward();
        

    }

    /// <summary>
    /// Same rise and fade as setUITweer but with no scale tween, and the rise takes twice
    /// flowalphatime.
    /// </summary>
    public void setUIStateTweer(TweenPosition tp, TweenAlpha tc, Vector3 vpos, float delay)
    {
        tp.duration = flowalphatime* 2;
        tp.from = new Vector3(vpos.x, vpos.y, 0);
        tp.to = new Vector3(vpos.x, vpos.y + flowposy, 0);

        tp.delay = delay;

        tc.delay = flowalphadelay + delay;
        tc.duration = flowalphatime;
        tc.from = 1;
        tc.to = 0;

        tp.PlayForward();
        tc.PlayForward();

    }

    /// <summary>
    /// An existing plate for the role is reused. Otherwise the cache is tried before building a new
    /// one. obj.transform is read before sgo is checked, so obj must not be null; sgo overrides it
    /// as the anchor when given.
    /// </summary>
    public void addnamebar(ulong roleID,bool isemy, string sname, int teamid,GameObject obj, Transform sgo) {

        namebarInfo info ;
		if (namebarList.ContainsKey(roleID))
		{
			info = namebarList[roleID];
		}
		else
		{
			if(cachePoolList.Count > 0)
			{
				info = cachePoolList[0];
				cachePoolList.RemoveAt(0);
			}
			else
			{
				info = getNewInfo();
			}
			namebarList.Add(roleID,info);
		}

        // Friendly bars are yellow-green (0.5,1,0) and enemy bars an orange-red.
        Color progressColor = new Color(0.5f,1f,0f);

        if (isemy)
        {
            progressColor = new Color(1f, 0.305882353f, 0.149019608f);
        }

        info.hpbar.foregroundWidget.color = progressColor;

        info.id = roleID;
        info.hud_ob.name = "name"+roleID.ToString();
        info.target = obj.transform;

        info.teamid = teamid;


        info.nameLabel.text = sname;
        info.hpbar.alpha = 1;
        info.hpbar.value = 1;
        info.hp_flg =true;
        if(sgo!= null)
            info.target = sgo;
        else{
            Debuger.LogError("ui name pos not find!!!!!! call tb");
            info.target = obj.transform;
        }

        // Placing it now puts the plate in the right spot this frame rather than at its old
        // location.
        setPos(info);
    }

    public void showFps(string st){
        fps_label.text = "FPS:"+st;
    }
    float updateInterval = 0.5f;

    float lastTime = 0;
    int offcount = 0; 

    float lastInterval;
    float fps;
    float now;
    int frames;
    public UILabel fps_label;
    /// <summary>
    /// setPos never adds or removes keys, so enumerating namebarList directly is allowed here.
    /// </summary>
    void Update()
    {
        foreach (ulong id in namebarList.Keys)
        {
            namebarInfo ni = namebarList[id];

            if (ni.hud_ob == null)
            {
                continue;
            }

            if (ni.target == null)
            {
                continue;
            }

            setPos(ni);
        }
    }

    public void setPos(namebarInfo go)
    {
        Vector3 targetPos = go.target.position;

        Vector3 ViewPos = Camera.main.WorldToViewportPoint(targetPos);

        // A plate shows only when its anchor is in front of a perspective camera, or the camera is
        // orthographic, and strictly inside the 0..1 viewport. A hidden hp_flg forces it off.
        // (0.5,0.5,10) shows; (1.2,0.5,10) does not.
        bool sflg = ((Camera.main.isOrthoGraphic || ViewPos.z > 0) && (ViewPos.x > 0 && ViewPos.x < 1 && ViewPos.y > 0 && ViewPos.y < 1));

        if (sflg && !go.hp_flg)
        {
            sflg = false;
        }

        if (go.hud_ob.gameObject.activeSelf != sflg)
        {
            go.hud_ob.gameObject.SetActive(sflg);
        }

        if (sflg)
        {
            // The main camera's viewport point is mapped through the UI camera, then the local z
            // is zeroed so the plate stays on the UI plane.
            go.hud_ob.transform.position = UICamera.currentCamera.ViewportToWorldPoint(ViewPos);

            ViewPos = go.hud_ob.transform.localPosition;
            ViewPos.z = 0;

            go.hud_ob.transform.localPosition = ViewPos;
        }

    }

}
