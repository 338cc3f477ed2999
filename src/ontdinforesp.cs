/*
 * Receives a tdinforesp, casts it and only logs its arrival; no state or UI is touched.
 */
using UnityEngine;
using ProtoBuf;
using td;


public class ontdinforesp : Message<tdinforesp>
{		
		public ontdinforesp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				tdinforesp data = (tdinforesp)message;
				Debuger.Log ("recv ontdinforesp");
		}
}
