/*
 * Runs the combat screen: five hero slots with health and energy bars, a boss bar, a countdown,
 * money and box counters, buff slots, and the speed, auto and leave buttons. Taps and drags on a
 * hero slot become ultimate-skill casts or queued orders, written into each agent's AI input data.
 * A tutorial state machine, keyed on noobsLevel and _noobssub, gates that input and moves forward
 * through callbacks run by ui_info_manager's timer, UIGuide end clicks and CombatController
 * events. setActive(true) resets everything through initHeros, so initNoobs must come after it.
 * setActive(false) removes timers, flying particles and guides, and the end methods report the
 * result by mission type.
 */
using UnityEngine;
using Time = UnityEngine.Time;
using System;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using common;
using fuben;
using itempackage;

using veldarex;
using mud;
using mud.utility;
using mud.combat;
using mud.combat.agent;

public class UIFight : MonoBehaviour
{
		/// <summary>
		/// Set in Awake. DelayDead2 and other code reach the screen through this static field
		/// rather than through a reference.
		/// </summary>
		public static UIFight instance=null;

		public List<UIcommSlot> skillList=new List<UIcommSlot>();
		public List<UIcommSlot> heroList=new List<UIcommSlot>();
		public List<UIProgressBar> hp_list=new List<UIProgressBar>();
		/// <summary>
		/// Filled in Awake in slot order. Each UISlider child named hp_bar goes to hp_list and
		/// every other slider goes here, so the two lists share heroList's indices. skill_click
		/// treats a value of 1 as full energy.
		/// </summary>
		private List<UIProgressBar> xp_list=new List<UIProgressBar>();
		public List<UILabel> labelList=new List<UILabel>();
		public List<UIcommSlot> buffList=new List<UIcommSlot>();
		
		public UIToggle autoAttack;
		public UIMixButton leavebutton;
		/// <summary>
		/// Rebuilt by initHeros with the skill id of each shown slot, in slot order.
		/// </summary>
		private List<int> skill_List=new List<int>();
		
		/// <summary>
		/// initHeros sets this back to -1, so initNoobs must run after setActive(true) for a
		/// tutorial to take effect.
		/// </summary>
		[HideInInspector]public int noobsLevel=-1;	//-1为非新手引导 0-1号新手引导 1-2号新手引导 2-3号新手引导 3-4号新手引导
		/// <summary>
		/// Step counter inside the current tutorial. The noobs callbacks set it, and Update,
		/// slotClick, slotDragEnd, jihuoClick and onMonsterDead compare it with noobsLevel to gate
		/// input and choose the next stage. Tutorial 1 uses steps 1 to 6, tutorial 2 uses 1 to 9,
		/// tutorial 3 uses 1 to 6 and tutorial 4 uses 1 to 3.
		/// </summary>
		private int _noobssub=0;
		/// <summary>
		/// The enemy the guide finger points at, stored by noobs2_3Start and noobs1_2Start and
		/// projected to the screen by the matching Next methods.
		/// </summary>
		private IAgent noobs2_target;
		/// <summary>
		/// Either 1 or 2. It is multiplied by 1000 for GearController.Accelerate, so 1000 is normal
		/// speed, 2000 is double speed and guideStep's 0 pauses the battle.
		/// </summary>
		int speednum=1;

		int killtype=0;
		public UIcommSlot timeslot;
		public UIProgressBar jihuo_bar;
		public UILabel jihuo_label;
		public GameObject drop_box;
		public UIGrid heroGrid;

		/// <summary>
		/// Set by guideStep and cleared by releaseGuide and initHeros. cancelLeft checks it so that
		/// closing the leave dialog does not resume a battle paused by a guide.
		/// </summary>
		bool inGuideStop=false;

		/// <summary>
		/// head_spList0 and head_spList2 are filled in Awake from each slot's p_sp1 and p_sp3
		/// children. setXp shows the first and plays the second when energy fills.
		/// </summary>
		public List<GameObject> head_spList0=new List<GameObject>();
		public List<GameObject> head_spList1=new List<GameObject>();
		
		public List<UIAnimation> head_spList2=new List<UIAnimation>();
		[HideInInspector]public bool bLastAutoAttack;
		public UISprite autoLock_sp;
		public UIMixButton speedbutton;
		public UISprite speed_sp;
		public UIcommSlot jihuo_button;
		public TweenPosition tip_window;
		public UILabel tip_label;
		public UISprite end_Effect;
		public GameObject buff_particle;
		public GameObject box_particle;
		public UIProgressBar boss_bar;
		public UILabel boss_name;
		public GameObject left_box;
		/// <summary>
		/// money_total is the money not yet dropped and _money_total is the full amount from
		/// fight_battle, so the counter shows their difference. box_total counts boxes not yet
		/// dropped, and _box_total counts boxes whose particle has reached the counter.
		/// </summary>
		private int money_total=0;
		private int box_total=0;
		private int _money_total=0;
		private int _box_total=0;

		private int mine_money=0;
		private int mine_type=0;
		[HideInInspector]public bool pass_flg=false;

		/// <summary>
		/// The slot whose background setJiHuoTarget last turned on, so that a later call with flg
		/// false turns that one off.
		/// </summary>
		private int lastidx=0;

		private List<GameObject> particleList=new List<GameObject>();

		/// <summary>
		/// Pooled aiming projectors from ResourceUtility. slotDragEnd despawns both, so at most one
		/// aim shows per drag.
		/// </summary>
		private Transform effect;
		private Transform noEffect;
		/// <summary>
		/// Terrain point from UpdateEffect's last raycast. slotDragEnd uses it as the drag target.
		/// </summary>
		private Vector3 movePosition=Vector3.zero;

		private LayerMask mask;

		/// <summary>
		/// Real time when a slot drag began; 0 means no drag is in progress. Update starts the aim
		/// after 0.35 s, and slotDragEnd treats anything under 0.5 s as a tap. Most exits of
		/// slotDragEnd set it back to 0.
		/// </summary>
		private float dragStartTime = 0.0f;

		private int lastAccelerate=0;
		/// <summary>
		/// Read by UpdateEffect to find the aiming agent. noobs2_3Next forces it to 1 so the
		/// guide's demo aim follows slot 1.
		/// </summary>
		private int curSlotID = -1;  //当前点击的英雄的位置
		private UIcommSlot last_heroslot;

		private bool auto_flg=true;
		private bool auto_fight=false;
		public bool isInLeft=false;
		private Vector2 findpos=Vector2.zero;
		/// <summary>
		/// Token from fight_battle, sent back unchanged in endBattle and endHiddenBattle.
		/// </summary>
		private int fight_key;
		/// <summary>
		/// Seconds left in the battle. initHeros sets it by mission type, and updateTime counts it
		/// down once per call.
		/// </summary>
		private int endtime=0;
		/// <summary>
		/// Builds the five slots by cloning heroList[0] four times and wires the same click and
		/// drag handlers to each one. It collects each slot's bars and head sprites in index order,
		/// empties the buff slots and hides the screen until setActive(true).
		/// </summary>
		void Awake()
		{
				instance=this;
				jihuo_button.onClick=jihuoClick;
				for(int i=0;i<5;++i)
				{
					if(i>0)
					{
						// Instantiating a component clones its whole GameObject. Clone i sits at y
						// = 420 - i*120, so slot 1 is at 300 and slot 4 is at -60, while slot 0
						// keeps its position in the scene.
						UIcommSlot slot=Instantiate(heroList[0]) as UIcommSlot;
						slot.transform.parent=heroList[0].transform.parent;
						slot.transform.localPosition=new Vector3(50,420-i*120,0);
						// Assigning transform.parent keeps the world transform, so the scale is
						// reset to one here.
						slot.transform.localScale=Vector3.one;
						
						slot.onClick=slotClick;
						slot.onDrag=slotDragStart;
						slot.onDragEnd=slotDragEnd;
						slot.slotid=i;
						heroList.Add(slot);
						
						foreach(UISlider uis in slot.GetComponentsInChildren<UISlider>(true))
						{
								if(uis.name=="hp_bar")
								{
										hp_list.Add(uis);
								}
								else
								{
										xp_list.Add(uis);
								}
						}
						
						{
							// heroList[i] is the clone just added, provided the list starts with
							// only the template.
							Transform tri=heroList[i].transform.Find("p_sp1");
							head_spList0.Add(tri.gameObject);
								
							Transform tri3=heroList[i].transform.Find("p_sp3");
							head_spList2.Add(tri3.GetComponent<UIAnimation>());
						}
					}
					else
					{
						heroList[0].onClick=slotClick;
						heroList[0].onDrag=slotDragStart;
						heroList[0].onDragEnd=slotDragEnd;
						foreach(UISlider uis in heroList[0].GetComponentsInChildren<UISlider>(true))
						{
								if(uis.name=="hp_bar")
								{
										hp_list.Add(uis);
								}
								else
								{
										xp_list.Add(uis);
								}
						}
						{
							Transform tri=heroList[i].transform.Find("p_sp1");
							head_spList0.Add(tri.gameObject);
								
							Transform tri3=heroList[i].transform.Find("p_sp3");
							head_spList2.Add(tri3.GetComponent<UIAnimation>());
						}
					}
				}
				// dataID -1 marks an empty buff slot. getBuff fills the first one found, and
				// buffslotClick ignores taps on such slots.
				foreach(UIcommSlot fcs in buffList)
				{
					fcs.onClick=buffslotClick;
					fcs.dataID=-1;
					fcs.icon.enabled=false;
				}
				setActive(false);
				// A bitmask with only the Terrain layer set, so UpdateEffect's raycast hits ground
				// only.
				mask=1<<LayerMask.NameToLayer("Terrain");
		}
		
		/// <summary>
		/// Level 0 turns auto fight on and registers tutorial 1, and level 1 turns it off and
		/// registers tutorial 2. Level 2 registers noobs3_1Start with the timer at 6 s. Level 3
		/// only stores the state, because its chain starts in onMonsterDead. The ultimate button is
		/// shown only when the level is above 2.
		/// </summary>
		public void initNoobs(int level)
		{
				speednum=1;
				showSpeed();
				noobsLevel=level;
				_noobssub=0;
				if(level==0)
				{
					CombatController.regNoobs1();
					AutoFight=true;
				}
				else if(level==1)
				{
					AutoFight=false;
					CombatController.regNoobs2();
				}
				else if(level==2)
				{
					ui_info_manager.instance.addTimeListen(noobs3_1Start,6,true,false,null);
				}
				jihuo_button.gameObject.SetActive(noobsLevel>2);
		}
		
