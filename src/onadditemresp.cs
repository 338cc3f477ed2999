/*
 * Handles an additemresp reply: on a nonzero errorcode it logs the code in hex, shows the
 * configured error text if one exists and stops; otherwise it passes 21 to
 * UIMessage.instance.setText.
 */
using UnityEngine;
using ProtoBuf;
using test;

public class onadditemresp : Message<additemresp>
{		
		public onadditemresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				additemresp data = (additemresp)message;
				Debuger.Log ("recv onadditemresp");
				if (data.errorcode != 0) {
						Debuger.LogError ("recv onadditemresp error" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						return;
				}
				UIMessage.instance.setText (21);
		}
}
