/*
 * Plain data for one HUD bar: its transform, the object it follows, its UI parts, the owning uid
 * and whether it belongs to a building.
 */
using UnityEngine;

public class hudbarInfo
{
	public Transform hud_ob;

	public GameObject target;

	public UILabel nameLabel;

	public UISprite namebk;

	public TypewriterEffect dialogLabel;

	public TweenScale dialogSp;

	public int uid;

	public bool isbuild;

	public UISprite warning_sp;
}
