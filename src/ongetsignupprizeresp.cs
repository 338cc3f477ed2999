/*
 * Handles getsignupprizeresp: on a nonzero errorcode it logs the code in hex, shows the configured
 * message when one exists and returns; otherwise it hands the reply's type and days to
 * UICheckin.instance.getPrize.
 */
using UnityEngine;
using signup;
using ProtoBuf;

public class ongetsignupprizeresp : Message<getsignupprizeresp>	
{		
		public ongetsignupprizeresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				getsignupprizeresp data = (getsignupprizeresp)message;
				Debuger.Log ("recv ongetsignupprizeresp");
				if (data.errorcode != 0) {
						Debuger.LogError ("recv ongetsignupprizeresp error:" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						return;
				}
				UICheckin.instance.getPrize (data.type, data.days);
		}

}
