/*
 * Animates a loading bar toward a target percentage from 0 to 100 set by Progress. Each frame
 * Update moves the displayed number up by step, sets the slider to number/100 and reports the
 * number to progressCallback. At 100 it stops and hides the bar. Showing resets the state, calls
 * windowOff and runs GC.Collect.
 */
using System;
using UnityEngine;

public class UILoadingBar : MonoBehaviour
{
	public delegate void ProgressCallback(float progress);

	public static UILoadingBar instance;

	public UISlider slide;

	public bool isover;

	private float step = 5f;

	private float progress;

	private float number;

	public UILabel textlabel;

	public UILoadingBar.ProgressCallback progressCallback;

	private void Awake()
	{
		UILoadingBar.instance = this;
		setActive(false);
	}
	public void setActive(bool flg)
	{
		base.gameObject.SetActive(flg);
		if (flg)
		{
			init();
			ui_info_manager.instance.windowOff();
		}
	}
	public void Progress(float pro)
	{
		progress = pro;
	}
	public void setText(string strs)
	{
		textlabel.text = strs;
	}
	public void init()
	{
		textlabel.text = string.Empty;
		isover = false;
		progress = 0f;
		number = 0f;
		slide.value = number / 100f;
		GC.Collect();
	}
	public void setbarEnable(bool flg)
	{
		slide.gameObject.SetActive(flg);
	}
	private void Update()
	{
		if (isover)
		{
			return;
		}
		number += step;
		// The number is clamped to the target; with a target of 12 the frames show 5, 10 and 12,
		// then hold at 12.
		if (number >= progress)
		{
			number = progress;
		}
		slide.value = number / 100f;
		if (progressCallback != null)
		{
			progressCallback(number);
		}
		if (number >= 100f)
		{
			isover = true;
			setActive(false);
		}
	}
}
