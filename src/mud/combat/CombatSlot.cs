/*
 * Caches the attachment-point transforms of a character model in an array indexed by SlotType, so
 * later lookups need no hierarchy search. Attach fills the array from child names, Slot reads it,
 * and Clear releases it.
 */
using UnityEngine;
using mud.utility;

namespace mud.combat
{
public class CombatSlot
{
	/// <summary>
	/// One entry per SlotType below MAX; slots not found by Attach stay null.
	/// </summary>
	private Transform[] slots =  new Transform[(int)SlotType.MAX];
	private float damageOffset = 0;
	public float DamageOffset
	{
		set
		{
			damageOffset = value;
		}
		get
		{
			return damageOffset;
		}
	}
	public void Clear()
	{
		if (slots != null)
		{
			// After this, slots is null and Slot returns null for every type.
			System.Array.Clear(slots, 0, slots.Length);
			slots = null;
		}
	}
	public void Attach(GameObject gameObject)
	{
		if (gameObject == null)
		{
			return;
		}
		// Passing true includes inactive children, and the result also holds the root; when
		// several children share a name, the last one found wins.
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>(true) ;
		foreach (Transform transform in transforms)
		{
			string key = transform.name;
			switch (key)
			{
				case "Bip01 OverHead":
					slots[(int)SlotType.TOTTEM2] = transform;
					break;
				case "Bip01 Spine":
					slots[(int)SlotType.TOTTEM3] = transform;
					break;
				case "BJ":
                    slots[(int)SlotType.TOTTEM4] = transform;
                    break;
                case "TX001":
                    slots[(int)SlotType.TOTTEM6] = transform;
                    break;
				case "Bip01 Weapon_1":
					slots[(int)SlotType.WEAPON1] = transform;
					break;
				case "Bip01 Weapon_2":
					slots[(int)SlotType.WEAPON2] = transform;
					break;
				case "SJ":
					slots[(int)SlotType.TOTTEM5] = transform;
					break;
				 
			}
		}
		// CENTER is the object itself and BORN its parent, which is null for a root object.
		slots[(int)SlotType.CENTER] = gameObject.transform;
		slots[(int)SlotType.BORN] = gameObject.transform.parent;
	}
	public Transform Slot(SlotType slotType)
	{
		if (slots == null || slotType == SlotType.MAX)
		{
			return null;
		}
		return slots[(int)slotType];
	}
}
}
