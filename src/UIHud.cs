/*
 * Keeps floating name bars above world objects, keyed by uid. Bars are built from the namebar
 * prefab, moved to cachePoolList on cleanup and reused by addHudBar. Building bars are parented to
 * the building and styled by its open state and a stored warning flag. Other bars show typed
 * dialog text and are positioned every frame in Update by projecting the target through the main
 * camera onto the UI camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHud : MonoBehaviour
{
	public static UIHud instance;

	public GameObject namebar;

	public Dictionary<int, hudbarInfo> namebarList = new Dictionary<int, hudbarInfo>();

	public List<hudbarInfo> cachePoolList = new List<hudbarInfo>();

	private Dictionary<int, bool> delayWarningList = new Dictionary<int, bool>();

	private List<int> buildopenList = new List<int>();

	private void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Components are picked by index in the prefab: the first UILabel, TypewriterEffect and
	/// TweenScale, and UISprite 0 as the background with UISprite 2 as the warning. The returned
	/// bar is inactive and is not yet in namebarList.
	/// </summary>
	public hudbarInfo getNewInfo()
	{
		GameObject gameObject = NGUITools.AddChild(base.gameObject, namebar);
		gameObject.SetActive(true);
		hudbarInfo info = new hudbarInfo();
		info.hud_ob = gameObject.transform;
		info.nameLabel = gameObject.GetComponentsInChildren<UILabel>(true)[0];
		info.dialogLabel = gameObject.GetComponentsInChildren<TypewriterEffect>(true)[0];
		info.dialogSp = gameObject.GetComponentsInChildren<TweenScale>(true)[0];
		info.namebk = gameObject.GetComponentsInChildren<UISprite>(true)[0];
		info.warning_sp = gameObject.GetComponentsInChildren<UISprite>(true)[2];
		info.namebk.enabled = false;
		info.warning_sp.enabled = false;
		info.hud_ob.name = "name";
		gameObject.SetActive(false);
		return info;
	}
	public void cleanAllNameBar()
	{
		// The keys are copied first because cleanNamebar removes entries from namebarList, which
		// cannot change while it is being enumerated.
		List<int> list = new List<int>();
		list.AddRange(this.namebarList.Keys);
		using (List<int>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				this.cleanNamebar(current);
			}
		}
	}
	/// <summary>
	/// Clears the bar's text, target and sprites, moves it back under this HUD on its layer, and
	/// moves it from namebarList into the pool. An unknown roleID is ignored.
	/// </summary>
	public void cleanNamebar(int roleID)
	{
		if (this.namebarList.ContainsKey(roleID))
		{
			this.namebarList[roleID].hud_ob.parent = base.transform;
			this.namebarList[roleID].uid = 0;
			this.namebarList[roleID].namebk.enabled = false;
			this.namebarList[roleID].warning_sp.enabled = false;
			this.namebarList[roleID].target = null;
			this.namebarList[roleID].nameLabel.text = string.Empty;
			this.namebarList[roleID].dialogLabel.Finish();
			this.namebarList[roleID].dialogLabel.mLabel.text = string.Empty;
			this.namebarList[roleID].dialogSp.PlayReverse();
			NGUITools.SetLayer(this.namebarList[roleID].hud_ob.gameObject, base.gameObject.layer);
			NGUITools.MarkParentAsChanged(this.namebarList[roleID].hud_ob.gameObject);
			this.cachePoolList.Add(this.namebarList[roleID]);
			this.namebarList.Remove(roleID);
		}
	}
	public void setWarningPoint(int uid, bool flg)
	{
		// The flag is stored even when no bar exists, so a bar added later picks it up through
		// showBuildNameCol.
		if (!this.delayWarningList.ContainsKey(uid))
		{
			this.delayWarningList.Add(uid, flg);
		}
		else
		{
			this.delayWarningList[uid] = flg;
		}
		if (this.namebarList.ContainsKey(uid))
		{
			bool open = !this.buildopenList.Contains(uid);
			this.showBuildNameCol(uid, open);
		}
	}
	/// <summary>
	/// buildopenList holds the uids marked closed. open=false adds a uid and open=true removes it,
	/// with no duplicates.
	/// </summary>
	public void setBuildOpen(int uid, bool open)
	{
		if (!open && !this.buildopenList.Contains(uid))
		{
			this.buildopenList.Add(uid);
		}
		else if (open && this.buildopenList.Contains(uid))
		{
			this.buildopenList.Remove(uid);
		}
		if (this.namebarList.ContainsKey(uid))
		{
			this.showBuildNameCol(uid, open);
		}
	}
	private void showBuildNameCol(int uid, bool open)
	{
		// A closed building hides the warning; an open one applies the stored flag. Open names
		// turn yellow with gradient and outline, and closed ones turn plain grey.
		if (this.namebarList[uid].warning_sp.enabled && !open)
		{
			this.namebarList[uid].warning_sp.enabled = false;
		}
		else if (open && this.delayWarningList.ContainsKey(uid) && this.namebarList[uid].warning_sp.enabled != this.delayWarningList[uid])
		{
			this.namebarList[uid].warning_sp.enabled = this.delayWarningList[uid];
		}
		if (open)
		{
			this.namebarList[uid].nameLabel.applyGradient = true;
			this.namebarList[uid].nameLabel.effectStyle = UILabel.Effect.Outline8;
			this.namebarList[uid].nameLabel.color = new Color(1f, 0.9647059f, 0f);
		}
		else
		{
			this.namebarList[uid].nameLabel.applyGradient = false;
			this.namebarList[uid].nameLabel.effectStyle = UILabel.Effect.None;
			this.namebarList[uid].nameLabel.color = new Color(0.5f, 0.5f, 0.5f);
		}
	}
	public void addHudBar(int uid, GameObject obj, string sname, bool isbuild)
	{
		hudbarInfo hudbarInfo;
		// A pooled bar is reused before a new one is built.
		if (cachePoolList.Count > 0)
		{
			hudbarInfo = cachePoolList[0];
			cachePoolList.Remove(cachePoolList[0]);
		}
		else
		{
			hudbarInfo = getNewInfo();
		}
		// A uid that already has a bar returns the old bar to the pool before taking the new one.
		if (namebarList.ContainsKey(uid))
		{
			cleanNamebar(uid);
			namebarList.Add(uid, hudbarInfo);
		}
		else
		{
			namebarList.Add(uid, hudbarInfo);
		}
		hudbarInfo.target = obj;
		Transform hud_ob = hudbarInfo.hud_ob;
		if (isbuild)
		{
			// Building bars move to the ui_rt_cam layer. They sit at the origin of a child named
			// ui_Gwadian if it exists, otherwise 7 units above the object, and are scaled to 0.12
			// and tilted.
			NGUITools.SetLayer(hud_ob.gameObject, ui_info_manager.instance.ui_rt_cam.gameObject.layer);
			bool open = buildopenList.Contains(uid);
			showBuildNameCol(uid, !open);
			hudbarInfo.namebk.enabled = true;
			hudbarInfo.nameLabel.text = sname;
			Transform transform = obj.transform.FindChild("ui_Gwadian");
			if (transform != null)
			{
				hud_ob.parent = transform;
				hud_ob.localPosition = Vector3.zero;
			}
			else
			{
				hud_ob.parent = obj.transform;
				hud_ob.localPosition = new Vector3(0f, 7f, 0f);
			}
			NGUITools.MarkParentAsChanged(hud_ob.gameObject);
			hud_ob.localScale = new Vector3(0.12f, 0.12f, 1f);
			hud_ob.localEulerAngles = new Vector3(-85f, -180f, 0f);
			hud_ob.gameObject.SetActive(true);
		}
		else
		{
			// Non-building bars stay under the HUD; Update moves them each frame.
			hud_ob.localPosition = new Vector3(0f, 7f, 0f);
			hudbarInfo.dialogSp.PlayForward();
			hudbarInfo.dialogLabel.setStart(sname);
			hud_ob.localScale = Vector3.one;
			hud_ob.localEulerAngles = new Vector3(0f, 0f, 0f);
			NGUITools.MarkParentAsChanged(hud_ob.gameObject);
		}
		hudbarInfo.uid = uid;
		hudbarInfo.isbuild = isbuild;
	}
	private void Update()
	{
		// Building bars are skipped because they ride on their parent transform.
		foreach (hudbarInfo current in namebarList.Values)
		{
			if (current.isbuild)
			{
				continue;
			}
            //设置位置
			Vector3 position = current.target.transform.position;
			if (!current.target.activeSelf)
			{
				current.hud_ob.gameObject.SetActive(false);
			}
			else
			{
				position.y += 10f;
				//世界坐标转换
				Vector3 vector = Camera.main.WorldToViewportPoint(position);
				// A bar is visible only when the point lies strictly inside the 0..1 viewport and
				// is in front of the camera, or the camera is orthographic. For example, a
				// viewport point of (0.5, 1.2) is above the screen and gets hidden.
				bool flag = (Camera.main.isOrthoGraphic || vector.z > 0f) && (vector.x > 0f && vector.x < 1f && vector.y > 0f && vector.y < 1f);
				if (current.hud_ob.gameObject.activeSelf != flag)
				{
					current.hud_ob.gameObject.SetActive(flag);
				}
				if (!flag)
				{
					continue;
				}
				current.hud_ob.transform.position = UICamera.currentCamera.ViewportToWorldPoint(vector);
				vector = current.hud_ob.transform.localPosition;
				// Zeroing local z keeps the bar on the UI plane after the world-point conversion.
				vector.z = 0f;
				current.hud_ob.transform.localPosition = vector;
			}
		}
	}
}
