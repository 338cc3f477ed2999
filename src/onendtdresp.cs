/*
 * Receives an endtdresp, casts it and only logs its arrival; no UI or state is updated.
 */
using UnityEngine;
using ProtoBuf;
using td;

public class onendtdresp : Message<endtdresp>
{		
		public onendtdresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				endtdresp data = (endtdresp)message;
				Debuger.Log ("recv onendtdresp");
		}
}