		public void noobs4_1Init()
		{
			Debuger.LogError("noobs4_1Init");
			_noobssub=1;
			ui_info_manager.instance.addTimeListen(noobs4_1Start,2,true,false,null);
		}
		public void noobs4_1Start()
		{
			Debuger.LogError("noobs4_1Start");
			_noobssub=2;
			NoobsGuide mission = MissionManager.Mission as NoobsGuide;
            // The cast is unchecked, so the current mission must be a NoobsGuide whenever this
            // chain runs.
            mission.showHiddenMonster();
			ui_info_manager.instance.addTimeListen(noobs4_1Show,5,true,false,null);
		}
		public void noobs4_1Show()
		{
			Debuger.LogError("noobs4_1Show");
			_noobssub=3;
			for(int i=0;i<3;i++)
			{
				IAgent a=MissionUtility.UIAgent(i);
				if(a!=null)
				{
					// Adds 1000 EP to each of slots 0 to 2 so their ultimates are ready for the
					// guided swipe. Empty slots return null and are skipped.
					a.Attributes.ModifyAttribute(ModifierType.EP,mud.combat.attribute.AttributeType.NUMERICAL,1000f,false,a);
				}
			}
			guideStep(0);
			UIGuide.instance.setGuide(sys_type.noobs4);
			UIGuide.instance.onEndClick=noobs4_1Next;
		}
		public void noobs4_1Next()
		{
			// A horizontal swipe from (-228,-240) to (228,-240) in UI units.
			Vector3 vp=new Vector3(-228,-240,0);
			Vector3 vp2=vp;
			vp2.x+=456;
			UIGuide.instance.setTouchTrans(sys_type.noobs4,0,vp,vp2,1);
		}
		/// <summary>
		/// Ends the tutorial 4 swipe only at level 3 step 3 and tells the caller whether it did.
		/// </summary>
		public bool noobs4_1End()
		{
			if(_noobssub==3&&noobsLevel==3)
			{
				Debuger.LogError("noobs4_1End");
				releaseGuide();
				UIGuide.instance.endTouchTrans();
				return true;
			}
			return false;
		}
		public void noobs3_1Start()
		{
			Debuger.LogError("noobs3_1Start");
			UIGuide.instance.setGuide(sys_type.noobs3);
			guideStep(0);
			_noobssub=1;
			UIGuide.instance.onEndClick=noobs3_1Next;
		}
		public void noobs3_1Next()
		{
			// Selects slot 0 and moves the camera to it before the pointer appears.
			slotClick(0,1);
			Vector3 vp=(MissionManager.BeAllFired());
			Vector3 sp0=Camera.main.WorldToScreenPoint(vp);
			Debuger.LogError(vp+"   MathDisance:"+sp0);
			// Converts a screen pixel into UI units 640 high with the origin at the center. On a
			// 1280x720 screen the scale is 1.125, so pixel (960,540) becomes x = (960-640)/1.125 ≈
			// 284 and y = 540/1.125 - 320 = 160.
			float scale=Screen.height/(640.0f);
			sp0.y=(int)(sp0.y/scale)-320;
			sp0.x=(sp0.x-Screen.width*0.5f)/scale;
			sp0.z=0;
			UIGuide.instance.setTouchPos(sys_type.noobs3,0,sp0);
		}
		public void noobs3_1End()
		{
			// Runs only at level 2 step 1. It moves to step 2, where onMonsterDead waits for the
			// wave to clear.
			if(noobsLevel==2&&_noobssub==1)
			{
				Debuger.LogError("noobs3_1End");
				_noobssub=2;
				releaseGuide();
				UIGuide.instance.endTouch();
			}
		}
		public void noobs3_2Init()
		{
			Debuger.LogError("noobs3_2Init");
			_noobssub=3;
			ui_info_manager.instance.addTimeListen(noobs3_2Start,2,true,false,null);
		}
		public void noobs3_2Start()
		{
			Debuger.LogError("noobs3_2Start");
			_noobssub=4;
			NoobsGuide mission = MissionManager.Mission as NoobsGuide;
            mission.showHiddenMonster();
			ui_info_manager.instance.addTimeListen(noobs3_2Show,4,true,false,null);
		}
		public void noobs3_2Show()
		{
			Debuger.LogError("noobs3_2End");
			_noobssub=5;
			UIGuide.instance.finishSub(sys_type.noobs3,0);
			guideStep(0);
			UIGuide.instance.onEndClick=noobs3_2Next;
			// Tutorial 3 now shows the ultimate button that initNoobs hid. jihuoClick ends this
			// step when the button is pressed.
			jihuo_button.gameObject.SetActive(true);
		}
		public void noobs3_2Next()
		{
			float scale=Screen.height/(640.0f);
			// Screen.width/scale*0.5 is half the UI width, so this points 48 units in from the
			// right edge. On 1280x720 that gives x ≈ 568.9 - 48 ≈ 521.
			Vector3 sp0=new Vector3(Screen.width/scale*0.5f-48,-276,0);
			UIGuide.instance.setTouchPos(sys_type.noobs3,1,sp0);
		}
		public void noobs3_2End()
		{
			_noobssub=6;
			UIGuide.instance.endTouch();
			releaseGuide();
		}
		public void noobs2_1Start()
		{
			Debuger.LogError("noobs2_1Start");
			_noobssub=1;
			UIGuide.instance.setGuide(sys_type.noobs2);
			guideStep(0);
			IAgent a=MissionUtility.UIAgent(0);
			if(a!=null)
			{
				a.Attributes.ModifyAttribute(ModifierType.EP,mud.combat.attribute.AttributeType.NUMERICAL,1000f,false,a);	//恢复全部能量
			}
			UIGuide.instance.onEndClick=noobs2_1Next;
		}
		public void noobs2_1Next()
		{
			// Swipes upward 200 units from slot 0's x at y -240, ending at -40.
			Vector3 vlp=heroList[0].transform.localPosition;
			vlp.y=-240;
			Vector3 vlp2=vlp;
			vlp2.y+=200;
			UIGuide.instance.setTouchTrans(sys_type.noobs2,0,vlp,vlp2,1.0f);
		}
		public void noobs2_1End()
		{
			Debuger.LogError("noobs2_1End");
			_noobssub=2;
			releaseGuide();
			UIGuide.instance.endTouchTrans();
			// Step 2 resumes the battle, and noobs2_2Start repeats the lesson for slot 1 after 8
			// s.
			ui_info_manager.instance.addTimeListen(noobs2_2Start,8,true,false,null);
		}
		public void noobs2_2Start()
		{
			Debuger.LogError("noobs2_2Start");
			_noobssub=3;
			guideStep(0);
			UIGuide.instance.finishSub(sys_type.noobs2,0);
			IAgent a=MissionUtility.UIAgent(1);
			if(a!=null)
			{
				a.Attributes.ModifyAttribute(ModifierType.EP,mud.combat.attribute.AttributeType.NUMERICAL,1000f,false,a);	//恢复全部能量
			}
			UIGuide.instance.onEndClick=noobs2_2Next;
		}
		public void noobs2_2Next()
		{
			// Delays the pointer by 4 s. noobs2_2End removes the pending noobs2_2Show in case slot
			// 1 is tapped before it fires.
			ui_info_manager.instance.addTimeListen(noobs2_2Show,4,true,false,null);
		}
		public void noobs2_2Show()
		{
			Debuger.LogError("noobs2_2Show");
			Vector3 vlp=heroList[1].transform.localPosition;
			vlp.y=-240;
			Vector3 vlp2=vlp;
			vlp2.y+=200;
			UIGuide.instance.setTouchTrans(sys_type.noobs2,1,vlp,vlp2,1.0f);
		}
		public void noobs2_2End()
		{
			Debuger.LogError("noobs2_2End");
			_noobssub=4;
			UIGuide.instance.endTouchTrans();
			ui_info_manager.instance.removeTimeListen(noobs2_2Show);
			releaseGuide();
		}
		public void noobs2_3Init()
		{
			Debuger.LogError("noobs2_3Init");
			// Reveals a hidden monster, and after 2 s noobs2_3Init2 registers CombatController's
			// third stage. That stage delivers the enemy to noobs2_3Start.
			_noobssub=5;
			NoobsGuide mission = MissionManager.Mission as NoobsGuide;
            mission.showHiddenMonster();
			ui_info_manager.instance.addTimeListen(noobs2_3Init2,2,true,false,null);
		}
		public void noobs2_3Init2()
		{
			CombatController.regNoobs3();
		}
		public void noobs2_3Start(IAgent target)
		{
			noobs2_target=target;
			Debuger.LogError("noobs2_3Start");
			_noobssub=6;
			UIGuide.instance.finishSub(sys_type.noobs2,1);
			IAgent a=MissionUtility.UIAgent(1);
			if(a!=null)
			{
				a.Attributes.ModifyAttribute(ModifierType.EP,mud.combat.attribute.AttributeType.NUMERICAL,1000f,false,a);	//恢复全部能量
			}
			guideStep(0);
			UIGuide.instance.onEndClick=noobs2_3Next;
			
		}
		public void noobs2_3Next()
		{
			// Setting curSlotID to 1 makes Update draw slot 1's aim along the guide finger while
			// the player is not dragging.
			curSlotID=1;
			Vector3 vlp=heroList[1].transform.localPosition;
			vlp.y=-240;
			Vector3 sp0=Camera.main.WorldToScreenPoint(noobs2_target.Position);
			float scale=Screen.height/(640.0f);
			sp0.y=(int)(sp0.y/scale)-320;
			sp0.x=(sp0.x-Screen.width*0.5f)/scale;
			sp0.z=0;
			// Drags from slot 1's column at y -240 to the target's projected UI position over 4 s,
			// using the same conversion as noobs3_1Next.
			UIGuide.instance.setTouchTrans(sys_type.noobs2,2,vlp,sp0,4);
		}
		public void noobs2_3End()
		{
			Debuger.LogError("noobs2_3End");
			// Reached through EndNewGuide once slot 1 casts by drag. The last stage,
			// noobs2_4Start, follows after 8 s.
			_noobssub=7;
			UIGuide.instance.endTouchTrans();
			releaseGuide();
			ui_info_manager.instance.addTimeListen(noobs2_4Start,8,true,false,null);
		}
		public void noobs2_4Start()
		{
			Debuger.LogError("noobs2_4Start");
			_noobssub=8;
			IAgent a=MissionUtility.UIAgent(1);
			if(a!=null)
			{
				a.Attributes.ModifyAttribute(ModifierType.EP,mud.combat.attribute.AttributeType.NUMERICAL,1000f,false,a);	//恢复全部能量
			}
			UIGuide.instance.finishSub(sys_type.noobs2,2);
			guideStep(0);
			UIGuide.instance.onEndClick=noobs2_4Next;
		}
		public void noobs2_4Next()
		{
			ui_info_manager.instance.addTimeListen(noobs2_4Show,3,true,false,null);
		}
		public void noobs2_4Show()
		{
			Debuger.LogError("noobs2_4Show");
			IAgent originalAgent = MissionUtility.UIAgent(1);
			// Uses slot 1's live target at display time. If it has none, no pointer is shown, and
			// noobs2_4End still clears this listener.
			IAgent target=originalAgent.AIController.m_InputData.targetAgent;
			if(target!=null)
			{
				Vector3 vlp=heroList[1].transform.localPosition;
				vlp.y=-240;
				Vector3 sp0=Camera.main.WorldToScreenPoint(target.Position);
				Debuger.LogError(target.dummyGameObject.name+"   MathDisance:"+sp0);
				float scale=Screen.height/(640.0f);
				sp0.y=(int)(sp0.y/scale)-320;
				sp0.x=(sp0.x-Screen.width*0.5f)/scale;
				sp0.z=0;
				UIGuide.instance.setTouchTrans(sys_type.noobs2,3,vlp,sp0,4);
			}
		}
		public void noobs2_4End()
		{
			Debuger.LogError("noobs2_4End");
			_noobssub=9;
			releaseGuide();
			UIGuide.instance.endTouchTrans();
			ui_info_manager.instance.removeTimeListen(noobs2_4Show);
		}
		public void noobs1_1Start()
		{
			Debuger.LogError("noobs1_1Start");
			_noobssub=1;
			UIGuide.instance.setGuide(sys_type.noobs1);
			guideStep(0);
			UIGuide.instance.onEndClick=noobs1_1Next;
		}
		public void noobs1_1Next()
		{
			Vector3 vlp=heroList[1].transform.localPosition;
			vlp.y=-240;
			UIGuide.instance.setTouchPos(sys_type.noobs1,0,vlp);
		}
		/// <summary>
		/// Polled every frame by Update while noobsLevel is 0. It acts only at step 2, on the frame
		/// the mouse button goes down.
		/// </summary>
		public void noobs1_1End()
		{
			if(_noobssub==2)
			{
				if(Input.GetMouseButtonDown(0))
				{
					Debuger.LogError("noobs1_1End");
					Vector3 tvp=Input.mousePosition;
					// Turns the press into pixels from the screen center with no UI scaling. A
					// press at the center of a 1280x720 screen is about 84.1 px from (-76,36),
					// which is under 90, so it is accepted.
					tvp.x-=Screen.width/2f;
					tvp.y-=Screen.height/2f;
					tvp.z=0;
					Vector3 vlp=new Vector3(-76,36,0);
					float dis=Vector3.Distance(vlp,tvp);
					if(dis>=90)
					{
					return;
					}
					_noobssub=3;
					UIGuide.instance.endTouch();
					releaseGuide();
					ui_info_manager.instance.addTimeListen(_noobs1_2Init,5,true,false,null);
				}
			}
		}
		/// <summary>
		/// Registered at 5 s by noobs1_1End. Its revealed monster presumably leads to
		/// noobs1_2Start, which needs step 3.
		/// </summary>
		public void _noobs1_2Init()
		{
			Debuger.LogError("_noobs1_2Init");
			NoobsGuide mission = MissionManager.Mission as NoobsGuide;
            mission.showHiddenMonster();
		}
		/// <summary>
		/// Ignores a null agent and any call outside step 3, so only the first delivery counts. The
		/// guide appears 0.5 s later.
		/// </summary>
		public void noobs1_2Start(IAgent agent)
		{
			if(agent==null)
				return;
			if(_noobssub!=3)
				return;
			noobs2_target=agent;
			Debuger.LogError("noobs1_2Start");
			_noobssub=4;
			ui_info_manager.instance.addTimeListen(noobs1_2Show,0.5f,true,false,null);
		}
		public void noobs1_2Show()
		{
			_noobssub=5;
			guideStep(0);
			UIGuide.instance.finishSub(sys_type.noobs1,0);
			UIGuide.instance.onEndClick=noobs1_2Next;
		}
		public void noobs1_2Next()
		{
			Vector3 sp0=Camera.main.WorldToScreenPoint(noobs2_target.Position);
			Debuger.LogError(noobs2_target.dummyGameObject.name+"   MathDisance:"+sp0);
			float scale=Screen.height/(640.0f);
			sp0.y=(int)(sp0.y/scale)-320;
			sp0.x=(sp0.x-Screen.width*0.5f)/scale;
			sp0.z=0;
			UIGuide.instance.setTouchPos(sys_type.noobs1,1,sp0);
		}
		public void noobs1_2End()
		{
			// Finishes tutorial 1 only at level 0 step 5.
			if(noobsLevel==0&&_noobssub==5)
			{
				Debuger.LogError("noobs1_2End");
				_noobssub=6;
				UIGuide.instance.endTouch();
				releaseGuide();
			}
		}
		
