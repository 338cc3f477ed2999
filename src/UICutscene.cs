/*
 * Plays a cutscene. show slides both bars in with reversed tweens and types stringList entries 460
 * to 464, one every play_speed via a timed listener. end slides the bars out and stops the
 * sequence.
 */
using UnityEngine;

public class UICutscene : MonoBehaviour {

	public static UICutscene instance;
	
	public TweenPosition top_tp;
	public TweenPosition bottom_tp;
	public TypewriterEffect dialog;
	public UISprite bk;

	private	int text_num = 0;
	public int play_speed = 7;

	void Awake(){
		instance = this;
		bk.enabled = false;
	}

	public void show(){
		text_num = 0;
		top_tp.PlayReverse();
		bottom_tp.PlayReverse();
		bk.enabled = true;
		showText();
	}

	public void end(){
		// Setting text_num past 4 makes any pending showText return without rescheduling.
		text_num = 5;
		dialog.mLabel.text = string.Empty;
		top_tp.PlayForward();
		bottom_tp.PlayForward();
		bk.enabled = false;
	}

	public void showText(){
		if(text_num>4){
			return;
		}
		string sst = ui_info_manager.instance.stringList[460+text_num];
		dialog.setStart(sst);
		text_num++;
		ui_info_manager.instance.addTimeListen(showText, play_speed, true);
	}
}
