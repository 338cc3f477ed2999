/*
 * Keeps the live missiles and ticks each one per Excute, dropping those whose Excute returns true.
 * OnEvent forwards an event to all of them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mud.combat.missile
{
	public class MissileManager
	{
		private List<IMissile> missiles;
		
		public MissileManager()
		{
			missiles = new List<IMissile>();
		}
		
		public void Clear()
		{
			if (missiles != null)
			{
				missiles.Clear();
				// After Clear the list is null, so the manager can't take or run missiles again.
				missiles = null;
			}
		}
		
		public void Missile(IMissile missile)
		{
			missiles.Add(missile);
		}
		
		public void Excute()
		{
			int count = missiles.Count;
			// Walking backwards lets RemoveAt drop the current missile without skipping the next
			// one.
			for (int i = count - 1; i >= 0; i--)
			{
				bool delete = missiles[i].Excute();
				if (delete)
				{
					missiles.RemoveAt(i);
				}
			}
		}
		
		public void OnEvent(IEvent e)
		{
			int count = missiles.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				missiles[i].OnEvent(e);
			}
		}
	}
}