		/// <summary>
		/// Shows or hides the slot's label and first star sprite. slotDragEnd shows them while a
		/// skill is queued, and initHeros hides them.
		/// </summary>
		public void setSkillTargetLabel(int idx,bool flg)
		{
			heroList[idx].label.enabled=flg;
			heroList[idx].starsp[0].enabled=flg;
		}
		
		/// <summary>
		/// Every call passes 0. Any num up to 5 stops the battle speed and sets isInLeft, which
		/// freezes the countdown, and inGuideStop, which blocks cancelLeft from resuming.
		/// </summary>
		public void guideStep(int num)
		{
			Debuger.LogError("guildeStep:"+num);
			if(num<=5)
			{
				GearController.Accelerate(0);
				isInLeft=true;
				inGuideStop=true;
			}
		}
		/// <summary>
		/// Undoes guideStep by restoring the speed chosen in speednum.
		/// </summary>
		public void releaseGuide()
		{
			Debuger.LogError("releaseGuide");
			showSpeed();
			inGuideStop=false;
			isInLeft=false;
		}
		
		
		/// <summary>
		/// flg true plays the tip tween backward at once, and false plays it forward after a 1 s
		/// delay.
		/// </summary>
		public void setTipShow(string stext,bool flg)
		{
				tip_label.text=stext;
				if(flg)
				{
						tip_window.PlayReverse();
				}
				else
				{
					tip_window.delay=1.0f;
					tip_window.PlayForward();
				}
		}

		/// <summary>
		/// Checks the tutorial triggers first; each fires only when curlive is 0 at the listed
		/// step. Then a share of the remaining money and boxes drops.
		/// </summary>
		public void onMonsterDead(int alive,bool isboss,GameObject obj,int curlive)
		{
			if(noobsLevel==1&&_noobssub==4&&curlive==0)
			{
				noobs2_3Init();
			}
			if(noobsLevel==2&&_noobssub==2&&curlive==0)
			{
				noobs3_2Init();
			}
			if(noobsLevel==3&&_noobssub==0&&curlive==0)
			{
				noobs4_1Init();
			}
			if(money_total!=0)
			{
				// Each death takes an even share of what is left. With 300 left and alive 2, 100
				// drops and the counter shows 100. When alive is 1 or less, everything left drops.
				// A zero share returns before the box part runs.
				int vmoney=money_total/(alive+1);
				if(alive<=1)
				{
					vmoney=money_total;
				}
				if(vmoney==0)
				{
					return;
				}
				money_total-=vmoney;
				setMoney(_money_total-money_total);
			}
			if(box_total!=0)
			{
				int vbox=1;
				if(alive<=1)
				{
					vbox=box_total;
				}
				else if(isboss)
				{
					vbox=1;
				}
				else
				{
					// Random.Range with ints excludes the top value. With alive 4, vg is 0 to 3,
					// and 0 or 1 drops nothing, so the chance of a drop is half.
					int vg=UnityEngine.Random.Range(0,alive);
					if(vg<alive/2)
					{
						vbox=0;
					}
				}
				if(vbox==0)
				{
					return;
				}
				box_total-=vbox;
				// Lays the boxes on a square grid that is 3 units apart in x and 2 units back in
				// z. Five boxes give cellSize 3, and box 4 lands at x+3, z-2.
				int cellSize=Mathf.CeilToInt(Mathf.Sqrt(vbox));
				for(int i=0;i<vbox;i++)
				{
					Vector3 vp=obj.transform.position;
					vp.x+=3*(i%cellSize);
					vp.z-=2*(i/cellSize);
					showDropBox(vp,obj.transform.parent);
				}
			}
		}
		public void ClearPrize()
		{
			box_total=0;
			money_total=0;
			_money_total=0;
			_box_total=0;
		}
		
		/// <summary>
		/// Fires every hero's ultimate through CombatController.AllFire. The 10 s cooldown starts
		/// only when that call reports success. In tutorial 3 at step 5 the press also ends the
		/// guide.
		/// </summary>
		public void jihuoClick(int slotid,object dataid)
		{
			if(!CombatController.CanControl())
				return;
			Debuger.Log("jihuoClick");
			if(jihuo_button.coolFlg)
				return;
			if(noobsLevel==2&&_noobssub==5)
			{
				noobs3_2End();
			}
			bool vf=(CombatController.AllFire());
			if(vf)
			{
				jihuo_button.setCoolTime(10,10,true,true);
			}
		}
		
		public void setMineMoney(int money,int type)
		{
			mine_money=money;
			mine_type=type;
		}
		
		/// <summary>
		/// value/maxvalue is the fraction hit. With mine_money 1000 and 250 of 1000, the label is
		/// set to 250. Mine type 0 writes to the money label and any other type to the box label.
		/// </summary>
		public void mine_hitmoney(int value,int maxvalue)
		{
			float hitPercent=(float)value/(float)maxvalue;
			float hitmoney=hitPercent*mine_money;
			if(hitmoney==0)
			{
				return;
			}
			if(mine_type==0)
			{
                setMoney((int)hitmoney);
			}
			else
			{
                setBoxLabel((int)hitmoney);
			}
		}
		
		/// <summary>
		/// flg true lights slot idx. flg false clears whichever slot the previous call named.
		/// lastidx is updated even when idx is out of range.
		/// </summary>
		public void setJiHuoTarget(int idx,bool flg)
		{
			if(idx<heroList.Count)
			{
				if(flg)
					heroList[idx].bk.enabled=flg;
				else
					heroList[lastidx].bk.enabled=flg;
			}
			lastidx=idx;
		}
		
		/// <summary>
		/// Item id 2 is money, and if it appears more than once the last count wins. Every other
		/// prize entry counts as one box, whatever its itemcount.
		/// </summary>
		public void fight_battle(List<giteminfo> prizes,int key)
		{
			fight_key=key;
			box_total=0;
			money_total=0;
			_money_total=0;
			foreach(giteminfo b in prizes)
			{
				if(b.itemid==2)
				{
					money_total=b.itemcount;
					_money_total=money_total;
				}
				else
				{
					box_total++;
				}
			}
			_box_total=0;
			Debuger.LogError("getPrize money_total:"+money_total+" box_total:"+box_total);
		}
		public void speedClick()
		{
			// Cycles between 1 and 2, applies the speed at once and stores the choice under
			// fight_speed.
			if(speednum>=2)
			{
				speednum=1;
			}
			else
			{
				speednum++;
			}
			GearController.Accelerate(speednum*1000);
			if(speednum<=1)
			{
				speed_sp.spriteName="x1";
			}
			else
			{
				speed_sp.spriteName="x2";
			}
			PlayerPrefs.SetInt("fight_speed",speednum);
		}
		
