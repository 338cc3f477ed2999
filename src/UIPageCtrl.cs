/*
 * Pager that keeps a zero-based page index clamped to 0..maxidx-1. Left and right steps fire their
 * own callback, then onPageChange, and the label shows the page one-based as "n/max".
 */
using UnityEngine;

public class UIPageCtrl : MonoBehaviour 
{
	public delegate void voidDelegate();
	public delegate void intDelegate(int idx);
	public voidDelegate onLeftClick;
	public voidDelegate onRightClick;
	public intDelegate onPageChange;

	int idx=0;
	int maxidx;

	public UILabel num;

	public void setMaxNum(int max)
	{
		maxidx=max;
		num.text=(idx+1).ToString()+"/"+maxidx.ToString();
	}

	public void leftClick()
	{
		if(idx<=0) return;
		idx--;
		
		if(onLeftClick!=null)
		{
			onLeftClick();
		}
		pageChange();
	}

	public void rightClick()
	{
		// With maxidx 3 the index stops at 2, which is displayed as 3/3.
		if(idx>=maxidx-1) return;
		idx++;
		
		if(onRightClick!=null)
		{
			onRightClick();
		}
		pageChange();
	}

	public void pageChange()
	{
		if(onPageChange!=null)
		{
			onPageChange(idx);
		}
		num.text=(idx+1).ToString()+"/"+maxidx.ToString();
	}
}
