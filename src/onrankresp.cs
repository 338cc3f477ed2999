/*
 * Handles rankresp: a nonzero errorcode is logged in hex, its configured text shown if non-empty,
 * and handling stops; on success UIRank receives the rank type and the list of rank entries.
 */
using UnityEngine;
using ProtoBuf;
using rank;

public class onrankresp : Message<rankresp>	
{		
		public onrankresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				rankresp data = (rankresp)message;
				Debuger.Log ("recv onrankresp");
				if (data.errorcode != 0) {
						Debuger.LogError ("recv onrankresp error" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						return;
				}
				UIRank.instance.setInfo (data.ranktype, data.rankinfos);
		}

}
