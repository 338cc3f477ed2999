/*
 * Shows floating text from a pool of slots, with slot 0 as the hidden template. Each call takes
 * slot 1, tweens it up and scales it, and onFins returns it to the pool when the position tween
 * finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIText : MonoBehaviour
{
	public static UIText instance;

	public float delaytime;

	public float ntime;

	public List<UIcommSlot> slotList = new List<UIcommSlot>();

	private void Awake()
	{
		UIText.instance = this;
		this.slotList[0].gameObject.SetActive(false);
	}

	public void setText(string code, Vector3 vp)
	{
		if (this.slotList.Count == 1)
		{
			UIcommSlot uIcommSlot = UnityEngine.Object.Instantiate(this.slotList[0]) as UIcommSlot;
			uIcommSlot.name = "slot";
			uIcommSlot.transform.parent = base.transform;
			uIcommSlot.transform.localScale = Vector3.one;
			this.slotList.Add(uIcommSlot);
		}
		this.slotList[1].transform.localPosition = vp;
		this.slotList[1].label.depth = NGUITools.CalculateNextDepth(base.gameObject);
		this.slotList[1].label.text = code;
		float time = Time.time;
		float num = 0f;
		// Calls under 0.25 s apart are staggered. One at 0.1 s after a zero-delay call waits 0.15
		// s, and a third 0.1 s later waits 0.15 + 0.15 = 0.3 s.
		if (time - this.delaytime < 0.25f)
		{
			num = 0.25f - (time - this.delaytime) + this.ntime;
			this.ntime = num;
		}
		else
		{
			this.ntime = 0f;
		}
		TweenPosition component = this.slotList[1].GetComponent<TweenPosition>();
		component.ResetToBeginning();
		component.from = vp;
		vp.y += 200f;
		component.to = vp;
		component.delay = num;
		component.PlayForward();
		component.eventReceiver = base.gameObject;
		component.callWhenFinished = "onFins";
		TweenScale component2 = this.slotList[1].GetComponent<TweenScale>();
		component2.ResetToBeginning();
		component2.delay = num;
		component2.PlayForward();
		this.slotList[1].gameObject.SetActive(true);
		// The slot leaves the pool while it animates, so a call made meanwhile gets a fresh clone.
		this.slotList.RemoveAt(1);
		this.delaytime = time;
	}

	public void onFins(TweenPosition tp)
	{
		tp.gameObject.SetActive(false);
		this.slotList.Add(tp.GetComponent<UIcommSlot>());
	}
}
