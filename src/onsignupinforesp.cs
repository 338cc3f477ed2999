/*
 * Handles signupinforesp: a nonzero errorcode is logged in hex and its configured text shown if
 * any, then it returns; on success the whole reply object goes to UICheckin.instance.setInfo.
 */
using UnityEngine;
using signup;
using ProtoBuf;

public class onsignupinforesp : Message<signupinforesp>	
{		
		public onsignupinforesp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				signupinforesp data = (signupinforesp)message;
				Debuger.Log ("recv onsignupinforesp");
				if (data.errorcode != 0) {
						Debuger.LogError ("recv onsignupinforesp error:" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						return;
				}
				UICheckin.instance.setInfo (data);
		}

}
