// Stand-in for NGUI 3.x widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel,
// UIAtlas, BetterList): they hold what the game sets (text, sprite name, colour, size, depth) and
// draw nothing.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// Sizes come from the art, which is not here.
	public virtual void MakePixelPerfect () { }
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	string mText = "";
	public int fontSize = 16;
	public bool applyGradient;
	public Effect effectStyle = Effect.None;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	// No font here: each character counts fontSize wide, each line fontSize high.
	public Vector2 printedSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int w = 0;
			foreach (string l in lines) w = Mathf.Max(w, l.Length);
			return new Vector2(w * fontSize, lines.Length * fontSize);
		}
	}
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteList = new List<string>();

	public BetterList<string> GetListOfSprites ()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (string s in spriteList) list.Add(s);
		return list;
	}
}

public class BetterList<T>
{
	List<T> mList = new List<T>();
	public T this[int i] { get { return mList[i]; } }
	public void Add (T item) { mList.Add(item); }
}
