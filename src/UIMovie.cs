/*
 * Plays a story dialogue. showText looks up the story entry, puts in the player name, splits the
 * text into pages on "@", slides the panel in, starts typing the first page and spawns the entry's
 * model. A click on the background either finishes the typing or, once textEndCall has cleared
 * isTypeing, moves to the next page. After the last page endText slides the panel out, despawns
 * the model and notifies ui_info_manager or UIFight depending on the sign of the id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud;
using mud.utility;

public class UIMovie : MonoBehaviour {
		public static UIMovie instance;
		
		public TweenPosition tp;
		public TypewriterEffect textlabel;
		public UIcommSlot bkslot;
		public UISprite nextsp;
		
		[HideInInspector]
		public GameObject obj;
		
		private List<string> textList=new List<string>();
		private int focusid;
		private bool isTypeing;

		/// <summary>
		/// Index of the page currently shown in textList.
		/// </summary>
		private int sum;

		void Awake()
		{
			bkslot.onClick=bkClick;
			instance=this;
		}
	
	// Use this for initialization
	void Start () {
		
		bkslot.bk.enabled=false;
	}
	
	public void showText(int fid)
	{
		if(!ConfigManager.story_dict.ContainsKey(fid))
		{
			return;
		}

		string pname = ui_info_manager.instance.base_info.name;

		string str = ConfigManager.story_dict[fid].text.Replace("@p",pname);
	
		// Turns the two-character sequence backslash-n from the config text into real newlines.
		str=str.Replace("\\n","\n");
		textList.Clear();
		focusid=fid;
		
		string modelname=ConfigManager.story_dict[fid].modelname;

		
		// Split happens after "@p" is replaced, so the name marker never acts as a page break.
		textList.AddRange(str.Split('@'));

		bkslot.bk.enabled=true;
		nextsp.enabled=false;

		sum=0;

		tp.PlayReverse();
		textlabel.setStart(textList[0]);
		isTypeing=true;

		StartCoroutine(init_model(modelname));
	}
	
	public void nextText(string str)
	{
		nextsp.enabled=false;
		textlabel.setStart(str);
		isTypeing=true;


	}
	
	public void endText()
	{
		tp.PlayForward();
		if(obj!=null)
		{
			ResourceUtility.Despawn(obj.transform);
		}
		obj=null;
		bkslot.bk.enabled=false;
		// Non-negative ids end a story; negative ids come from a fight and are passed back to
		// UIFight.
		if(focusid>=0)
		{
			ui_info_manager.instance.storyEnd();
		}
		else
		{
			UIFight.instance.textEnd(focusid);
		}
	}
	
	public void textEndCall()
	{
		isTypeing=false;
		nextsp.enabled=true;
	}
	
	public void bkClick(int slotid, object dataid)
	{
		if(isTypeing)
		{
			textlabel.Finish();
		}
		else
		{
			checkNext();
		}
	}

	public void checkNext()
	{


		// Ends once the last page is shown, e.g. with 3 pages at sum 2.
		if(sum>=textList.Count-1)
		{
			endText();
		}
		else
		{
			sum++;
			nextText(textList[sum]);
		}
	}

	public IEnumerator init_model(string filename)
	{
		if(obj != null)
		{
			ResourceUtility.Despawn(obj.transform);
		}
		
		yield return this.StartCoroutine(ResourceUtility.Preload(filename));
		
		Transform tf = ResourceUtility.Spawn(filename);
		
		// Parenting to the tweened transform makes the model slide in and out with the panel.
		tf.parent=tp.transform;
		
		NGUITools.SetLayer(tf.gameObject, this.gameObject.layer);
		
		tf.localPosition=new Vector3(44,-50,-186);
		tf.localRotation=Quaternion.Euler(new Vector3(0,160,0));
		tf.localScale = new Vector3(40,40,40);
		
		obj = tf.gameObject;
		if(obj != null)
		{
			obj.SetActive(false);
			obj.animation.playAutomatically = true;
			obj.SetActive(true);
			StartCoroutine(AnimationPlayIgnoreTimeScale.Play(obj.animation, AnimationName.GetAnimationName("idle"), true, null));
		}

	}
}
