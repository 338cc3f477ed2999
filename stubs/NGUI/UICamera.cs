// Stand-in for NGUI 3.x UICamera (with this project's onPressOff), UIRoot, NGUITools and NGUIMath.
// There is no pointer here: a host presses a UI object with UICamera.Click, which sends the
// messages NGUI's event system sends for a tap, and drags one with Press, Drag and Release.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public delegate void VoidDelegate ();
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static GameObject hoveredObject;
	// Runs on every press, before the pressed object hears of it.
	public static VoidDelegate onPressOff;
	static GameObject mSelected;

	public static bool isOverUI { get { return hoveredObject != null; } }

	void Awake () { if (currentCamera == null) currentCamera = GetComponent<Camera>(); }

	void OnDestroy () { if (currentCamera == GetComponent<Camera>()) currentCamera = null; }

	// Host API: taps go as NGUI does: onPressOff, OnPress(true), OnSelect, OnPress(false), then
	// OnClick unless a handler set clickNotification to None. The finger lifts afterwards.
	public static void Click (GameObject go)
	{
		hoveredObject = go;
		currentTouch.current = go;
		currentTouch.pressed = go;
		currentTouch.clickNotification = ClickNotification.Always;
		if (onPressOff != null) onPressOff();
		Notify(go, "OnPress", true);
		if (mSelected != go)
		{
			Notify(mSelected, "OnSelect", false);
			mSelected = go;
			Notify(go, "OnSelect", true);
		}
		Notify(go, "OnPress", false);
		if (currentTouch.clickNotification != ClickNotification.None) Notify(go, "OnClick", null);
		currentTouch.pressed = null;
		currentTouch.current = null;
		hoveredObject = null;
	}

	// Host API: a finger goes down on go, moves by delta pixels at a time, and lifts, as NGUI sends a
	// drag: onPressOff and OnPress(true); OnDrag(delta) on each move; OnDragEnd and OnPress(false),
	// and no OnClick. Nothing is found under a finger here, so the touch's current
	// object stays the one it went down on.
	public static void Press (GameObject go)
	{
		hoveredObject = currentTouch.current = currentTouch.pressed = go;
		if (onPressOff != null) onPressOff();
		Notify(go, "OnPress", true);
	}

	public static void Drag (GameObject go, Vector2 delta) { Notify(go, "OnDrag", delta); }

	public static void Release (GameObject go)
	{
		Notify(go, "OnDragEnd", null);
		Notify(go, "OnPress", false);
		hoveredObject = currentTouch.current = currentTouch.pressed = null;
	}

	static void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable () { list.Add(this); }

	void OnDisable () { list.Remove(this); }
}

public static class NGUITools
{
	// Draw order is not kept here.
	public static void MarkParentAsChanged (GameObject go) { }

	public static void SetLayer (GameObject go, int layer)
	{
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
	}

	// No sound here.
	public static AudioSource PlaySound (AudioClip clip) { return null; }

	public static GameObject AddChild (GameObject parent, GameObject prefab) { return AddChild(parent, prefab, true); }

	// setLayer false keeps the prefab's layer.
	public static GameObject AddChild (GameObject parent, GameObject prefab, bool setLayer)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			if (setLayer) go.layer = parent.layer;
		}
		return go;
	}

	public static int CalculateNextDepth (GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	public static bool IsChild (Transform parent, Transform child)
	{
		if (parent == null || child == null) return false;
		for (; child != null; child = child.parent) if (child == parent) return true;
		return false;
	}

	public static void UpdateWidgetCollider (BoxCollider box, bool considerInactive)
	{
		UIWidget w = box.GetComponent<UIWidget>();
		if (w != null) box.size = new Vector3(w.width, w.height, 0f);
	}
}

public static class NGUIMath
{
	public static float Lerp (float from, float to, float factor) { return from * (1f - factor) + to * factor; }

	public static Vector3 SpringLerp (Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		return Vector3.Lerp(from, to, 1f - Mathf.Pow(1f - 0.001f * strength, ms));
	}
}
