/*
 * A pop-up whose content scales in and out with a tween. setInfo shows it and calls
 * UIMap.sendfunc, and its buttons hand the result back to UIMap. activeFlg blocks windowOff from
 * hiding it until ok or cancel plays the tween forward again.
 */
using UnityEngine;

public class UIHiddenWindow : MonoBehaviour
{
	public static UIHiddenWindow instance;

	public TweenScale tsTween;

	public UISprite bk;

	private bool activeFlg = true;

	private void Awake()
	{
		instance = this;
	}

	public void setActive(bool flg)
	{
		gameObject.SetActive(flg);
	}

	public void setInfo()
	{
		activeFlg = false;
		bk.enabled = true;
		tsTween.gameObject.SetActive(true);
		tsTween.PlayReverse();
		UIMap.instance.sendfunc();
	}
	public void okClick()
	{
		activeFlg = true;
		tsTween.PlayForward();
		UITeam.instance.setActive(false);
		UIItemShow.instance.setActive(false);
		UIMap.instance.hiddenClick();
	}
	public void hidden_closeClick()
	{
		UIMap.instance.hidden_closeClick();
	}
	public void cancelClick()
	{
		activeFlg = true;
		tsTween.PlayForward();
	}
	public void windowOff()
	{
		// While setInfo's reverse play is showing, activeFlg is false, so the backdrop and tween
		// object stay visible.
		if (!activeFlg)
		{
			return;
		}
		bk.enabled = false;
		tsTween.gameObject.SetActive(false);
	}
}
