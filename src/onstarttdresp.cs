/*
 * Receives a starttdresp, casts it and only logs its arrival; nothing else changes.
 */
using UnityEngine;
using ProtoBuf;
using td;

public class onstarttdresp : Message<starttdresp>
{		
		public onstarttdresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				starttdresp data = (starttdresp)message;
				Debuger.Log ("recv onstarttdresp");
		}
}
