/*
 * A shared confirm dialog: setText shows a message, and OK hides it and then runs onOKClick.
 * Cancel runs onCancelClick, hides the dialog and clears both callbacks, while OK leaves them set.
 */
using UnityEngine;

public class UIClickBox : MonoBehaviour {
	public static UIClickBox instance;
	public delegate void onClick();
	public onClick onOKClick;
	public onClick onCancelClick;
	
	public UILabel ulabel;
	public UIMixButton okbutton;
	void Awake () {
		instance = this;
		setActive(false);
	}
	
	public void setActive(bool flg){
		gameObject.SetActive(flg);
	}
	
	public void setText(string stext){
		ulabel.text = stext;
		setActive(true);
	}
	
	public void okClick(){
		setActive(false);
		if(onOKClick != null){
			onOKClick();
		}
	}
	
	public void cancelClick(){
		if(onCancelClick != null){
			onCancelClick();
		}
		setActive(false);
		clean();
	}
	
	public void clean(){
		onOKClick = null;
		onCancelClick = null;
	}
}