		/// <summary>
		/// Reapplies the current speed without storing it. It is used to resume after a pause set
		/// to 0.
		/// </summary>
		private void showSpeed()
		{
			GearController.Accelerate(speednum*1000);
			if(speednum<=1)
			{
				speed_sp.spriteName="x1";
			}
			else
			{
				speed_sp.spriteName="x2";
			}
		}
		
		/// <summary>
		/// True when the target lies within 30° of the agent's flattened forward direction, meaning
		/// the agent already faces it. A target straight ahead gives 0° and true, and one at 45°
		/// gives false. Callers use false to make the agent turn first.
		/// </summary>
		public bool isTurnning(IAgent agent,Vector3 to)
		{
			Vector3 ftarget=agent.transform.forward;
			ftarget.y=0;
			Vector3 vp=to-agent.Position;
			float angle=Vector3.Angle(vp,ftarget);
			if(Mathf.Abs(angle)<=30)
			{
				return true;
			}
			return false;
		}
		
		public void slotDragStart(int slotid,object dataid)
		{
			if(!CombatController.CanControl())
				return;
			if(noobsLevel==0)
			{
				return;
			}
			if(Input.touchCount!=1)
			{
				return;
			}
			// Only the first call of a drag records the time and slot, so repeated drag events
			// keep the original start.
			if(Mathf.Approximately(dragStartTime,0))
			{
				dragStartTime=Time.realtimeSinceStartup;
				curSlotID = slotid;
			}
		}

		/// <summary>
		/// Decides between a tap and a drag aim by hold time. It then casts at once, queues the
		/// skill for the AI to walk or turn and cast later, or cancels, as the checks below decide.
		/// </summary>
		public void slotDragEnd(int slotid)
		{
			if(noobsLevel==0)
			{
				return;
			}
			// The projectors are removed before any other check so the aim vanishes even when the
			// release is cancelled.
			if(effect!=null)
			{
				effect.parent=null;
				ResourceUtility.Despawn(effect);
				effect=null;
			}
			if(noEffect!=null)
			{
				noEffect.parent=null;
				ResourceUtility.Despawn(noEffect);
				noEffect=null;
			}
			if(noobsLevel==-1)
			{
				// Outside tutorials, UpdateEffect paused the battle while aiming, and that pause
				// is resumed here.
				GearController.OnResume();
			}
			IAgent agent=MissionUtility.UIAgent(slotid);
			if(agent==null||agent.Dead)
			{
				dragStartTime=0;
				return;
			}
			// Clears the hold that a SECTOR_ASSIGN aim set in UpdateEffect.
			agent.AIController.needStop=false;
            bool guideFocus = UIGuide.instance.focus_type == sys_type.fight;
			IAgent self=agent;
			IAgent target=agent.AIController.m_InputData.targetAgent;
			Skill skill=self.Skills.Ultimate;
			if(skill == null)
			{
				dragStartTime=0;
				return;
			}
			if(Input.touchCount!=1)
			{
				return;
			}
			Vector3 tp=Input.GetTouch(0).position;
			// A release over the bottom control strip, below con_size_y and between leftPos and
			// rightPos, cancels the order.
			if(tp.y<=InputController.con_size_y&&tp.x>=InputController.leftPos.x&&tp.x<=InputController.rightPos.x)
			{
				dragStartTime=0;
				return;
			}
			Vector3 vp=Input.mousePosition;
			if(vp.y<=InputController.con_size_y)
			{
				dragStartTime=0;
				return;
			}
			if(last_heroslot!=null)
			{
				last_heroslot.highLight.enabled=false;
			}
			heroList[slotid].highLight.enabled=true;
			last_heroslot=heroList[slotid];
			CombatController.ChangeCamera(agent);
			CombatController.SetChooseRole(agent);
			// A hold of 0.5 s or more is a drag aim. Tutorial 2 steps 1 and 3 expect taps, so
			// drags are thrown away there.
			if(Time.realtimeSinceStartup-dragStartTime>=0.5f)
			{
				if(noobsLevel==1&&_noobssub==1)
				{
					dragStartTime=0;
					return;
				}
				if(noobsLevel==1&&_noobssub==3)
				{
					dragStartTime=0;
					return;
				}
				// Circle skills need a point on the pathfinding mesh, so a release off the mesh
				// cancels them.
				if(!isInPathArea(agent,movePosition))
				{
					if(skill.skillTipsType == SkillTipsType.CIRCLE_ASSIGN || skill.skillTipsType == SkillTipsType.CIRCLE_FIXED)
					{
						dragStartTime=0;
						return;
					}
				}
				if(skill.skillTipsType==SkillTipsType.DIRECTION)
				{
					// Picks the enemy nearest the aim point within direct_skill_tip_range. If it
					// is out of range or not faced, the skill is queued so the AI follows and
					// casts; otherwise control falls through to the cast below. If no enemy is
					// found, the drag does nothing.
					IAgent enemy = MissionUtility.NearestEnemy(self, movePosition, GameDefine.direct_skill_tip_range);
					if(enemy!=null)
					{
						target=enemy;
						if(!IsInAttackRange(skill,agent,target.Position)||!isTurnning(agent,target.Position))
						{
							agent.AIController.m_InputData.sType = skill.skillTipsType;
							agent.AIController.m_InputData.targetPos = target.Position;
							agent.AIController.m_InputData.targetAgent = target;
							agent.AIController.setbFollow(true);
							agent.AIController.m_InputData.currentSkill=skill;
							agent.ADOController.Directing=true;
							agent.AIController.m_InputData.slotID=slotid;
							dragStartTime=0;
							setSkillTargetLabel(slotid,true);
							EndNewGuide(slotid);
							return;
						}
					}
					else
					{
						dragStartTime=0;
						EndNewGuide(slotid);
						return;
					}
				}
				else
				{
					// CIRCLE_ASSIGN queues when the point is beyond attack range or not faced.
					// CIRCLE_FIXED queues when the hero is more than 3 units away, for example 4
					// units gives 16 > 9, or not facing.
					bool needDir=skill.skillTipsType == SkillTipsType.CIRCLE_ASSIGN
								 && (!IsInAttackRange(skill,agent,movePosition)||!isTurnning(agent,movePosition));
					bool needFollow=skill.skillTipsType == SkillTipsType.CIRCLE_FIXED
						 		&& ((self.Position - movePosition).sqrMagnitude > 3*3 || !isTurnning(agent,movePosition));
					if(needDir|| needFollow)
					{
						agent.AIController.m_InputData.targetPos=movePosition;
						agent.AIController.m_InputData.sType = skill.skillTipsType;
						agent.ADOController.Directing=true;
						agent.AIController.m_InputData.currentSkill=skill;
						agent.AIController.m_InputData.slotID=slotid;
						dragStartTime=0;
						setSkillTargetLabel(slotid,true);
						EndNewGuide(slotid);
						return;
					}
				}
			}
			if(!self.AIController.bEnableAi)
			{
				self.AIController.bEnableAi=true;
			}
			// A short tap takes the same path as skill_click. Tutorial 2 steps 6 and 8 expect
			// drags, so taps are ignored there, and a tap on the right slot advances steps 1 and
			// 3.
			if(Time.realtimeSinceStartup-dragStartTime<0.5f)
			{
				//click
				if(noobsLevel==1&&_noobssub==6)
				{
					dragStartTime=0;
					return;
				}
				if(noobsLevel==1&&_noobssub==8)
				{
					dragStartTime=0;
					return;
				}
				bool f=NGUITools.IsChild(heroList[slotid].transform,UICamera.currentTouch.current.transform);
				skill_click(slotid);
				if(noobsLevel==1&&_noobssub==1&&slotid==0)
				{
					noobs2_1End();
				}
				if(noobsLevel==1&&_noobssub==3&&slotid==1)
				{
					noobs2_2End();
				}
			}
			else
			{
				// Steps 1 and 3 return here without resetting dragStartTime.
				if(noobsLevel==1&&_noobssub==1)
				{
					return;
				}
				if(noobsLevel==1&&_noobssub==3)
				{
					return;
				}
				// NO skills have nothing to aim, so a drag casts them like a tap.
				if(skill.skillTipsType == SkillTipsType.NO)
				{
					skill_click(slotid);
				}
				else if(skill.skillTipsType==SkillTipsType.DIRECTION)
				{
					// Casts on the enemy found above, which reaches here only when it is in range
					// and faced.
					MissionUtility.UseSkill(skill.id, skill.level, skill.skillTarget, self, target);
					self.AIController.m_InputData.currentSkill=null;
					setSlotTween(slotid);
					EndNewGuide(slotid);
				}
				else
				{
					// Teammate skills go to whoever WeaknessTeammate returns within attackRange.
					// If it returns none, nothing is cast but the queued skill is still cleared.
					if(skill.skillTarget == SkillTarget.TEAMMATE)
					{
						IAgent mate=MissionUtility.WeaknessTeammate(self, skill.attackRange);
						if(mate!=null)
						{
							MissionUtility.UseSkill(skill.id, skill.level, skill.skillTarget, self, mate, movePosition);
						}
					}
					else
					{
						MissionUtility.UseSkill(skill.id, skill.level, skill.skillTarget, self, null, movePosition);
					}
					self.AIController.m_InputData.currentSkill=null;
					setSlotTween(slotid);
					EndNewGuide(slotid);
				}
			}
			// Any move in progress is stopped once the release has been handled.
			if(self.ADOController.Moving)
			{
				self.ADOController.Stop();
			}
			dragStartTime = 0;
		}
		
		/// <summary>
		/// Advances tutorial 2 steps 6 and 8 only when slot 1 completes a drag cast or queue.
		/// </summary>
		public void EndNewGuide(int slotid)
		{
			if(noobsLevel==1&&_noobssub==6 && slotid == 1)
			{
				noobs2_3End();
			}
			else if(noobsLevel==1&&_noobssub==8 && slotid == 1)
			{
				noobs2_4End();
			}
		}
		
		public void setMoney(int num)
		{
			// Sets the count directly and restarts the scale tween from its start, so each update
			// pulses.
			labelList[0].text=num.ToString();
			labelList[0].GetComponent<TweenScale>().ResetToBeginning();
			labelList[0].GetComponent<TweenScale>().PlayForward();
		}
		public void setBoxLabel(int num)
		{
			labelList[1].text=num.ToString();
			labelList[1].GetComponent<TweenScale>().ResetToBeginning();
			labelList[1].GetComponent<TweenScale>().PlayForward();
		}
		
