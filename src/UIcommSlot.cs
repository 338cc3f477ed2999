/*
 * Slot widget for showing an item or hero. Its setters fill the icon, quality frame, count, stars
 * and labels from ConfigManager tables, and cleanSlot resets it to an empty, enabled state. NGUI
 * input messages are forwarded to public delegates tagged with slotid and are ignored while the
 * slot is disabled, except for drag end. A cooldown set with setCoolTime drains the coolDown fill
 * and the label in Update and fires onCoolEnd when it runs out, while a held state repeats onHold.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIcommSlot : MonoBehaviour 
{
	/// <summary>
	/// slotid is passed as the first argument of every callback, so one handler can serve many
	/// slots.
	/// </summary>
	public int slotid=0;

	public delegate void IntDelegate(int idx);
	public delegate void IntDDelegate(int idx,object id);
	public delegate void IntDDDDelegate(int idx,bool flg);
	public IntDDelegate onDoubleClick;
	public IntDDelegate onClick;
	public IntDDDDelegate onPress;
	public IntDDelegate onDrop;
	public IntDDelegate onDrag;
	public IntDelegate onDragEnd;
    public IntDDelegate onHold;
	public IntDelegate onCoolEnd;
	public IntDelegate onSelect;

	public UISprite bk;
	public UISprite icon;
	public UISprite col;
	public UILabel label;
	public UILabel num;
	public UILabel coollabel;
	public UILabel bindlabel;
	public UISprite highLight;
	public UISprite coolDown;
	public UISprite bindsp;
	public UILabel uplabel;
    /// <summary>
    /// This payload is forwarded with the click, drop, double-click and hold callbacks; onDrag
    /// instead receives the drag delta boxed as object.
    /// </summary>
    public object dataID = null;
    public UISprite pics_sp;
	[HideInInspector]
	public bool isbind=false;
	bool ishold = false;

    protected Collider mCollider;

	void Awake()
	{
		// The collider is cached here so that cleanSlot can re-enable it.
		mCollider = collider;
	}

	/// <summary>
	/// Quality 1 gives green, 2 blue, 3 purple and 4 or more orange; 0, negatives and other values
	/// stay white. An item id missing from the table leaves the frame unchanged.
	/// </summary>
	public void setItemCol(int itemid)
	{
		if(ConfigManager.item_dict.ContainsKey(itemid))
		{
			int pingzhi = ConfigManager.item_dict[itemid].pingzhi;

			string colname = "equip_frame_white";

			if(pingzhi==1)
			{
				colname="equip_frame_green";
			}
			else if(pingzhi==2)
			{
				colname="equip_frame_blue";
			}
			else if(pingzhi==3)
			{
				colname="equip_frame_purple";
			}
			else if(pingzhi>=4)
			{
				colname="equip_frame_orange";
			}
			col.spriteName=colname;
		}
	}


	public void setFuwenSprite(int itemid)
	{
		if (ConfigManager.fuwen_dict.ContainsKey(itemid))
		{
			icon.spriteName = ConfigManager.fuwen_dict[itemid].icon;
		}
	}

	public void setItemSprite(int itemid,bool setCol = true)
	{
		if(ConfigManager.item_dict.ContainsKey(itemid))
		{
			int type=ConfigManager.item_dict[itemid].type;
			// Type 2 items use the head atlas and every other type uses the item atlas; the atlas
			// is reassigned only when it differs.
			bool byHead=(type==2);
			if(byHead)
            {
                if (icon.atlas != ui_info_manager.instance.head_atlas)
                {
                    icon.atlas = ui_info_manager.instance.head_atlas;
                }
			}
			else
			{
                if (icon.atlas != ui_info_manager.instance.item_atlas)
                {
                    icon.atlas = ui_info_manager.instance.item_atlas;
                }
			}
			// Types 7 and 8 stay on the item atlas but still switch pics_sp on, so from here
			// byHead means "show pics_sp", which is true for types 2, 7 and 8.
			if(!byHead )
			{
				if(type==7 || type==8  )
					 byHead=true;
			}
			
			icon.spriteName = ConfigManager.item_dict[itemid].icon;
			if (pics_sp != null) pics_sp.enabled = byHead;
			// Passing setCol as false leaves the frame sprite as it is.
			if (setCol)
			    setItemCol(itemid);
		}
	}

    public void setHeroSprite(int heroid)
    {
        if (ConfigManager.hero_dict.ContainsKey(heroid))
        {
            {
                if (icon.atlas != ui_info_manager.instance.head_atlas)
                {
                    icon.atlas = ui_info_manager.instance.head_atlas;
                }
            }

            icon.spriteName = ConfigManager.hero_dict[heroid].icon;
            if (pics_sp != null) pics_sp.enabled = false;
        }
    }

	public void setHeroCol(int herostage)
    {
        // The stage is shifted down by one: stage 1 or below gives heroframe_0, stage 2 gives
        // heroframe_1 and stage 5 gives heroframe_4.
        herostage--;
        if (herostage < 1)
        {
            col.spriteName = "heroframe_0";
        }
        else
        {
            col.spriteName="heroframe_"+herostage.ToString();
        }
	}

	/// <summary>
	/// 当数量为0或1时，不显示
	/// </summary>
	/// <param name="snum">Snum.</param>
	public void setNumText(int snum)
	{
		if (num != null)
		{
			// Negative counts are hidden as well, because any value up to 1 clears the text.
			if(snum<=1)
			{
				num.text=string.Empty;
			}
			else
			{
				num.text=snum.ToString();
			}
			 
		}
	}


	/// <summary>
	/// starsp[0] must be set up as the template star; addStar clones it, and setStarNum shows and
	/// lays out the first num entries.
	/// </summary>
	public List<UISprite> starsp=new List<UISprite>();

	public Vector3 vp;
	public bool star_horz=false;
	public int star_padding;

	public void addStar(int num,int padding,bool horz = false)
	{
		star_horz=horz;
		star_padding=padding;
		// With an empty list, addStar records the settings and creates nothing.
		if (starsp.Count > 0) 
		{
			// vp records the template's position, which is the anchor for all later layout.
			vp=starsp[0].transform.localPosition;
			// Example: a template at depth 10 becomes 15 and its clones get 14, 13 and so on, so
			// earlier stars draw above later ones.
			starsp[0].depth+=5;
			// The loop starts at 1 because the template counts as the first star; calling addStar
			// again appends further clones to the list.
			for(int i=1;i<num;i++)
			{
                UISprite clone = UnityEngine.Object.Instantiate(starsp[0]) as UISprite;
                clone.depth -= i;
				clone.transform.parent=starsp[0].transform.parent;
				if(star_horz)
				{
					// In horz mode the clones are stacked along y at steps of height plus padding;
					// otherwise their positions are left to setStarNum.
					clone.transform.transform.localPosition=new Vector3(vp.x,vp.y+(padding+starsp[0].height)*i,0);
				}
				clone.transform.localScale=Vector3.one;
				starsp.Add(clone);
			}
		}
	}

	public List<UIMixButton> buttonList=new List<UIMixButton>();
	bool isEnabled=true;
	bool isgray = true;
	/// <summary>
	/// Graying follows the same flag. Disabling also sends onPress(slotid,false) so a listener
	/// tracking a held press sees a release before input starts being ignored.
	/// </summary>
	public void setSlotEnable(bool isable)
	{
		setSlotGray (isable);
		isEnabled=isable;
		if(!isEnabled)
		{
			if(onPress!=null)
			{
				onPress(slotid,false);
			}
		}
	}

	public void setStarNum(int num)
	{
		for(int i=0;i<starsp.Count;i++)
		{
			if(i<num)
			{
				starsp[i].enabled = true;
			}
			else
			{
				starsp[i].enabled =false;
			}
			// Outside horz mode the stars are centred on vp along x, and every star in the list is
			// repositioned, including hidden ones.
			if(!star_horz)
			{
				// For an odd count, star 0 sits at vp and the rest alternate left and right
				// outward; with width 20 and padding 4, stars 1 to 4 go to -24, +24, -48 and +48.
				if(num%2==1)
				{
					if(i==0)
					{
						starsp[i].transform.localPosition=new Vector3(vp.x,vp.y,0);
					}
					else
					{
						int xp=-(starsp[0].width+star_padding)*((i+1)/2);
						if((i%2)==0)
						{
                            xp = (starsp[0].width + star_padding) * ((i + 1) / 2);
						}
                        starsp[i].transform.localPosition = new Vector3(vp.x+xp, vp.y,0);
					}
				}
				else
				{
                    // For an even count, stars sit at half steps, with the half computed by
                    // integer division; with width 20 and padding 4 (half step 12), stars 0 to 3
                    // go to +12, -12, +36 and -36.
                    int xp = -((starsp[0].width + star_padding)/2) * (i);
					if((i%2)==0)
					{
                        xp = (starsp[0].width + star_padding) / 2 * (i + 1);
					}
					starsp[i].transform.localPosition=new Vector3(vp.x+xp,vp.y,0);
				}
			}

		}
	}


	/// <summary>
	/// Only bk and icon are tinted: white when the flag is true, mid-gray (128/255) when it is
	/// false.
	/// </summary>
	public void setSlotGray(bool isable)
	{
		isgray = isable;
        if (bk != null)
        {
            if (isable)
            {
                bk.color = Color.white;
            }
            else
            {
                bk.color = new Color(128.0f/255, 128.0f/255, 128.0f/255,1); 
            }
        }
		if (icon  != null)
		{
			if(isable)
			{
				icon.color=Color.white;
			}
			else 
			{
				icon.color=new Color(128.0f/255, 128.0f/255, 128.0f/255,1); 
			}
		}
	}
	/// <summary>
	/// The no-argument form passes null, so every label is cleared.
	/// </summary>
	public void cleanSlot()
	{
		cleanSlot(null);
	}
	/// <summary>
	/// Labels passed in ub keep their text, and every other label of the slot is emptied; for
	/// example, cleanSlot(num) keeps the count but clears label, coollabel, bindlabel and uplabel.
	/// </summary>
	public void cleanSlot(params UILabel[] ub)
	{
		if(this.col!=null)
		{
			col.enabled=false;
		}
		
		if(coolDown!=null)
		{
			coolDown.fillAmount=0;
			// The cooldown is reset here only for slots that have a coolDown sprite.
			cleanCool();
		}
		
		if(highLight!=null)
		{
			highLight.enabled=false;
		}
		if(bindsp!=null)
		{
			bindsp.enabled=false;
		}
		if(icon!=null)
		{
			icon.enabled=false;
		}
		
		bool hasnum=false;
		bool haslbl=false;
		bool hascoollbl=false;
		bool hasbindlbl=false;
		bool hasuplbl=false;
		if(ub!=null)
		{
			foreach(UILabel temp in ub)
			{
				// Null entries and labels that match none of the slot's labels have no effect.
				if(temp==null) continue;
				if(num!=null && temp.Equals(num))
				{
					hasnum=true;
				}
				if(label!=null && temp.Equals(label))
				{
					haslbl=true;
				}
				if(coollabel!=null && temp.Equals(coollabel))
				{
					hascoollbl=true;
				}
				if(bindlabel!=null && temp.Equals(bindlabel))
				{
					hasbindlbl=true;
				}
				if(uplabel!=null && temp.Equals(uplabel))
				{
					hasuplbl=true;
				}
			}
		}
		if(num!=null && !hasnum)
		{
			num.text=string.Empty;
		}
		if(label!=null && !haslbl)
		{
			label.text=string.Empty;
		}
		if(coollabel!=null && !hascoollbl)
		{
			coollabel.text=string.Empty;
		}
		if(bindlabel!=null && !hasbindlbl)
		{
			bindlabel.text=string.Empty;
		}
		if(uplabel!=null && !hasuplbl)
		{
			uplabel.text=string.Empty;
		}
		// setSlotEnable(true) restores the white tint and lets events through again; it does not
		// send onPress.
		setSlotEnable (true);
        if (mCollider != null)
        {
            mCollider.enabled = true;
        }
		// setStarNum(0) hides every star and, outside horz mode, lays the stars out as for an even
		// count.
		setStarNum (0);
	}

	#region 事件

	void OnSelect()
	{
		if(!isEnabled)
		return;
		if(onSelect!=null)
		{
			onSelect(slotid);
		}
	}

	void OnClick()
	{
		if(!isEnabled)
		return;
		if(onClick!=null)
		{
			onClick(slotid,dataID);
		}
	}
	
	void OnPress(bool flg)
	{
		if(!isEnabled)
			return;
		if(onPress!=null)
		{
			onPress(slotid,flg);
		}
	}

    public void cleanHold()
    {
        ishold = false;
    }
	
	void OnDrop(GameObject go)
	{
		if(!isEnabled)
		return;
		if(onDrop!=null)
		{
			onDrop(slotid,dataID);
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		if(!isEnabled)
		return;
		if(onDrag==null) return;
		// The Vector2 delta is boxed into the object parameter of onDrag.
		onDrag(slotid,delta);
	}

	/// <summary>
	/// There is no isEnabled check here, so a drag that started before the slot was disabled still
	/// reports its end.
	/// </summary>
	void OnDragEnd()
	{
		if(onDragEnd!=null)
		{
			onDragEnd(slotid);
		}
	}

	void OnDoubleClick()
	{
		if(!isEnabled)
		return;
		if(onDoubleClick!=null)
		{
			onDoubleClick(slotid,dataID);
		}
	}
	#endregion


	/// <summary>
	/// maxcool is the full duration used for the fill ratio, and needstrFlg chooses formatted time
	/// text over whole seconds.
	/// </summary>
	public bool coolFlg=false;
	float cooltime=0.0f;
	float lasttime = 0;
	float maxcool=0f;
	bool needstrFlg=false;

	public void cleanCool()
	{
		coolFlg = false;
		cooltime=0.0f;
		maxcool = 0f;
		if(coolDown!=null)
			coolDown.enabled = false;
		if(coollabel!=null)
			coollabel.text = string.Empty;
	}
	
	/// <summary>
	/// Example: stime 3.7 and max 10 give fill 0.37 and, with needstr false, the label text "3";
	/// with needPic false the fill sprite is hidden but the countdown still runs.
	/// </summary>
	public void setCoolTime(float stime,float max,bool needPic,bool needstr)
	{
		cooltime = stime;
		maxcool=max;
		needstrFlg=needstr;
		if(coolDown!=null)
		{
			coolDown.fillAmount=cooltime/maxcool;
			coolDown.enabled=needPic;
		}
		if(coollabel!=null)
		{
			string str = ui_info_manager.instance.getTimeStr(cooltime);
			if(!needstrFlg)
				str = ((int)cooltime).ToString();
			coollabel.text=str;
		}
		coolFlg = true;
	}
	

	void Update()
	{
		if(coolFlg)
		{
			// The remaining time is tested before it is reduced, so clearing and onCoolEnd happen
			// on the frame after cooltime drops to zero or below.
			if(cooltime>0.0f)
			{
				cooltime-=Time.deltaTime;
				
				if(coolDown!=null)
				{
					coolDown.fillAmount=cooltime/maxcool;
				}
				if(coollabel!=null)
				{
					string str = ui_info_manager.instance.getTimeStr(cooltime);
					if(!needstrFlg)
					str=  ((int)cooltime).ToString();
					coollabel.text=str;
				}
			}
			else
			{
				// The cooldown is cleared before onCoolEnd runs, so the callback can start a new
				// one.
				cleanCool();
				if(onCoolEnd!=null)
				{
					onCoolEnd(slotid);
				}
			}
		}
        // While ishold is set, onHold repeats with more than 0.2 s between calls; cleanHold stops
        // the repeats.
        if (ishold && onHold!=null && Time.time - lasttime > 0.2f)
        {
            onHold(slotid, dataID);
            lasttime = Time.time;
        }
	}
}
