/*
 * Shows short pop-up messages from a pool of slot clones, and, on a key toggle, a debug overlay of
 * object counts and frame rate. setText takes the front slot, fills and animates it, and removes
 * it from the pool. onFins resets a slot and returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMessage : MonoBehaviour
{
	public UILabel testlabel;

	public List<UIcommSlot> slotList = new List<UIcommSlot>();

	private bool sflg;

	//getfps相关
	private float lastInterval;

	private float fps;
	private float updateInterval = 0.5f;
	private float now;
	private int frames;
	public static UIMessage instance;

	/// <summary>
	/// The template starts hidden but is still handed out by the first setText.
	/// </summary>
	void Awake()
	{
		instance = this;
		slotList[0].gameObject.SetActive(false);
	}

	/// <summary>
	/// With one slot left, it is cloned first so the pool is not empty after the removal below. The
	/// shown slot takes the next free depth and its label one above, so it draws over earlier
	/// messages.
	/// </summary>
	public void setText(int code)
	{
		UIcommSlot tempobj;
		if (slotList.Count == 1)
		{
			tempobj = Instantiate(slotList[0]) as UIcommSlot;
			tempobj.name = "slot";
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = Vector3.zero;
			tempobj.transform.localScale = Vector3.one;
			tempobj.gameObject.SetActive(false);
			slotList.Add(tempobj);
		}
		slotList[0].bk.depth = NGUITools.CalculateNextDepth(this.gameObject);
		slotList[0].label.depth = slotList[0].bk.depth + 1;
		slotList[0].label.text = ui_info_manager.instance.stringList[code];
		slotList[0].gameObject.SetActive(true);

		TweenPosition temppos = slotList[0].GetComponent<TweenPosition>();
		temppos.PlayForward();
		TweenAlpha temppos1 = slotList[0].GetComponent<TweenAlpha>();
		temppos1.PlayForward();
		slotList.RemoveAt(0);
	}

	/// <summary>
	/// Same as the int overload, with the text given directly.
	/// </summary>
	public void setText(string code)
	{
		UIcommSlot tempobj;
		if (slotList.Count == 1)
		{
			tempobj = Instantiate(slotList[0]) as UIcommSlot;
			tempobj.name = "slot";
			tempobj.transform.parent = this.transform;
			tempobj.transform.localPosition = Vector3.zero;
			tempobj.transform.localScale = Vector3.one;
			tempobj.gameObject.SetActive(false);
			slotList.Add(tempobj);
		}
		slotList[0].bk.depth = NGUITools.CalculateNextDepth(this.gameObject);
		slotList[0].label.depth = slotList[0].bk.depth + 1;
		slotList[0].label.text = code;
		slotList[0].gameObject.SetActive(true);

		TweenPosition temppos = slotList[0].GetComponent<TweenPosition>();
		temppos.PlayForward();
		TweenAlpha temppos1 = slotList[0].GetComponent<TweenAlpha>();
		temppos1.PlayForward();
		slotList.RemoveAt(0);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			sflg = !sflg;
		}
		if (sflg)
		{
			frames++;
			now = Time.realtimeSinceStartup;
			// Frame rate is averaged over windows of at least 0.5 s. For example, 30 frames in 0.5
			// s gives 60.
			if (now > lastInterval + updateInterval)
			{
				fps = frames / (now - lastInterval);
				lastInterval = now;
				frames = 0;
			}
			string testvalue = string.Empty;
			testvalue += "All " + Object.FindObjectsOfType(typeof(Object)).Length + "\n";
			testvalue += "Textures " + Object.FindObjectsOfType(typeof(Texture)).Length + "\n";
			testvalue += "AudioClips " + Object.FindObjectsOfType(typeof(AudioClip)).Length + "\n";
			testvalue += "Meshes " + Object.FindObjectsOfType(typeof(Mesh)).Length + "\n";
			testvalue += "Materials " + Object.FindObjectsOfType(typeof(Material)).Length + "\n";
			testvalue += "GameObjects " + Object.FindObjectsOfType(typeof(GameObject)).Length + "\n";
			testvalue += "Components " + Object.FindObjectsOfType(typeof(Component)).Length + "\n";
			testvalue += "FPS:" + fps;
			testlabel.text = testvalue;
		}
		else
		{
			testlabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Rewinds both tweens and hides the slot before it goes back to the pool's end.
	/// </summary>
	public void onFins(GameObject caller)
	{
		TweenPosition temppos = caller.GetComponent<TweenPosition>();
		temppos.ResetToBeginning();
		TweenAlpha temppos1 = caller.GetComponent<TweenAlpha>();
		temppos1.ResetToBeginning();
		caller.gameObject.SetActive(false);
		slotList.Add(caller.GetComponent<UIcommSlot>());
	}
}
