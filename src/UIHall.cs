/*
 * Runs the main hall screen, reached by other scripts through a static instance. Awake wires the
 * pull-out top menu button and its backdrop to one toggle, hides the name window and clears the
 * warning dots, and Start then hides the whole hall. The name window fills in a random name when
 * opened, and createClick checks the input before sending a create-role request. Most buttonNClick
 * handlers open a panel, hide the head display, fold the top menu back if it is open, and for some
 * panels mark guide steps done and place the next guide touch point.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHall : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened hall.
	/// </summary>
	public static UIHall instance;
	
	public List<UIMixButton> bottom_buttonList = new List<UIMixButton>();
	public List<UIMixButton> top_buttonList = new List<UIMixButton>();
	/// <summary>
	/// Index 0 acts as a summary dot, lit while point_num is above zero; index 5 is shown or hidden
	/// on its own and is never counted.
	/// </summary>
	public List<UISprite> point_spList = new List<UISprite>();
	public UIMixButton chatButton;
	public GameObject createWindow;
	public UIInput nameput;
	public UIcommSlot topbutton;									//上浮菜单按钮
	public TweenPosition toptween;									//上浮菜单动画
	public UIcommSlot top_bk;
	public UIMixButton fire_button;
	
	/// <summary>
	/// True while the top menu is in its forward tween state; activeTopButton flips it and keeps
	/// the backdrop, icon and tween in step.
	/// </summary>
	bool button_flg=true;
	
	/// <summary>
	/// Number of dots switched on by addWarningPoint, excluding index 5; it is clamped so it never
	/// goes below zero.
	/// </summary>
	int point_num;
	
	void  Awake()
	{
		instance=this;
		// Backdrop starts hidden to match button_flg starting true.
		top_bk.bk.enabled=false;
		
		topbutton.onClick=activeTopButton;
		top_bk.onClick=activeTopButton;
		
		createWindowActive(false);
		for(int ii=0;ii<point_spList.Count;ii++)
		{
			addWarningPoint(ii,false);
		}
		point_num=0;
	}
	
	void  Start()
	{
		setActive(false);
	}
	
	/// <summary>
	/// Returns early for an out-of-range index or when the dot already has the requested state, so
	/// repeated calls never count twice. Example: enabling dots 2 and 3 gives point_num 2 and
	/// lights dot 0, and disabling both brings it back to 0 and hides dot 0.
	/// </summary>
	public void  addWarningPoint( int num,   bool flg) 
	{
		if(num<point_spList.Count)
		{
			if(point_spList[num].enabled!=flg)
			{
				point_spList[num].enabled=flg;
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}
		// Dot 5 changes visibility without touching the count or the summary dot.
		if(num==5)
		{
			return;
		}
		
		if(flg)
		{
			point_num++;
		}
		else
		{
			point_num--;
			if(point_num<0) 
			{
				point_num=0;
			}
		}
		if(point_spList[0].enabled!=(point_num>0))
		{
			point_spList[0].enabled=point_num>0;
		}
	}
	
	public void  setTopButton( bool flg) 
	{
		topbutton.gameObject.SetActive(flg);
	}
	
	public void  createWindowActive( bool flg) 
	{
		// Opening the window always replaces the input with a fresh random name.
		createWindow.SetActive(flg);
		if(flg)
		{
			randomClick();
		}
	}
	public void  randomClick() 
	{
		string name=ui_info_manager.instance.getRandomName();
		nameput.value=name;
	}
	
	public void  createNameSucc() 
	{
		createWindowActive(false);
		UIGuide.instance.endGuide(sys_type.name);
	}
	//创建角色	c->s	4101	创建角色
	public void  createClick() 
	{
		string str = nameput.value;
		// pstr, with spaces removed, is used only to reject names made of spaces; the unmodified
		// text is what gets filtered and sent.
		string pstr=str.Replace(" ",string.Empty);//过滤空格
		// Empty input returns silently without showing any message.
		if(string.IsNullOrEmpty(str))
		{
			//输入为空
			return;
		}
		//过滤脏话
		bool b=ui_info_manager.instance.textInFilter(str);
		// Filtered words and space-only names both show message 149.
		if(b || string.IsNullOrEmpty(pstr))
		{
			//输入含有脏话或者为空格
			UIMessage.instance.setText(149);
			return;
		}
		login.createrolereq req=new login.createrolereq();
		
		// Fills the request from the input and the login values held in GameInfo.
		req.name=nameput.value;
		req.key=GameInfo.privatekey;
		req.uin=GameInfo.uin;
		req.serverid=GameInfo.serverid;		
		
		Net.SendRequest(4101,GameInfo.id,req,GameInfo.serverid);
	}
	
	/// <summary>
	/// The default parameters let this serve as the slot click handler and also be called with no
	/// arguments.
	/// </summary>
	public void  activeTopButton( int slotid=0 ,  object dataid=null) 
	{
		button_flg=!button_flg;
		// When the flip leaves button_flg true, the backdrop is hidden; when it leaves it false,
		// the backdrop is shown only if lastWindowIsNull returns false.
		if(!ui_info_manager.instance.lastWindowIsNull() || button_flg)
		{
			top_bk.bk.enabled=!button_flg;	
		}
		// The icon shows main_up_button while the menu is in the reversed state.
		topbutton.icon.spriteName=!button_flg?"main_up_button":"main_down_button";
		if(button_flg)
		{
			toptween.PlayForward();
		}
		else
		{
			toptween.PlayReverse();
		}
	}
	
	public void  closeWindow() 
	{
		// Restores the head display that the panel buttons hide.
		UImain.instance.setHead(true);
	}
	
	//bottom_button
	public void  activeBottomButtons( bool flg) 
	{
		foreach (var item in bottom_buttonList)
		{
			item.gameObject.SetActive(flg);
		}
	}
	//fire_button
	public void  activeFireButton( bool flg) 
	{
	}
	
	//top_button
	public void  activeTopButtons( bool flg) 
	{
	}
	public void  activeChatButton( bool flg) 
	{
	}
	
	public void  button2Click() 
	{
		UIHeros.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		// Folds the top menu back to its forward state if it was reversed, so opening a panel
		// always leaves button_flg true.
		if(!button_flg)
		{
			activeTopButton();
		}
		UIGuide.instance.finishSub(sys_type.fuwen,0);
		UIGuide.instance.finishSub(sys_type.summon,0);
		UIGuide.instance.finishSub(sys_type.summon1,0);
		// f0 scales the screen to a 640-unit height, so x is measured from the left edge. Example:
		// on a 1136x640 screen f0 is 1, x is -(568-170) = -398 and y is -136.
		float f0=Screen.height / 640.0f;
		UIGuide.instance.setTouchPos(sys_type.summon,1,new Vector3(-(Screen.width/f0*0.5f-170),(-346+210),0));
		UIGuide.instance.setTouchPos(sys_type.summon1,1,new Vector3(-(Screen.width/f0*0.5f-170),(-346+210),0));
		UIGuide.instance.finishSub(sys_type.equip,0);
		UIGuide.instance.finishSub(sys_type.lvlskill,0);
	}
	public void  button3Click() 
	{
		UIBag.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	public void  button4Click() 
	{
		UIAltar.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
		// Clamps the hero count to at most 2 and subtracts 1, giving -1, 0 or 1; a touch point is
		// set only for 0 or 1.
		int num=Mathf.Min(2,ui_info_manager.instance.hero_InfoList.Count);
		num-=1;
		UIGuide.instance.finishSub(sys_type.altar,num);
		if(num==0)
		{
			UIGuide.instance.setTouchPos(sys_type.altar,num+1,new Vector3(-150,-214,0));
		}
		else if(num==1)
		{
			UIGuide.instance.setTouchPos(sys_type.altar,num+1,new Vector3(187,-214,0));
		}
	}
	public void  button5Click() 
	{
		UIShop.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	public void  button6Click() 
	{
		// With fewer than three heroes, message 26 is shown and the map stays closed.
		if(ui_info_manager.instance.hero_InfoList.Count<3)
		{
			//限制
			UIMessage.instance.setText(26);
			return;
		}
		UIMap.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
		UIGuide.instance.finishSub(sys_type.elitefuben,0);
		UIGuide.instance.setTouchPos(sys_type.elitefuben,1,new Vector3((572-228),(-350+56),0));
	}
	
	public void  button7Click() 
	{
		UIMail.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	public void  button9Click() 
	{
		UISign.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	public void  button10Click() 
	{
		// When getSysOpen returns false, the handler exits before opening the panel or touching
		// the guide.
		bool b=ui_info_manager.instance.getSysOpen(sys_type.pub,true);
		if(!b) 	{return;}
		UIPub.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}

		UIGuide.instance.finishSub(sys_type.pub,0);
		UIGuide.instance.setTouchPos(sys_type.pub,1,new Vector3(-140,120,0));
		
	}
	public void  button11Click() 
	{
		bool b=ui_info_manager.instance.getSysOpen(sys_type.arena,true);
		if(!b) 	{return;}
		
		UIArena.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
		UIGuide.instance.finishSub(sys_type.arena,0);
		UIGuide.instance.setTouchPos(sys_type.arena,1,new Vector3(338,190-50,0));
	}
	public void  button12Click() 
	{
		bool b=ui_info_manager.instance.getSysOpen(sys_type.mine,true);
		if(!b) 	{return;}
		UIMine.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	public void  button13Click() 
	{
		UITask.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	public void  button14Click() 
	{
		bool b=ui_info_manager.instance.getSysOpen(sys_type.expedition,true);
		if(!b) 	{return;}
		UIExpedition.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}

		UIGuide.instance.finishSub(sys_type.expedition,0);
		UIGuide.instance.setTouchPos(sys_type.expedition,1,new Vector3((-258),(91-3),0));
	}
	public void  button15Click() 
	{
		UIAchieve.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}

		// Three achievement guide steps are marked done, but only the third gets a new touch
		// point.
		UIGuide.instance.finishSub(sys_type.chengjiu,0);
		UIGuide.instance.finishSub(sys_type.chengjiu2,0);
		UIGuide.instance.finishSub(sys_type.chengjiu3,0);
		UIGuide.instance.setTouchPos(sys_type.chengjiu3,1,new Vector3(270,106,0));
	}
	
	public void  button16Click() 
	{
		bool b=ui_info_manager.instance.getSysOpen(sys_type.guild,true);
		if(!b) 	{return;}
	}
	public void  button17Click() 
	{
		bool b=ui_info_manager.instance.getSysOpen(sys_type.chengbao,true);
		if(!b) 	{return;}
	}
	public void  button18Click() 
	{
		UIChat.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	public void  button19Click() 
	{
		UIRank.instance.setActive(true);
		activeTopButtons(false);
		activeChatButton(false);
		activeFireButton(false);
		UImain.instance.setHead(false);
		if(!button_flg)
		{
			activeTopButton();
		}
	}
	
	public void  setActive( bool flg) 
	{
		// Shows or hides the whole hall object; Start calls this with false.
		gameObject.SetActive(flg);
	}
	

}
