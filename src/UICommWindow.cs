/*
 * Fills one of three popup panels (team level-up, hero stage-up, hero star-up) from config and
 * hero data, then shows it by playing its scale tween in reverse. windowList and tsTweens share
 * the panel index 0–2. Only one panel is open at a time: setwindow closes any open one first, and
 * closeClick plays the tween forward and hooks tsTweensFins so the panel is deactivated when it
 * finishes shrinking. onOKClick fires once on close, and only after a team level-up panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class UICommWindow : MonoBehaviour {

	public delegate void onClick();

	public static UICommWindow instance;

	public List<UIcommSlot> windowList = new List<UIcommSlot>();
	public List<TweenScale> tsTweens;
	public UISprite bk;
	private bool activeFlg = false;

	//star
	private UIcommSlot us0, us1;

	public onClick onOKClick = null;
	/// <summary>
	/// Marks the open panel as a team level-up, so that closeClick runs onOKClick.
	/// </summary>
	bool level_flg = false;


	private int focustype = -1;


	void Awake(){
		// The star panel's before and after slots sit on windowList[2]'s bk and icon objects, and
		// each gets five stars here once.
		us0 = windowList[2].bk.GetComponent<UIcommSlot>();
		us1 = windowList[2].icon.GetComponent<UIcommSlot>();
		us0.addStar(5, -4, false);
		us1.addStar(5, -4, false);
		foreach(TweenScale tw in tsTweens){
			// Each tween starts hooked to tsTweensFins, so a forward play that finishes hides its
			// panel.
			tw.eventReceiver = this.gameObject;
			tw.callWhenFinished = "tsTweensFins";
		}
		instance = this;
	}

	public void TeamLevelUp(int blevel, int nlevel){
		NGUITools.PlaySound(ui_info_manager.instance.audioList[0]);
		int oe = ConfigManager.energy_dict[blevel].energymaxcount;
		int ne = ConfigManager.energy_dict[nlevel].energymaxcount;
		string fname = ui_info_manager.instance.getOpenSysName(nlevel);
		// Labels and values are built as matching newline-separated columns: old level, old energy
		// cap and old level against their new values, then the unlocked system name with no value.
		string nname = ui_info_manager.instance.stringList[94] + blevel.ToString() + "\n";
		nname += ui_info_manager.instance.stringList[95] + oe.ToString() + "\n";
		nname += ui_info_manager.instance.stringList[96] + blevel.ToString() + "\n";
		nname += ui_info_manager.instance.stringList[97] + fname;
		string nnum = nlevel.ToString() + "\n";
		nnum += ne.ToString() + "\n";
		nnum += nlevel.ToString() + "\n";
		windowList[0].label.text = nname;
		windowList[0].num.text = nnum;
		setwindow(0);
		// Set after setwindow, whose closing of a panel still open would otherwise take it.
		level_flg = true;
	}

	public void stageUp(int id, int stage){
		NGUITools.PlaySound(ui_info_manager.instance.audioList[0]);
		int index = -1;
		List<int> sts = ConfigManager.common_dict["skill_open_stage"];
		// Only a stage equal to entry 1, 2 or 3 of skill_open_stage selects that skill slot. Any
		// other stage leaves -1 and hides the skill area. Entry 0 is never compared.
		if(stage == sts[1]){
			index = 1;
		}
		else if(stage == sts[2]){
			index = 2;
		}
		else if(stage == sts[3]){
			index = 3;
		}
		hero_info hi = ui_info_manager.instance.hero_InfoList[id];
		int oldgs = ui_info_manager.instance.getHeroGs(hi.server);
		// When no skill unlocks, the new value equals the old one.
		int newgs = (index == -1?0:4)+oldgs;
		// Padding is five spaces plus two per digit short of 12. For example, 150 and 154 give 6
		// digits, so 17 spaces. At 12 or more digits, only the five remain.
		int gst = oldgs.ToString().Length+newgs.ToString().Length;
		string empstr = "     ";
		for(int i = 0;i < 12-gst;i++){
			empstr += "  ";
		}
		windowList[1].label.text = ui_info_manager.instance.stringList[15]+oldgs.ToString()+empstr+newgs.ToString();
		// Stage 1 gives heroframe_0 for both sprites, and stage 5 gives heroframe_3 and
		// heroframe_4.
		int colstage = Mathf.Max(stage-2, 0);
		windowList[1].col.spriteName = "heroframe_"+colstage.ToString();
		windowList[1].bindsp.spriteName = "heroframe_"+(stage-1).ToString();
		windowList[1].highLight.spriteName = hi.info.icon;
		windowList[1].coolDown.spriteName = hi.info.icon;
		if(index != -1){
			windowList[1].bk.enabled = true;
			windowList[1].icon.enabled = true;
			mud.combat.SkillConfig sc = mud.combat.SkillConfigManager.GetSkillConfig(hi.info.skill[index]);
			if(sc != null){
				windowList[1].icon.spriteName = sc.icon;
				windowList[1].bindlabel.text = sc.name;
				string txt = sc.info;
				foreach(int i in sc.modifiers){
					float val = Mathf.Abs(mud.combat.CombatReflection.Reflect(i, 1).value);
					// Each modifier's absolute value, shown with no decimals, replaces the next
					// "@" in order. Modifiers left over once no "@" remains change nothing.
					int ind = txt.IndexOf("@");
					if(ind != -1){
						txt = txt.Substring(0, ind)+val.ToString("f0")+txt.Substring(ind+1, txt.Length-ind-1);
					}
				}
				windowList[1].num.text = txt;
			}
		}
		else{
			windowList[1].bk.enabled = false;
			windowList[1].icon.enabled = false;
			windowList[1].num.text = string.Empty;
			windowList[1].bindlabel.text = string.Empty;
		}
		setwindow(1);
	}

	public void starUp(int heroid, int star){
		NGUITools.PlaySound(ui_info_manager.instance.audioList[0]);
		hero_info hi = ui_info_manager.instance.hero_InfoList[heroid];
		veldarex.ATTR attr = ConfigManager.attr_dict[hi.info.attrid];
		// The left column uses (6-star), the right (5-star), both times 1+0.25 per level. For star
		// 3 at level 4: 0.85*2 = 1.7 and 0.9*2 = 1.8.
		float hprate = (1-(6-star)*0.05f)*(1+0.25f*hi.level);
		float herate = (1-(5-star)*0.05f)*(1+0.25f*hi.level);
		Dictionary<int, veldarex.EQUIPATTR.attrinfo> dinfos = ui_info_manager.instance.getHeroStageAttr(hi.server);
		float hphp = 0, hpat = 0, hpmi = 0, hpdf = 0, hpmd = 0;
		// Stage bonuses under these keys are added flat to both columns. Absent keys add 0.
		if(dinfos.ContainsKey(5)){
			hphp = dinfos[5].value;
			dinfos.Remove(5);
		}
		if(dinfos.ContainsKey(10)){
			hpat = dinfos[10].value;
			dinfos.Remove(10);
		}
		if(dinfos.ContainsKey(17)){
			hpmi = dinfos[17].value;
			dinfos.Remove(17);
		}
		if(dinfos.ContainsKey(11)){
			hpdf = dinfos[11].value;
			dinfos.Remove(11);
		}
		if(dinfos.ContainsKey(18)){
			hpmd = dinfos[18].value;
			dinfos.Remove(18);
		}
		string nname = ui_info_manager.instance.stringList[392]+":"+(attr.hp*hprate+hphp).ToString("f0")+"\n";
		nname += ui_info_manager.instance.stringList[398]+":"+(attr.attack*hprate+hpat).ToString("f0")+"\n";
		nname += ui_info_manager.instance.stringList[399]+":"+(attr.def*hprate+hpdf).ToString("f0")+"\n";
		nname += ui_info_manager.instance.stringList[405]+":"+(attr.mgi*hprate+hpmi).ToString("f0")+"\n";
		nname += ui_info_manager.instance.stringList[406]+":"+(attr.mgidef*hprate+hpmd).ToString("f0")+"\n";
		string nnum = (attr.hp*herate+hphp).ToString("f0")+"\n";
		nnum += (attr.attack*herate+hpat).ToString("f0")+"\n";
		nnum += (attr.def*herate+hpdf).ToString("f0")+"\n";
		nnum += (attr.mgi*herate+hpmi).ToString("f0")+"\n";
		nnum += (attr.mgidef*herate+hpmd).ToString("f0")+"\n";
		windowList[2].label.text = nname;
		windowList[2].num.text = nnum;
		int hst = ui_info_manager.instance.hero_InfoList[heroid].server.herostage;
		// us0 shows the previous star count and us1 the new one.
		us0.setStarNum(star-1);
		us0.setHeroSprite(heroid);
		us0.setHeroCol(hst);
		us1.setStarNum(star);
		us1.setHeroSprite(heroid);
		us1.setHeroCol(hst);
		setwindow(2);
	}

	public void setwindow(int num){
		// Closing the open panel also clears level_flg and may run onOKClick.
		if(activeFlg){
			closeClick();
		}
		focustype = num;
		activeFlg = true;
		bk.enabled = true;
		tsTweens[focustype].gameObject.SetActive(true);
		tsTweens[focustype].PlayReverse();
		// Unhooked so the finished opening play does not deactivate the panel.
		tsTweens[focustype].eventReceiver = null;
		tsTweens[focustype].callWhenFinished = string.Empty;
	}

	public void closeClick(){
		activeFlg = false;
		tsTweens[focustype].PlayForward();
		bk.enabled = false;
		tsTweens[focustype].eventReceiver = this.gameObject;
		tsTweens[focustype].callWhenFinished = "tsTweensFins";
		// The callback runs once and is cleared. Closing a panel other than a level-up leaves it
		// set.
		if(level_flg && onOKClick != null){
			onOKClick();
			onOKClick = null;
		}
		level_flg = false;
	}

	/// <summary>
	/// Reached by name through callWhenFinished when a tween ends.
	/// </summary>
	public void tsTweensFins(TweenScale caller){
		caller.gameObject.SetActive(false);
	}
}
