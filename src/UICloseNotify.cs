/*
 * Closes parent when clicked: without a UIPanel, parent is hidden at once. With a panel, Update
 * lowers the panel's alpha by six per unscaled second, about a sixth of a second from full, then
 * hides parent and restores alpha 1 so it shows fully when reopened.
 */
using UnityEngine;

public class UICloseNotify : MonoBehaviour {
	public GameObject parent;
	
	private UIPanel myup;
	private bool close_flg;
	// Use this for initialization
	void Start () {
		myup = parent.GetComponent<UIPanel>();	
	}
	
	public void OnClick () {
		if(parent != null){
			if(myup == null){
				parent.SetActive(false);
			}else{
				close_flg =true;
			}
		}
	}
	
	void Update(){
		if(parent != null && close_flg ){
			if(myup != null){
				myup.alpha -= Time.unscaledDeltaTime*6;
				if(myup.alpha <= 0){
					parent.SetActive(false);
					close_flg = false;
					myup.alpha = 1;
				}
			}
		}
	}
}
