// Stand-in for NGUI 3.x panels and layout (UIPanel, UIScrollView with this project's
// ResetPositionToBottom, UIDragScrollView, UICenterOnChild, SpringPanel, SpringPosition, UIGrid):
// no clipping or drawing; grids lay their children out, springs move the panel and call back.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int startingRenderQueue = 3000;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification ();

	public OnDragNotification onDragStarted;
	Vector3 mStart;
	bool mHasStart;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	void Awake () { Remember(); }

	void Remember ()
	{
		if (!mHasStart) { mStart = transform.localPosition; mHasStart = true; }
	}

	void StopSpring ()
	{
		Remember();
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	// Back to where the panel started, the top of its content.
	public void ResetPosition ()
	{
		StopSpring();
		transform.localPosition = mStart;
	}

	// Scrolls up so the lowest active child sits at the panel's starting line.
	public void ResetPositionToBottom ()
	{
		StopSpring();
		float low = 0f;
		foreach (Transform t in GetComponentsInChildren<Transform>())
			low = Mathf.Min(low, transform.InverseTransformPoint(t.position).y);
		transform.localPosition = mStart + new Vector3(0f, -low, 0f);
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished ();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	/// <summary>
	/// NGUI's SpringPanel also shifts the panel's clip offset by the opposite amount and updates
	/// the scroll view's scrollbars each step; this stub moves only the transform.
	/// </summary>
	void Update ()
	{
		Vector3 after = NGUIMath.SpringLerp(transform.localPosition, target, strength, Time.unscaledDeltaTime);
		bool done = (after - target).sqrMagnitude < 0.01f;
		transform.localPosition = done ? target : after;
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}

/// <summary>
/// Empty in this stub, unlike NGUI, where SpringPosition springs its transform toward a target
/// position.
/// </summary>
public class SpringPosition : MonoBehaviour { }

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;
	public GameObject centeredObject;

	// Springs the enclosing panel so the target ends at the panel's origin.
	public void CenterOn (Transform target)
	{
		centeredObject = target.gameObject;
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (onCenter != null) onCenter(centeredObject);
		if (panel == null)
		{
			if (onFinished != null) onFinished();
			return;
		}
		Transform pt = panel.cachedTransform;
		Vector3 offset = pt.InverseTransformPoint(target.position);
		SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
	}
}

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition ();
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// This stub ignores this flag, so children always jump straight to their cells, while NGUI
	/// springs them there with SpringPosition.
	/// </summary>
	public bool animateSmoothly;
	public bool hideInactive = true;
	public OnReposition onReposition;
	bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start () { Reposition(); }

	void Update () { if (mReposition) Reposition(); }

	public void Reposition ()
	{
		mReposition = false;
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (onReposition != null) onReposition();
	}
}
