/*
 * Holds the settings window and copies four saved on/off preferences into its toggles. Each toggle
 * is on only when its PlayerPrefs key exists and stores 1; a missing key or any other value leaves
 * it off.
 */
using UnityEngine;
public class UISetting : MonoBehaviour
{
	public static UISetting instance;
	
	public UIToggle effectbutton;
	
	public UIToggle cleanbutton;

	public UIToggle soundbutton;

	public UIToggle soundeffectbutton;

	public UILabel versionlabel;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		this.setActive(false);
	}
	
	public void setActive(bool flg)
	{
		gameObject.SetActive (flg);
		ui_info_manager.instance.windowNotify (gameObject, flg);
	}

	public void closeClick()
    {
		this.setActive(false);
	}
	
	public void toggle0Click()
    {
	}
	
	public void toggle1Click()
    {
	}

	public void toggle2Click()
	{
	}

	public void toggle3Click()
	{
	}
	
	public void setToggle()
	{
		bool ismobile = false;
		if (PlayerPrefs.HasKey("set_quality"))
			ismobile = (PlayerPrefs.GetInt("set_quality")==1);
		this.effectbutton.value=ismobile;
		
		bool ischange = false;
		if (PlayerPrefs.HasKey("set_showplayer"))
			ischange = (PlayerPrefs.GetInt ("set_showplayer") == 1);
		this.cleanbutton.value = ischange;

		bool issound = false;
		if (PlayerPrefs.HasKey("set_sound"))
			issound = (PlayerPrefs.GetInt("set_sound")==1);
		this.soundbutton.value=issound;

		bool issoundeffect = false;
		if (PlayerPrefs.HasKey("set_soundeffect"))
			issoundeffect = (PlayerPrefs.GetInt("set_soundeffect")==1);
		this.soundeffectbutton.value=issoundeffect;
		
		// The four click handlers run after all values are set, in the same order as the toggles.
		this.toggle0Click ();
		this.toggle1Click ();

		this.toggle2Click ();
		this.toggle3Click ();
	}
}
