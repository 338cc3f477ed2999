/*
 * Pop-up number picker. setNum stores a value and its range, fills the label and slider, and shows
 * the window. Moving the slider calls valueChange, which maps the 0–1 position into the range. OK
 * or Cancel passes the current number to its callback and then hides the window. While the window
 * is shown it listens for presses elsewhere and closes itself when one lands outside it.
 */
using UnityEngine;

public class UICount : MonoBehaviour 
{
    public static UICount instance;
	private int curNum;
	private int minNum;
	private int maxNum;

	public UISlider slider;
	public UILabel numlabel;
	
	public delegate void onClick(int num);
	public onClick onOKClick;
	public onClick onCancelClick;

	void Awake()
	{
        // Awake makes this the static instance and starts the window hidden, so a second UICount
        // replaces the first.
        instance = this;
		setActive (false);
	}

	public void setActive(bool flg)
	{
		this.gameObject.SetActive (flg);
		if(flg)
		{
            // Removing the handler before adding it keeps a single subscription when
            // setActive(true) is called more than once.
            UICamera.onPressOff -= offWindow;
            UICamera.onPressOff += offWindow;
		}
		else
		{
            UICamera.onPressOff -= offWindow;
		}
	}

	private void OnDestroy()
	{
		UICamera.onPressOff -= offWindow;
	}

	public void offWindow()
	{
		// A press on this window or any of its children keeps it open; any other press closes it.
		if(UICamera.currentTouch.pressed != null && UICamera.currentTouch.pressed.transform.IsChildOf(transform))
		{
			return ;
		}
		setActive(false);
	}

	public void setNum(int num,int minnum,int maxnum)
	{
		curNum = num;
		minNum = minnum;
		maxNum = maxnum;
		numlabel.text = curNum.ToString ();
		slider.value = (float)curNum / (float)maxNum;
		setActive (true);
	}

	public void valueChange()
	{
		float temp = slider.value;
		// Example: min 1, max 11 and slider 0.45 give 5.5, which the int cast truncates to 5.
		curNum = (int)NGUIMath.Lerp(minNum,maxNum,temp);
		numlabel.text = curNum.ToString ();
	}

	public void okClick()
	{
		if (onOKClick != null)
		{
			onOKClick(curNum);
		}
		setActive(false);
	}

	public void cancelClick()
	{
		if (onCancelClick != null)
		{
			onCancelClick(curNum);
		}
		setActive(false);
	}
}