		/// <summary>
		/// Each box is parented under the dead monster's parent and turns into a flying particle
		/// after 1.5 s in cacheEnd.
		/// </summary>
		public void showDropBox(Vector3 vp,Transform parent)
		{
			GameObject go=Instantiate(drop_box) as GameObject;
			go.transform.parent=parent;
			go.transform.position=vp;
			StartCoroutine(cacheEnd(go));
		}
		
		
		IEnumerator  cacheEnd(GameObject stp)
		{
			yield return new WaitForSeconds(1.5f);
			stp.gameObject.SetActive(false);
			Vector3 vp=stp.transform.position;
			// The box's world position goes through the main camera's viewport into the UI
			// camera's world space, so the particle starts over the box on screen. Its local z is
			// then flattened to 0.
			GameObject go3=NGUITools.AddChild(this.gameObject,box_particle,false);
			Vector3 vp1=Camera.main.WorldToViewportPoint(vp);
			Vector3 vp2=UICamera.currentCamera.ViewportToWorldPoint(vp1);
			go3.transform.position=vp2;
			vp2=go3.transform.localPosition;
			vp2.z=0;
			go3.transform.localPosition=vp2;
			go3.SetActive(true);
			// The target is the box label's local position plus those of its parent and
			// grandparent. boxDestroy is named as the finish callback, and particleList lets
			// setActive(false) remove particles still in flight.
			TweenPosition tp3=TweenPosition.Begin(go3,1.2f,labelList[1].transform.localPosition+labelList[1].transform.parent.localPosition+labelList[1].transform.parent.parent.localPosition);
			tp3.method=UITweener.Method.EaseInOut;
			tp3.delay=0.3f;
			tp3.PlayForward();
			particleList.Add(go3);
			tp3.eventReceiver=base.gameObject;
			tp3.callWhenFinished="boxDestroy";
		}
		
		/// <summary>
		/// While a slot is held for 0.35 s or more, the aim follows the first touch. Tutorial 1 is
		/// checked every frame, and tutorial 2 steps 1 and 3 skip aiming.
		/// </summary>
		void Update()
		{
			if(noobsLevel==0)
			{
				noobs1_1End();
			}
			if(noobsLevel==1&&_noobssub==1)
			{
				return;
			}
			if(noobsLevel==1&&_noobssub==3)
			{
				return;
			}
			bool bdrag=false;
			Vector3 tp2=Vector3.zero;
			if(Input.touchCount>0)
			{
				tp2=Input.GetTouch(0).position;
			}
			if(dragStartTime!=0&&Time.realtimeSinceStartup-dragStartTime>=0.35f)
			{
				bdrag=true;
				UpdateEffect(tp2);
			}
			
			if(_noobssub==6 || _noobssub == 8)
			{
				if(noobsLevel==1&&!bdrag)
				{
					// In tutorial 2 steps 6 and 8, when not dragging, the demo aim follows the
					// guide finger. Its UI position becomes a screen pixel by adding half the
					// screen, so on 1280x720 (100,-40) becomes (740,320).
					Vector3 vp2=UIGuide.instance.touch_sp.transform.localPosition;
					vp2.x+=Screen.width/2;
					vp2.y+=Screen.height/2;
					UpdateEffect(vp2);
				}
			}
			
			
		}
		
