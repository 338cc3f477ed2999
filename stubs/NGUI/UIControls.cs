// Stand-in for NGUI 3.x controls (UIToggle with this project's setShow, UIInput, UIProgressBar,
// UISlider, UIImageButton with this project's virtual handlers and forceUpdate, UIEventListener,
// TypewriterEffect with this project's setStart and public mLabel, EventDelegate): they keep their
// state and react to the OnClick/OnPress/OnHover/OnSelect messages that UICamera sends.
using System.Collections.Generic;
using UnityEngine;

// The inspector's bindings: toggles' onChange and typewriters' onFinished call these.
public class EventDelegate
{
	public delegate void Callback ();

	Callback mCall;

	public EventDelegate (Callback call) { mCall = call; }

	public static void Add (List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d.mCall != null) d.mCall();
	}
}

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();

	// Toggles of one non-zero group are exclusive.
	public int group;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set { if (group == 0 || value || optionCanBeNone) Set(value); }
	}

	void OnEnable () { list.Add(this); }

	void OnDisable () { list.Remove(this); }

	void OnClick () { if (enabled) value = !value; }

	// Sets the state and runs onChange when it changes.
	public void Set (bool state) { Set(state, true); }

	// Shows the state without running onChange.
	public void setShow (bool state) { Set(state, false); }

	void Set (bool state, bool notify)
	{
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false, notify);
		mIsActive = state;
		if (notify) EventDelegate.Execute(onChange);
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput selection;

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; }
	}

	void OnSelect (bool isSelected)
	{
		if (isSelected) selection = this;
		else if (selection == this) selection = null;
	}

	void OnDisable () { if (selection == this) selection = null; }
}

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
	float mValue = 1f;
	float mAlpha = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; if (foregroundWidget != null) foregroundWidget.alpha = value; }
	}

	// A bar whose foreground was not set draws with a sprite of its own.
	void Awake () { if (foregroundWidget == null) foregroundWidget = gameObject.AddComponent<UISprite>(); }
}

public class UISlider : UIProgressBar { }

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap = true;
	bool mEnabled = true;

	// The collider's state, as in NGUI; kept here when the object has no collider.
	public virtual bool isEnabled
	{
		get { Collider col = GetComponent<Collider>(); return col != null ? col.enabled : mEnabled; }
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			mEnabled = value;
			forceUpdate();
		}
	}

	void OnEnable () { forceUpdate(); }

	// Shows the sprite for the current state.
	public void forceUpdate ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		if (target != null) SetSprite(isEnabled ? normalSprite : disabledSprite);
	}

	public virtual void OnClick () { }

	public virtual void OnDoubleClick () { }

	public virtual void OnHover (bool isOver)
	{
		if (isEnabled && target != null) SetSprite(isOver ? hoverSprite : normalSprite);
	}

	public virtual void OnPress (bool pressed)
	{
		if (pressed) { if (target != null) SetSprite(pressedSprite); }
		else forceUpdate();
	}

	void SetSprite (string sprite)
	{
		if (string.IsNullOrEmpty(sprite)) return;
		target.spriteName = sprite;
		if (pixelSnap) target.MakePixelPerfect();
	}
}

public class UIEventListener : MonoBehaviour
{
	public object parameter;

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// Reveals mLabel's text charsPerSecond characters a second; onFinished runs when all is shown.
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public UILabel mLabel;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	string mFullText = "";
	float mTime;
	bool mActive;

	void Awake () { if (mLabel == null) mLabel = GetComponent<UILabel>(); }

	public void setStart (string text)
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		mFullText = text ?? "";
		mTime = 0f;
		mActive = true;
		mLabel.text = "";
		enabled = true;
	}

	void Update ()
	{
		if (!mActive) return;
		mTime += Time.unscaledDeltaTime;
		int n = Mathf.FloorToInt(mTime * charsPerSecond);
		if (n >= mFullText.Length) Finish();
		else mLabel.text = mFullText.Substring(0, n);
	}

	public void Finish ()
	{
		if (!mActive) return;
		mActive = false;
		mLabel.text = mFullText;
		EventDelegate.Execute(onFinished);
	}
}
