/*
 * Swaps a UITexture through texList one frame every smoothtime seconds of unscaled time after an
 * optional delay. repNum counts extra loops, and -1 loops forever. stopPlay sets num past the last
 * frame, so Update stops changing the texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAnimation : MonoBehaviour 
{
	public UITexture sp;
	public List<Texture2D> texList = new List<Texture2D>();
	public int num = 100;
	public int repNum = 1;
	public float smoothtime = 0.08f;
	private float delaytime;
	private float stime;
	
	void Start ()
	{
	
	}
	
	public void Play(float smooth, float delay, int rep)
	{
		repNum = rep;
		num = 0;
		smoothtime = smooth;
		delaytime = delay;
		sp.mainTexture = texList[0];
	}
	
	public void stopPlay()
	{
		repNum = 0;
		num = 1000;
		sp.mainTexture = texList[0];
	}
	
	void Update ()
	{
		if (delaytime>0)
		{
			delaytime -= Time.unscaledDeltaTime;
			return;
		}
		
		stime += Time.unscaledDeltaTime;
		if (stime >= smoothtime)
		{
			stime = 0;
		}
		else
		{
			return;
		}
		
		// Setting num to -1 becomes 0 after the increment, so a loop restarts on the next tick.
		// With 3 frames and repNum 1, the sequence is 0,1,2, one empty tick, then 0,1,2.
		if (num<texList.Count)
		{
			sp.mainTexture = texList[num];
		}
		else if (repNum>=1)
		{
			num = -1;
			repNum --;
		}
		else if (repNum == -1)
		{
			num = -1;
		}
		num ++;
	}
}
