/*
 * NGUI image button extended with four features: string-based message dispatch, resizing that
 * keeps its BoxCollider in step, optional graying when disabled, and a countdown shown in its
 * label. An enabled click sends functionName0 and every press or release sends functionName1 to
 * eventReceiver through SendMessage, while double clicks are swallowed. A cooldown started by
 * setCoolTime is ticked down in Update, then cleared and reported through onCoolRefresh.
 */
using UnityEngine;

//按钮重写
public class UIMixButton : UIImageButton
{
	[SerializeField] [HideInInspector]
	public UnityEngine.GameObject eventReceiver;
	
	/// <summary>
	/// These are method names invoked on eventReceiver: index 0 on enabled clicks, index 1 on each
	/// OnPress call, with no enabled check here.
	/// </summary>
	public string functionName0 = string.Empty;
	public string functionName1 = string.Empty;
	
    public UISheetStyle.button_style _buttonstyle;
	//是否启用文字显示
	public UILabel mlabel;
	public bool enableLabel = true;

	//双击事件拦截
    public bool doubleClick=false;

	//冷却刷新
	public delegate void coolDelegate();
	public coolDelegate onCoolRefresh;
	public object data;

	/// <summary>
	/// The label colour is captured in Awake so that setEnabled can restore it after graying.
	/// </summary>
	Color defaultcol=Color.white;
	UISprite money_sp;
	UILabel money_label;
	Vector3 tippos = new Vector3 (0, 30, 0);
	
	public bool isHold = false;
	float cooltime=0.0f;
	public bool coolFlg=false;
	void Awake()
	{
        if (mlabel != null)
        {
            defaultcol = mlabel.color;
        }
	}


	//设置按钮显示大小
	public int height
	{
		get
		{
			if(this.target==null)
			{
				return 0;
			}
			return this.target.height;
		}
		set
		{
			if(this.target==null)
			{
				return ;
			}
			// The collider is refit only when the height actually changes; width follows the same
			// rule.
			if(target.height!=value)
			{
				target.height=value;
				setCollider();
			}
		}
	}
	
	public int width
	{
		get
		{
			if(this.target==null)
			{
				return 0;
			}
			return this.target.width;
		}
		set
		{
			if(this.target==null)
			{
				return ;
			}
			if(this.target.width!=value)
			{
				this.target.width=value;
				setCollider();	
			}
		}
	}

	/// <summary>
	/// 是否可点击
	/// </summary>
	public override bool isEnabled
	{
		get{ return base.isEnabled; }
		set
		{
			base.isEnabled=value;
		}
	}

	public void setEnabled(bool flg,bool gray)
	{
		isEnabled=flg;
		if (mlabel != null) 
		{
			if(gray)
			{
				if (flg)
				{
					mlabel.color = defaultcol; 
				}
				else 
				{
					// The disabled tint is mid-gray, 128/255 per channel with full alpha; when
					// gray is false, the label and sprite colours are left as they are.
					mlabel.color = new Color(128.0f/255, 128.0f/255, 128.0f/255,1); 
				}
			}
		}

		if(gray)
		{
			if (flg)
			{
				target.color = Color.white; 
			}
			else 
			{
				target.color = new Color(128.0f/255, 128.0f/255, 128.0f/255,1); 
			}
		}
	}

	//boxcollider大小刷新
	public void setCollider()
	{
		BoxCollider thiscol=GetComponent<BoxCollider>();
		if(thiscol!=null)
		{
			NGUITools.UpdateWidgetCollider(thiscol,true);
		}
	}

	public override void OnClick ()
	{
		// The message goes out before the base click handling, and only while the button is
		// enabled and a receiver and name are set.
		if(isEnabled && eventReceiver != null && !string.IsNullOrEmpty(functionName0))
		{
			eventReceiver.SendMessage(functionName0, this, SendMessageOptions.DontRequireReceiver);
		}
		base.OnClick ();
	}

	/// <summary>
	/// 按钮被双击
	/// </summary>
	public override void OnDoubleClick ()
	{
		//双击事件忽略文件原有绑定
	}

	public override void OnHover (bool isOver)
	{
		//悬浮
		base.OnHover (isOver);
	}


    public void setActive(bool flg)
    {
        if (this.gameObject.activeSelf == flg) return;
        // Hiding a button that is still held first sends a release, so receivers see
        // OnPress(false) before the object goes inactive.
        if (!flg && flg != isHold)
        {
            OnPress(false);
        }
        this.gameObject.SetActive(flg);
    }

	public override void OnPress (bool isOver)
	{
        // isHold records the last press state so that setActive can release the press when the
        // button is hidden.
        isHold = isOver;
		base.OnPress(isOver);
		if(eventReceiver != null && !string.IsNullOrEmpty(functionName1))
		{
			eventReceiver.SendMessage(functionName1, this, SendMessageOptions.DontRequireReceiver);
		}
	}

    public void refreash()
    {
        // The sprite set chosen by _buttonstyle is reapplied first, and the collider is refit
        // afterwards.
        UISheetStyle.setStyle(_buttonstyle, this);
        setCollider();
    }

	public void cleanCool()
	{
		coolFlg = false;
		cooltime = 0.0f;
		if(mlabel!=null)
			mlabel.text=string.Empty;
	}
	
	public void setCoolTime(float stime,float max)
	{
		cooltime = stime;
		if(mlabel!=null)
		{
			string str = ui_info_manager.instance.getTimeStr(cooltime);
			mlabel.text=str;
		}
		coolFlg = true;
	}

	void Update()
	{
		
		if(coolFlg)
		{
			// Time is subtracted before the check, so the frame that reaches zero clears the
			// countdown instead of showing it; for example, 0.01 s left and a 0.016 s frame give
			// -0.006 and trigger onCoolRefresh.
			cooltime-=Time.deltaTime;
			if(cooltime>0.0f)
			{
				if(mlabel!=null)
				{
					string str = ui_info_manager.instance.getTimeStr(cooltime);
					mlabel.text=str;
				}
			}
			else
			{
				// The countdown is cleared before the callback runs, so onCoolRefresh can start a
				// new one with setCoolTime without having it wiped.
				cleanCool();
				if(onCoolRefresh!=null)
				{
					onCoolRefresh();
				}
			}
		}
	}
}
