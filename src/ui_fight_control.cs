/*
 * Contains three classes: a controller that configures a lightning effect between two transforms
 * and shows or hides it, a holder for one strike's path-point arrays, and a pop-up scroll list.
 * The list pools UIcommSlot copies of copyLabel under a UIGrid and reuses them across calls.
 * Surplus copies are hidden, and clicks are reported by index. Like UICount, the list subscribes
 * to UICamera.onPressOff while shown and closes when a press lands outside it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ThunderLineController : MonoBehaviour
{
    private Thunder thunder;
    private ThunderGeneratorLine thunderGeneratorLine;

    public Transform a, b;
    public float frequency;
    public float amplitude;
    public int strike;
    public int section;
    public float thickness;
    public Color color;
    public float lightIntensity;

    private void Awake()
    {
        thunder = gameObject.GetComponent<Thunder>();
        thunderGeneratorLine = gameObject.GetComponent<ThunderGeneratorLine>();
        // The object starts inactive and only Play turns it on; calling Play again reapplies the
        // current field values.
        gameObject.SetActive(false);
    }

    public void Play()
    {
        // If a component or an endpoint is missing, Play does nothing and the object stays as it
        // was.
        if (thunder == null || thunderGeneratorLine == null || a == null || b == null)
        {
            return;
        }
        
        thunder.iThunderNBStrike = strike;
        thunder.iThunderNbSection = section;
        thunder.fThunderThickness = thickness;
        thunder.oThunderColor = color;
        thunder.fLightIntensity = lightIntensity;

        thunderGeneratorLine.StartPoint = a;
        thunderGeneratorLine.EndPoint = b;
        thunderGeneratorLine.MovementSpeed = frequency;
        thunderGeneratorLine.MovementAmplitude = amplitude;

        gameObject.SetActive(true);
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }
}
public class ThunderStrike
{
    public int m_iNbSection;
    public Vector3[] m_vPathPointArray;
    public Vector3[] m_vOriginPathPointArray;
    public float m_fParticularThicknees = -1f;
    public ThunderStrike(int iNbSection)
    {
        m_iNbSection = iNbSection;
        // Both arrays hold exactly iNbSection points, and a negative count throws when the arrays
        // are created.
        m_vPathPointArray = new Vector3[m_iNbSection];
        m_vOriginPathPointArray = new Vector3[m_iNbSection];
    }
}

public class UICommScroll : MonoBehaviour 
{
    public delegate void IntDelegate(int idx);
	public UIScrollView scroll;
	public UIGrid ugrid;
	public UIcommSlot copyLabel;
	
	public IntDelegate onIdxClick;

	/// <summary>
	/// This pool of created slots is indexed by position; within this class, entries are only
	/// added, never removed, and surplus ones are deactivated.
	/// </summary>
	List<UIcommSlot> objList = new List<UIcommSlot>();
	public void setActive(bool flg)
	{
		this.gameObject.SetActive(flg);
		if(flg)
		{
            UICamera.onPressOff -= offWindow;
            UICamera.onPressOff += offWindow;
		}
		else
		{
            UICamera.onPressOff -= offWindow;
		}
	}

	private void OnDestroy()
	{
		UICamera.onPressOff -= offWindow;
	}

	public void offWindow()
	{
		if(UICamera.currentTouch.pressed != null && UICamera.currentTouch.pressed.transform.IsChildOf(transform))
		{
			return ;
		}
		setActive(false);
	}

	/// <summary>
	/// Shows one slot per string in order, then hides every pooled slot past the list, repositions
	/// the grid and resets the scroll; with 5 pooled slots and 3 strings, slots 3 and 4 are hidden,
	/// and an empty list hides them all.
	/// </summary>
	public void addStringChild(List<string> ulist)
	{
		for(int i=0;i<ulist.Count;i++)
		{
			UIcommSlot obj=notifyObj(i,true,0);
			obj.label.text=ulist[i];
		}
		notifyObj(ulist.Count,false,0);
		ugrid.Reposition();
		ResetScroll();
	}

	public void ResetScroll()
	{
		scroll.ResetPosition();
	}

	/// <summary>
	/// Only the slot index is forwarded to onIdxClick.
	/// </summary>
	public void OnSlotClick(int slotid,object dataid)
	{
		if(onIdxClick!=null)
		{
			onIdxClick(slotid);
		}
	}
	
	public UIcommSlot notifyObj(int i,bool isactive,int stypeid)
	{
		if(isactive)
		{
			// Only one clone is made per call, so i must not exceed objList.Count; addStringChild
			// meets this by counting up from 0, and each new clone's slotid equals its index.
			if(i>=objList.Count)
			{
				UIcommSlot temp=UnityEngine.Object.Instantiate(copyLabel) as UIcommSlot;
				temp.name="slot"+objList.Count.ToString();
				temp.gameObject.transform.parent=this.ugrid.transform;
				temp.gameObject.transform.localPosition=Vector3.zero;
				temp.gameObject.transform.localScale=Vector3.one;
				temp.slotid=i;
				objList.Add(temp);
			}
			if(!objList[i].gameObject.activeSelf)
			{
				objList[i].gameObject.SetActive(true);
			}
            // The handler and dataID are reassigned on every reuse, so a pooled slot always
            // reports through this list.
            objList[i].onClick = OnSlotClick;
			objList[i].dataID=stypeid;
			return objList[i];
		}
		else
		{
			// Deactivates slot i and every later one; if i is past the end of the pool there is
			// nothing to hide and null is returned.
			if(i<objList.Count)
			{
				for(int j=i;j<objList.Count;j++)
				{
					if(objList[j].gameObject.activeSelf)
					{
						objList[j].gameObject.SetActive(false);
					}
				}
			}
            else
            {
                return null;
            }
		}

		
		// In the hide branch this returns slot i, which is now inactive.
		return objList[i];
	}
}