		/// <summary>
		/// attackRange is in units of 1/250 and the agent's radius is added. Squared distances are
		/// compared, so attackRange 500 with radius 0.5 gives range 2.5, and the point is in range
		/// up to a squared distance of 6.25.
		/// </summary>
		public bool IsInAttackRange(Skill skill,IAgent agent, Vector3 position)
		{
			Vector3 targetRoleDis=position-agent.Position;
			float targetDisPow=targetRoleDis.sqrMagnitude;
			float range=((float)skill.attackRange/250f)+agent.Radius;
			if(targetDisPow<=range*range)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// is in path area.
		/// </summary>
		/// <param name="agent">Agent.</param>
		/// <param name="position">Position.</param>
		private bool isInPathArea(IAgent agent,Vector3 position)
		{
			// The mesh is queried on the x/z plane, and -1 means no triangle contains the point.
			findpos.x=position.x;
			findpos.y=position.z;
			int tnum=agent.PathFinder.getTriangleNum(findpos);
			return (tnum!=-1);
		}

		/// <summary>
		/// Works only when the point lies above the control strip or beyond its sides by
		/// con_size_x; otherwise the aim is hidden. It raycasts onto terrain, colors the projector
		/// green for a valid point or red for a circle skill off the mesh, then places it by skill
		/// type.
		/// </summary>
		private void UpdateEffect(Vector3 vp1)
		{
			if(vp1.y>InputController.con_size_y||
			   vp1.x<InputController.leftPos.x-InputController.con_size_x||
			   vp1.x>InputController.rightPos.x+InputController.con_size_x)
			{
				IAgent agent = MissionUtility.UIAgent(curSlotID);
				if(agent==null || agent.Dead)
				{
					return;
				}
				Skill skill=agent.Skills.Ultimate;
				if(skill == null)
				{
					return;
				}
				// Outside tutorials the battle freezes while aiming, and slotDragEnd resumes it.
				if(noobsLevel==-1)
				{
					GearController.OnPause();
				}
				RaycastHit hit = new RaycastHit();
				Ray ray=Camera.main.ScreenPointToRay(vp1);
				if(Physics.Raycast(ray,out hit, Mathf.Infinity,mask))
				{
					movePosition=hit.point;
					if(!string.IsNullOrEmpty(skill.skillTipEffect))
					{
						bool isCircle=skill.skillTipsType == SkillTipsType.CIRCLE_ASSIGN || skill.skillTipsType == SkillTipsType.CIRCLE_FIXED;
						bool isInPath=isInPathArea(agent,movePosition);
						if((isCircle && isInPath) || !isCircle)
                        {
							if(effect==null)
							{
								effect=ResourceUtility.Spawn(skill.skillTipEffect);
								
								ProjectorController controller = effect.GetComponent<ProjectorController>();
								if(controller != null)
								{
									controller.color = new Color(0.065f,0.902f,0.065f,1f);
									controller.Play();
								}
							}
							else
							{
								ProjectorController controller = effect.GetComponent<ProjectorController>();
								if(controller != null)
								{
									controller.color = new Color(0.065f,0.902f,0.065f,1f);
									controller.Play();
								}
							}
                        }
						else if(isCircle && !isInPath)
						{
							if(effect==null)
							{
								effect=ResourceUtility.Spawn(skill.skillTipEffect);
								
								ProjectorController controller = effect.GetComponent<ProjectorController>();
								if(controller != null)
								{
									controller.color = new Color(1,0,0,1f);
									controller.Play();
								}
							}
							else
							{
								ProjectorController controller = effect.GetComponent<ProjectorController>();
								if(controller != null)
								{
									controller.color = new Color(1,0,0,1f);
									controller.Play();
								}
							}
						}
					}
					if(effect== null)
					{
						return;
					}
					Vector3 forward = hit.point - agent.Position;
					forward.y = 0;
					forward.Normalize();
					// Circle and direction aims sit at the hit point just above the ground. Their
					// size is 1.25 times the skill range, where a range of 0 counts as 1 and so
					// gives 1.25. Direction aims use the fixed tip range instead.
					if(skill.skillTipsType == SkillTipsType.CIRCLE_ASSIGN|| skill.skillTipsType == SkillTipsType.CIRCLE_FIXED|| skill.skillTipsType == SkillTipsType.DIRECTION)
					{
						float coreRange=skill.range != 0 ? skill.range : 1;
						float range=coreRange*1.25f;
						if(skill.skillTipsType == SkillTipsType.DIRECTION)
						{
							range=GameDefine.direct_skill_tip_range;
						}
						if(effect!=null&&effect.gameObject.activeSelf)
						{
							effect.position=new Vector3(hit.point.x,0.1f,hit.point.z);
							
							ProjectorController controller = effect.GetComponent<ProjectorController>();
							if(controller != null)
							{
								controller.size=range;
								controller.Play();
							}
						}
					}
					else if(skill.skillTipsType == SkillTipsType.NO)
					{
						// A NO aim is a ring attached to and centered on the hero.
						effect.parent=agent.transform;	
						effect.localPosition=new Vector3(0,0.1f,0);
						
						float coreRange=skill.range != 0 ? skill.range : 1;
						float range=coreRange*1.25f;
						ProjectorController controller = effect.GetComponent<ProjectorController>();
						if(controller != null)
						{
							controller.size=range;
							controller.Play();
						}
					}
					else if(skill.skillTipsType == SkillTipsType.SECTOR_ASSIGN)
					{
						// A sector aim attaches to the hero and stops it, dropping its target so
						// it stays put. It then turns the hero toward the aim using unscaled delta
						// time, which ignores Time.timeScale.
						effect.parent=agent.transform;	
						effect.localPosition=Vector3.zero;
						effect.localRotation=Quaternion.identity;
						agent.ADOController.Stop();
						agent.AIController.m_InputData.targetAgent=null;
						agent.AIController.needStop=true;
						if(forward != Vector3.zero)
						{
							agent.transform.rotation = Quaternion.Lerp(agent.transform.rotation,
							                                               Quaternion.LookRotation(forward),
							                                               Time.unscaledDeltaTime * GameDefine.hero_rotate_speed);
						}
					}
				}
			} 
			else
			{
				if(effect!=null)
				{
					effect.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Selects a hero and moves the camera to it. In tutorial 1, taps before step 2 are ignored
		/// except the slot 1 tap that starts step 2.
		/// </summary>
		public void slotClick(int slotid,object dataid)
		{
			if(!CombatController.GameStart)
			{
				return;
			}
			if(CombatController.GameEnd)
			{
				return;
			}
			if(noobsLevel==0)
			{
				if(slotid==1&&_noobssub==1)
				{
					_noobssub=2;
					UIGuide.instance.setTouchPos(sys_type.noobs1,0,new Vector3(-76,36,0));
				}
				else if(_noobssub<=1)
				{
					return;
				}
			}
			IAgent agent=MissionUtility.UIAgent(slotid);
			if(agent==null || agent.Dead)
			{
				return;
			}
			CombatController.SetChooseRole(agent);
			//limit the last controller's 
			if(last_heroslot != null && CombatController.Controlller != null && last_heroslot.slotid == slotid)
			{
				// Tapping the slot that is already selected still calls SetChooseRole but leaves
				// the highlight and camera alone.
				return;
			}
			if(last_heroslot!=null)
			{
				last_heroslot.highLight.enabled=false;
			}
			heroList[slotid].highLight.enabled=true;
			last_heroslot=heroList[slotid];
			
			change_cam(slotid);
		}
		public void setBossHp(int id,int curhp,int maxhp)
		{
			// The ratio is clamped to the range 0 to 1, so 300 of 1200 gives 0.25. The bar appears
			// the first time for hidden battles, battle shows or monster id 241, with the name
			// taken from monster_dict.
			float barOffset =(float)curhp/(float)maxhp;

			if(barOffset<0)
			{
				barOffset=0;
			}
			else if(barOffset>1)
			{
				barOffset=1;
			}
			boss_bar.value=barOffset;
			bool flg = (MissionManager.Mission.missionType==MissionType.HIDDENBATTLE
				||MissionManager.Mission.missionType==MissionType.BATTLESHOW
                ||id==241) && !boss_bar.gameObject.activeSelf;
			if(flg)
			{
				boss_bar.gameObject.SetActive(true);
				veldarex.MONSTER vmActor=ConfigManager.monster_dict[id];
				if(vmActor!=null)
				{
					boss_name.text=vmActor.name;
				}
			}
		}
		public void setHp(int idx,int curhp,int maxhp)
		{
			// An out-of-range index is ignored, which covers callers passing -1.
			if(idx<hp_list.Count && idx>=0)
			{
				float barOffset;
				
				barOffset=(float)curhp/(float)maxhp;

				if(barOffset<0)
				{
					barOffset=0;
				}
				else if(barOffset>1)
				{
					barOffset=1;
				}
				hp_list[idx].value=barOffset;
				// The bindsp sprite shows only when health is above 0 and below a quarter, so 200
				// of 1000 (0.2) shows it. At 0 the energy bar is also emptied.
				bool bs = (barOffset<0.25f&&barOffset>0);
				if(heroList[idx].bindsp.enabled!=bs)
				{
					heroList[idx].bindsp.enabled=bs;
				}
				heroList[idx].setSlotGray(barOffset!=0);
				if(barOffset==0)
				{
					setXp(idx,0,1);
				}
			}
		}
		
		public void setSlotEnable(int idx,bool sflg)
		{
			heroList[idx].setSlotEnable(sflg);
		}
		
		public void setXp(int idx,int curhp,int maxhp)
		{
			if(idx<xp_list.Count && idx>=0)
			{
				bool flg=false;
				float barOffset;
				
				// A ratio of 1 or more counts as full. The glow, its animation and the sound run
				// only when the full state changes, so refilling an already full bar stays silent.
				barOffset=(float)curhp/(float)maxhp;
				if(barOffset<0)
				{
					barOffset=0;
				}
				else if(barOffset>=1)
				{
					barOffset=1;
					flg=true;
				}
				bool bc=head_spList0[idx].gameObject.activeSelf;
				if(flg!=bc)
				{
					head_spList0[idx].gameObject.SetActive(flg);
					if(flg)
					{
						head_spList2[idx].Play(0.04f,0.0f,0);
						FooteffectManager.PlayEnergyFullSound();
					}
				}
					
				xp_list[idx].value=barOffset;
				#region 引导模仿
				// During the fight guide, sub-steps 1 and 2 advance when a hero with a live target
				// reaches full energy, and a swipe up from that hero's slot is shown.
				IAgent agent=MissionUtility.UIAgent(idx);
				if(agent==null||agent.Dead)
				{
					return;
				}
				IAgent self=agent;
				IAgent target=agent.AIController.m_InputData.targetAgent;
				if(target==null)
				{
					return;
				}
				bool isGuildeFocus = UIGuide.instance.focus_type == sys_type.fight;
				if(isGuildeFocus&&barOffset==1&&UIGuide.instance.sub_type==1)
				{
					Vector3 vlp=heroList[idx].transform.localPosition;
					vlp.y=-255;
					UIGuide.instance.finishSub(sys_type.fight,1);
					Vector3 vlp2=vlp;
					vlp2.y+=200;
					UIGuide.instance.setTouchTrans(sys_type.fight,2,vlp,vlp2,1.0f);
				}
				else if(isGuildeFocus&&barOffset==1&&UIGuide.instance.sub_type==2)
				{
					Vector3 vlp=heroList[idx].transform.localPosition;
					vlp.y=-255;
					UIGuide.instance.finishSub(sys_type.fight,2);
					Vector3 vlp2=vlp;
					vlp2.y+=200;
					UIGuide.instance.setTouchTrans(sys_type.fight,3,vlp,vlp2,1.0f);
				}
				#endregion
			}
		}
		
		private void change_cam(int idx)
		{
			CombatController.ChangeCamera(MissionUtility.UIAgent(idx));
		}
		
		public bool AutoFlag
		{
			get{ return auto_flg;}
			set{auto_flg=value;}
		}
		
		public bool AutoFight
		{
			set{auto_fight=value;}
			get{return auto_fight;}
		}

		/// <summary>
		/// Copies the toggle into auto_fight when control is allowed.
		/// </summary>
		public void auto_Click()
		{
			if(!CombatController.CanControl())
				return;
			auto_fight=(autoAttack.value);
		}
		
		/// <summary>
		/// Resets the screen for a new battle. Non-zero hero ids from focusHeros fill the slots in
		/// order, and the rest are hidden. The auto and speed buttons appear only outside guide
		/// battles and battle shows.
		/// </summary>
		public void initHeros()
		{
			AutoFight=autoAttack.value;
			inGuideStop=false;
			isInLeft=false;
			jihuo_button.gameObject.SetActive(!(MissionManager.Mission.missionType==MissionType.BATTLESHOW));
			left_box.SetActive(false);
			boss_bar.gameObject.SetActive(false);			
			gfubeninfo finfo=ui_info_manager.instance.getFubenInfo(UITeam.instance.fubenid);
			bool flg= !ui_info_manager.instance.checkGuideBattle(UITeam.instance.fubenid)&&!(MissionManager.Mission.missionType==MissionType.BATTLESHOW);
			autoAttack.gameObject.SetActive(flg);
			AutoFlag=true;
			if(flg)
			{
				speedbutton.gameObject.SetActive(true);
			}
			else
			{
				speedbutton.gameObject.SetActive(false);
			}
			List<int> Herolist=new List<int>();
			foreach(int a in ui_info_manager.instance.focusHeros)
			{
				if(a!=0)
				Herolist.Add(a);
			}
			int n=Herolist.Count;
			skill_List.Clear();
			// Battle shows ignore configuration and take slot i's skill and class from these
			// five-entry tables, one per slot.
			List<int> skill_icon=new List<int>{10031,10041,10051,10101,10111};
			List<int> skill_class=new List<int>{3,4,5,10,11};
			for(int i=0;i<heroList.Count;i++)
			{
				bool f=(i<n);
				heroList[i].gameObject.SetActive(f);
				heroList[i].setSlotEnable(true);
				setSkillTargetLabel(i,false);
				
				if(f)
				{
					int tp=Herolist[i];
					if(MissionManager.Mission.missionType==MissionType.BATTLESHOW)
					{
						heroList[i].dataID=tp;
						heroList[i].setHeroSprite(skill_class[i]);
						heroList[i].setHeroCol(16);
						heroList[i].bk.enabled=false;
						skill_List.Add(skill_icon[i]);
						SkillConfig skc=SkillConfigManager.GetSkillConfig(skill_icon[i]);
						if(skc!=null)
						{
							heroList[i].coolDown.spriteName=skc.icon;
						}
					}
					else
					{
						// Other missions read the hero's configuration. Its first skill gives the
						// cooldown icon, and its stage gives the frame color.
						veldarex.HERO ht=ConfigManager.hero_dict[tp];
						hero_info hif=ui_info_manager.instance.hero_InfoList[tp];
						heroList[i].dataID=tp;
						heroList[i].setHeroSprite(tp);
						heroList[i].setHeroCol(hif.server.herostage);
						heroList[i].bk.enabled=false;
						skill_List.Add(ht.skill[0]);
						SkillConfig skc=SkillConfigManager.GetSkillConfig(ht.skill[0]);
						if(skc!=null)
						{
							heroList[i].coolDown.spriteName=skc.icon;
						}
					}

					head_spList0[i].gameObject.SetActive(false);
				}
				
			}
			heroGrid.repositionNow=true;
			autoAttack.enabled=true;
			autoLock_sp.enabled=false;
			switch(MissionManager.Mission.missionType)
			{
				case MissionType.BATTLE:
					// Time limits come from fuben_endtime: index 0 for battle, hidden battle and
					// battle show, 1 for arena, 2 for mine and 3 for expedition. The tutorial has
					// a fixed 600.
					endtime=ConfigManager.common_dict["fuben_endtime"][0];
					leavebutton.setActive(true);
					break;
				case MissionType.NOOBSGUIDE:
					endtime=600;
					bool vflg=false;
					if(finfo!=null)
					{
						// In the tutorial the leave button shows only when this stage already has
						// a result above 0.
						vflg=(finfo.result>0);
					}
					leavebutton.setActive(vflg);
					break;
				case MissionType.HIDDENBATTLE:
					endtime=ConfigManager.common_dict["fuben_endtime"][0];
					leavebutton.setActive(true);
					break;
				case MissionType.BATTLESHOW:
					endtime=ConfigManager.common_dict["fuben_endtime"][0];
					leavebutton.setActive(false);
					break;
				case MissionType.ARENA:
					endtime=ConfigManager.common_dict["fuben_endtime"][1];
					// Arena forces auto attack on and locks the toggle.
					autoAttack.enabled=false;
					autoLock_sp.enabled=true;
					autoAttack.value=true;
					leavebutton.setActive(true);
					break;
				case MissionType.Expedition:
					endtime=ConfigManager.common_dict["fuben_endtime"][3];
					leavebutton.setActive(true);
					break;
				case MissionType.Mine:
					endtime=ConfigManager.common_dict["fuben_endtime"][2];
					leavebutton.setActive(true);
					break;
			}
			// Starts the countdown, with updateTime called once per second.
			ui_info_manager.instance.addTimeListen(updateTime,1,true,true,null);
			
			
			labelList[0].text="0";
			labelList[1].text="0";
			UIGameResult.instance.setHeroExp();
			jihuo_button.cleanCool();
			tip_window.SetCurrentValueToEnd();
			showSpeed();
			mine_money=0;
			end_Effect.enabled=false;
			if(last_heroslot!=null)
			{
				last_heroslot.highLight.enabled=false;
			}
			heroList[0].highLight.enabled=true;
			last_heroslot=heroList[0];
			// Clears tutorial state last, so initNoobs has to be called after this method.
			noobsLevel=-1;
		}
		
		public void getBuff(int sid,Transform tf)
		{
			if(!CombatController.CanControl())
				return;
			// Fills only the first empty slot. When all are full, the buff does not appear in the
			// bar.
			foreach(UIcommSlot fcs in buffList)
			{
				if((int)fcs.dataID==-1)
				{
					fcs.dataID=sid;
					fcs.icon.spriteName=ConfigManager.buff_dict[sid].icon;
					fcs.icon.transform.localScale=Vector3.zero;
					fcs.icon.enabled=true;
					TweenScale ts=TweenScale.Begin(fcs.icon.gameObject,0.3f,Vector3.one);
					ts.method=UITweener.Method.EaseInOut;
					// The icon grows from 0 over 0.3 s after a 1.6 s delay, while the particle
					// flies 1.2 s after a 0.3 s delay. The icon therefore appears just after the
					// particle lands at 1.5 s.
					ts.delay=1.6f;
					ts.PlayForward();
					//start buff to buff fly
					GameObject go=NGUITools.AddChild(this.gameObject,buff_particle,false);
					Vector3 vp1=Camera.main.WorldToViewportPoint(tf.position);
					Vector3 vp2=UICamera.currentCamera.ViewportToWorldPoint(vp1);
					go.transform.position=vp2;
					vp2=go.transform.localPosition;
					vp2.z=0;
					go.transform.localPosition=vp2;
					go.SetActive(true);
					TweenPosition tp=TweenPosition.Begin(go,1.2f,fcs.transform.localPosition+fcs.transform.parent.localPosition);
					tp.method=UITweener.Method.EaseInOut;
					tp.delay=0.3f;
					tp.PlayForward();
					particleList.Add(go);
					tp.eventReceiver=base.gameObject;
					tp.callWhenFinished="buffDestroy";
					break;
				}
			}
		}
		
		/// <summary>
		/// Counts a box only after its particle has arrived and waited 0.5 s.
		/// </summary>
		public IEnumerator boxDestroy(TweenPosition tp)
		{
			yield return new WaitForSeconds(0.5f);
			Destroy(tp.gameObject);
			particleList.Remove(tp.gameObject);
			_box_total++;
			setBoxLabel(_box_total);
		}
        
		public IEnumerator buffDestroy(TweenPosition tp)
		{
			yield return new WaitForSeconds(1.0f);
			Destroy(tp.gameObject);
			particleList.Remove(tp.gameObject);
		}
		
		/// <summary>
		/// Fight guide sub-step 4 finishes here and shows a swipe from (-328,-240) to (228,-240).
		/// </summary>
		public void delayToBuff()
		{
			if(UIGuide.instance.sub_type==4)
			{
				UIGuide.instance.finishSub(sys_type.fight,4);
				Vector3 vlp=heroList[0].transform.localPosition;
				vlp.x=-328;
				vlp.y=-240;
				Vector3 vlp2=vlp;
				vlp2.x+=556;
				UIGuide.instance.setTouchTrans(sys_type.fight,5,vlp,vlp2,1.0f);
			}
		}
        
		/// <summary>
		/// Uses the buff on the hero currently under control. If a teammate is out of range, or an
		/// enemy-targeted buff has no target, it returns early and the buff stays in the slot.
		/// </summary>
		public void buffslotClick(int slotid,object dataid)
		{
			if(!CombatController.CanControl())
				return;
			Debuger.LogError("buffslotClick");
			int skillid=(int)dataid;
			if(skillid==-1)
			{
				return;
			}
			if(UIGuide.instance.focus_type == sys_type.fight && UIGuide.instance.sub_type == 4)
			{
				ui_info_manager.instance.addTimeListen(delayToBuff,1.5f,true,false,null);
			}
			SkillConfig config = SkillConfigManager.GetSkillConfig(skillid);
			if(config != null)
			{
				IAgent agent=CombatController.Controlller;
				if(agent != null)
				{
					if(config.skillTarget == SkillTarget.SELF)
					{
						MissionUtility.UseSkill(config.id, 1, config.skillTarget, agent, null);
					}
					else if(config.skillTarget == SkillTarget.TEAMMATE || config.skillTarget == SkillTarget.TEAMMATEPOSITION)
					{
						IAgent mate=MissionUtility.WeaknessTeammate(agent, config.attackRange);
						if(mate != null)
						{
							agent.AIController.m_InputData.mateAgent = mate;
							Vector3 disrole=mate.Position-agent.Position;
							disrole.y=0;
							// Range is attackRange/250 plus both radii, measured on the flat
							// plane. An out-of-range teammate only becomes the move target.
							float targetRange=((float)config.attackRange/250f)+agent.Radius+mate.Radius;
							if(disrole.sqrMagnitude>targetRange*targetRange)
							{
								agent.AIController.m_InputData.targetPos = mate.Position;
								return;
							}
							MissionUtility.UseSkill(config.id, 1, config.skillTarget, agent, mate);
						}
					}
					else
					{
						IAgent play=agent.AIController.m_InputData.targetAgent;
						if(play==null)
						{
							return;
						}
						MissionUtility.UseSkill(config.id, 1, config.skillTarget, agent, agent.AIController.m_InputData.targetAgent);
					}
					agent.ADOController.Stop();
				}
			}
			
			// The buff is removed even when no configuration or agent was found. The slot is
			// cleared only if its id matches and it is the slot that was tapped.
			MissionManager.DeleteBuf(skillid);
			
			for(int i=0;i<buffList.Count;i++)
			{
				if((int)buffList[i].dataID==skillid)
				{
					if(i==slotid)
					{
						buffList[i].dataID=-1;
						buffList[i].icon.enabled=false;
						break;
					}
				}
			}
		}
        
		public void cleanBuff()
		{
			foreach(UIcommSlot fcs in buffList)
			{
				fcs.dataID=-1;
				fcs.icon.enabled=false;
			}
		}
        
		/// <summary>
		/// Pauses the battle and freezes the countdown while the text runs. textEnd resumes through
		/// releaseGuide.
		/// </summary>
		public void textStart(int num)
		{
			Debuger.LogError("textStart:"+num);
			GearController.Accelerate(0);
			isInLeft=true;
			UIMovie.instance.showText(num);
		}
		public void textEnd(int num)
		{
			releaseGuide();
		}
        
		/// <summary>
		/// Needs a full energy bar. It casts the ultimate when the target is in range and faced,
		/// and otherwise queues the skill for the AI to walk or turn and cast later.
		/// </summary>
		public void skill_click(int slotid)
		{
			if(xp_list[slotid].value<1)
			{
				return;
			}
            bool guideFocus = UIGuide.instance.focus_type == sys_type.fight;
			IAgent agent=MissionUtility.UIAgent(slotid);
			if(agent==null||agent.Dead)
			{
                Debuger.Log("skill_click0");
				return;
			}
            Debuger.Log("skill_click key:"+agent.Key);
			IAgent self=agent;
			IAgent target=agent.AIController.m_InputData.targetAgent;
			Skill skill=self.Skills.Ultimate;
			if(skill == null)
			{
                Debuger.Log("skill_click1");
				return;
			}
			ulong selfID=self.Key;
			ulong targetID=0;
			Vector3 targetPosition=Vector3.zero;
			if(skill.skillTarget == SkillTarget.ENEMY
				|| skill.skillTarget == SkillTarget.ENEMYPOSITION
				|| skill.skillTarget == SkillTarget.BLINK)
			{
				if(target == null || target.Dead)
				{
					// A missing or dead target is replaced by the nearest enemy within
					// skill.range. If none is found, nothing is queued.
					target = MissionUtility.NearestEnemy(self, self.Position, skill.range);
					if(target == null || target.Dead)//enemy is null, return;
					{
                        Debuger.Log("skill_click3");
                        return;
					}
				}
				Vector3 tagetRadius=target.Position-self.Position;
				tagetRadius.y=0;
				// Range is attackRange/250 plus both radii on the flat plane. With 750, 0.5 and
				// 0.5 the range is 4, so an enemy 5 units away (25 > 16) makes the hero follow it.
				float targetRange=((float)skill.attackRange/250f)+target.Radius+self.Radius;
				if(tagetRadius.sqrMagnitude>targetRange*targetRange)
				{
					//..暂时保存技能,导航走到后放技能 
					self.AIController.m_InputData.currentSkill=skill;
					self.AIController.m_InputData.bFollow = true;
					self.AIController.m_InputData.targetAgent=target;
					self.ADOController.Directing = true;
					self.AIController.m_InputData.slotID=slotid;
                    Debuger.Log("skill_click4");
					return;
				}
				targetID=target.Key;
				targetPosition=target.Position;
			}
			else if(skill.skillTarget == SkillTarget.TEAMMATE
				|| skill.skillTarget == SkillTarget.TEAMMATEPOSITION)
			{
				IAgent mate=MissionUtility.WeaknessTeammate(self, skill.attackRange);
				if(mate != null)
				{
					self.AIController.m_InputData.mateAgent = mate;
					Vector3 disrole=mate.Position-self.Position;
					disrole.y=0;
					float targetRange=((float)skill.attackRange/250f)+self.Radius+mate.Radius;					
					if(disrole.sqrMagnitude>targetRange*targetRange)
					{
						// When the teammate is out of range, the teammate is sent toward the
						// caster rather than the other way round.
						mate.AIController.m_InputData.targetPos = agent.Position;
						mate.AIController.m_InputData.slotID=slotid;
                        Debuger.Log("skill_click5");
						//..范围外,导航
						return;
					}
					target=mate;
				}
			}
			if(!self.AIController.bEnableAi)
			{
				self.AIController.bEnableAi=true;
			}
			// A cast needs a live target. Self-targeted skills skip the facing test, and an
			// unfaced target queues a turn instead of casting.
			if(target!=null&&!target.Dead)
			{
				if(isTurnning(self,target.Position)||skill.skillTarget == SkillTarget.SELF || skill.skillTarget == SkillTarget.SELFPOSITION)
				{
					MissionUtility.UseSkill(skill.id, skill.level, skill.skillTarget, self, target);
					self.AIController.m_InputData.currentSkill=null;
					self.AIController.m_InputData.mateAgent=null;
					self.AIController.m_InputData.sType = SkillTipsType.INVALID;
					setSlotTween(slotid);
				}
				else
				{
					self.AIController.m_InputData.currentSkill=skill;
					self.AIController.m_InputData.targetPos=target.Position;
					self.ADOController.Directing = true;
					self.AIController.m_InputData.slotID=slotid;
				}
			}
			if(self.ADOController.Moving)
			{
				self.ADOController.Stop();
			}
		}
        
		/// <summary>
		/// Restarts both cooldown sprite tweens from the beginning as cast feedback.
		/// </summary>
		public void setSlotTween(int slotid)
		{
			TweenAlpha ta=heroList[slotid].coolDown.GetComponent<TweenAlpha>();
			TweenPosition tp=heroList[slotid].coolDown.GetComponent<TweenPosition>();
			ta.ResetToBeginning();
			tp.ResetToBeginning();
			ta.PlayForward();
			tp.PlayForward();
		}
		
		public void setActive(bool flg)
		{
			gameObject.SetActive(flg);
			if(flg)
			{
				initHeros();
			}
			else
			{
				// Hiding restores normal speed, drops the timers, destroys particles still flying
				// and ends every guide, so nothing carries over to the next battle.
				GearController.Accelerate(1000);
				ui_info_manager.instance.removeTimeListen(updateTime);
				ui_info_manager.instance.removeTimeListen(delayToBuff);
				ui_info_manager.instance.removeTimeListen(noobs2_2Start);
				ui_info_manager.instance.removeTimeListen(noobs2_2Show);
				ui_info_manager.instance.removeTimeListen(noobs2_3Init2);
				ui_info_manager.instance.removeTimeListen(noobs2_4Start);
				ui_info_manager.instance.removeTimeListen(_noobs1_2Init);
				foreach(GameObject go in particleList)
				{
					if(go!=null)
					{
						Destroy(go);
					}
				}
				particleList.Clear();
				UIGuide.instance.endGuide(sys_type.fight);
				UIGuide.instance.endGuide(sys_type.noobs1);
				UIGuide.instance.endGuide(sys_type.noobs2);
				UIGuide.instance.endGuide(sys_type.noobs3);
				UIGuide.instance.endGuide(sys_type.noobs4);
			}
			end_Effect.enabled=false;
		}
		
		/// <summary>
		/// Expedition opens its own box and pauses. Other missions ask for confirmation, and arena
		/// keeps running while it asks. The countdown freezes in every case.
		/// </summary>
		public void leftFubenClick()
		{
			if(!CombatController.GameStart)
			{
				return;
			}
			if(MissionManager.Mission.missionType == MissionType.Expedition)
			{
				left_box.SetActive(true);
				GearController.Accelerate(0);
			}
			else
			{
				UIClickBox.instance.onOKClick=_leftfuben;
				UIClickBox.instance.onCancelClick=cancelLeft;
				if(MissionManager.Mission.missionType == MissionType.ARENA)
				{
					UIClickBox.instance.setText(ui_info_manager.instance.stringList[86]);
				}
				else
				{
					UIClickBox.instance.setText(ui_info_manager.instance.stringList[47]);
					GearController.Accelerate(0);
				}
			}
			isInLeft=true;
		}
		
		public void replayExpedition()
		{
			UIExpedition.instance.replay();
		}
		
		public void cancelLeft()
		{
			// Resumes speed and the countdown only when no guide pause is active.
			if(!inGuideStop)
			{
				showSpeed();
				isInLeft=false;
			}
			left_box.SetActive(false);
		}
		
		/// <summary>
		/// Marks the mission complete and reports a loss for each mission type. Battle and tutorial
		/// send 3 deaths, which gives 0 stars.
		/// </summary>
		public void _leftfuben()
		{
			isInLeft=false;
			MissionUtility.ClearPathWhenGameEnd();
			MissionManager.Mission.missionState=MissionState.COMPLETE;
			if(MissionManager.Mission.missionType == MissionType.BATTLE)
			{
				endBattle(GameResult.LOSE,3,false);
			}
			else if(MissionManager.Mission.missionType == MissionType.NOOBSGUIDE)
			{
				endBattle(GameResult.LOSE,3,false);
			}
			else if(MissionManager.Mission.missionType == MissionType.HIDDENBATTLE)
			{
				endHiddenBattle(GameResult.LOSE,3,false);
			}
			else if(MissionManager.Mission.missionType == MissionType.ARENA)
			{
				Arena em=MissionManager.Mission as Arena;
				em.mtOnCompleteLose();
			}
			else if(MissionManager.Mission.missionType == MissionType.Mine)
			{
				UIMine.instance.endRob();
			}
			else if(MissionManager.Mission.missionType == MissionType.Expedition)
			{
				UIExpedition.instance.endExpedition(false,true,new List<gherohp>(),new List<gherohp>());
			}
		}
        
		public void complete()
		{
			stopTime();
			end_Effect.enabled=true;
			// Tutorial battles also end their guides and remove every pending tutorial timer.
			if(noobsLevel>=0)
			{
				releaseGuide();
				UIGuide.instance.endGuide(sys_type.noobs1);
				UIGuide.instance.endGuide(sys_type.noobs2);
				UIGuide.instance.endGuide(sys_type.noobs3);
				UIGuide.instance.endGuide(sys_type.noobs4);
				CombatController.completeNoobs();
				ui_info_manager.instance.removeTimeListen(noobs3_1Start);
				ui_info_manager.instance.removeTimeListen(noobs4_1Start);
				ui_info_manager.instance.removeTimeListen(noobs4_1Show);
				
				ui_info_manager.instance.removeTimeListen(noobs3_2Start);
				ui_info_manager.instance.removeTimeListen(noobs3_2Show);
				
				ui_info_manager.instance.removeTimeListen(noobs2_2Start);
				ui_info_manager.instance.removeTimeListen(noobs2_2Show);
				ui_info_manager.instance.removeTimeListen(noobs2_3Init2);
				ui_info_manager.instance.removeTimeListen(noobs2_4Start);
				ui_info_manager.instance.removeTimeListen(noobs2_4Show);
				
				ui_info_manager.instance.removeTimeListen(_noobs1_2Init);
				ui_info_manager.instance.removeTimeListen(noobs1_2Show);
			}
		}

		public void endBattleShow()
		{
			ui_info_manager.instance.endbattle_flg=true;
			MissionManager.CreateHome();
			ui_info_manager.instance.joinSceneSucc();
		}

		public void endBattle(GameResult gameResult,int deadcount,bool pass)
		{
			end_Effect.enabled=false;
			endbattlereq eld=new endbattlereq();
			// A win with 0 deaths gives 3 stars, 1 death gives 2 and more give 1. A loss always
			// gives 0, and any count below 1 counts as no deaths.
			if(gameResult == GameResult.WIN)
			{
				if(deadcount==1)
				{
					eld.resultstar=2;
				}
				else if(deadcount>1)
				{
					eld.resultstar=1;
				}
				else
				{
					eld.resultstar=3;
				}
			}
			else
			{
				eld.resultstar=0;
			}
			pass_flg=pass;
			stopTime();
			eld.roleid=GameInfo.id;
			eld.chaperid=UITeam.instance.focuschapter;
			eld.fubenid=UITeam.instance.fubenid;
			eld.fubentype=UITeam.instance.eliteFlg?1:0;
			eld.key=fight_key;
			Net.SendRequest(4133, GameInfo.id, eld, GameInfo.serverid);
		}
		
		
		public void endHiddenBattle(GameResult gameResult,int deadcount,bool pass)
		{
			end_Effect.enabled=false;
			endhiddenfubenreq ehf=new endhiddenfubenreq();
			pass_flg=pass;
			stopTime();
			ehf.roleid=GameInfo.id;
			ehf.fubenid=UITeam.instance.fubenid;
			ehf.result=(gameResult == GameResult.WIN);
			ehf.key=fight_key;
			Net.SendRequest(4173, GameInfo.id, ehf, GameInfo.serverid);
		}
        
		private void updateTime()
		{
			// Frozen while a dialog, guide or text pause is open.
			if(isInLeft)
			{
				return;
			}
			endtime--;
			string ts=ui_info_manager.instance.getLeftTimeStr(endtime);
			// The last 10 seconds are wrapped in an NGUI color tag, so 11 turning to 10 turns the
			// time red.
			if(endtime<=10)
			{
				ts="[cc0000]"+ts+"[-]";
			}
			timeslot.label.text=ts;
			if(endtime<=0)
			{
				timeOutEnd();
				ui_info_manager.instance.removeTimeListen(updateTime);
				MissionUtility.ClearPathWhenGameEnd();
			}
		}
        
		public void stopTime()
		{
			ui_info_manager.instance.removeTimeListen(updateTime);
		}
		
		/// <summary>
		/// Running out of time is a loss for battle, tutorial, hidden battle and arena. Battle and
		/// tutorial send pass as true, while hidden battle sends false.
		/// </summary>
		public void timeOutEnd()
		{
			end_Effect.enabled=false;
			pass_flg=true;
			MissionManager.Mission.missionState=MissionState.COMPLETE;
			if(MissionManager.Mission.missionType == MissionType.BATTLE
				||MissionManager.Mission.missionType == MissionType.NOOBSGUIDE)
			{
				endBattle(GameResult.LOSE,3,true);
			}
			else if(MissionManager.Mission.missionType == MissionType.HIDDENBATTLE)
			{
				endHiddenBattle(GameResult.LOSE,3,false);
			}
			else if(MissionManager.Mission.missionType == MissionType.BATTLESHOW)
			{
				endBattleShow();
			}
			else if(MissionManager.Mission.missionType == MissionType.ARENA)
			{
				Arena em=MissionManager.Mission as Arena;
				em.mtOnCompleteLose();
			}
			else if(MissionManager.Mission.missionType == MissionType.Expedition)
			{
				// Expedition sends each side's health and energy, clamped at 0, with 0 used for
				// agents without attributes.
				List<gherohp> myheros=new List<gherohp>();
				foreach(IAgent a in MissionManager.Mission.Sentinels.Agents)
				{
					gherohp g=new gherohp();
					g.herotype=a.ID;
					if(a.Attributes==null)
					{
						g.hp=0;
						g.energy=0;
					}
					else
					{
						g.hp=Mathf.Max(0,(int)a.Attributes.HP);
						g.energy=Mathf.Max(0,(int)a.Attributes.EP);
					}
					myheros.Add(g);
				}
				List<gherohp> enemies=new List<gherohp>();
				foreach(IAgent a in MissionManager.Mission.Scourges.Agents)
				{
					gherohp g=new gherohp();
					g.herotype=a.ID;
					if(a.Attributes==null)
					{
						g.hp=0;
						g.energy=0;
					}
					else
					{
						g.hp=Mathf.Max(0,(int)a.Attributes.HP);
						g.energy=Mathf.Max(0,(int)a.Attributes.EP);
					}
					enemies.Add(g);
				}
				UIExpedition.instance.endExpedition(true,false,myheros,enemies);
			}
			else if(MissionManager.Mission.missionType == MissionType.Mine)
			{
				UIMine.instance.endRob();
			}
		}

        public void DelayDead(ulong key)
        {
            StartCoroutine(DelayDead2(key));
        }
        /// <summary>
        /// After 1 s the dead hero's slot is found by key and its energy is emptied. An index of -1
        /// is ignored by setXp's bounds check.
        /// </summary>
        private IEnumerator DelayDead2(ulong key)
        {
            yield return new WaitForSeconds(1f);
            int idx = MissionUtility.UIAgentIndex(key);
            instance.setXp(idx,0,1);
        }
}
