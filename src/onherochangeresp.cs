/*
 * Handles herochangeresp exactly like additemresp: a nonzero errorcode is logged in hex and its
 * configured text shown before returning; success passes 21 to UIMessage.instance.setText.
 */
using UnityEngine;
using ProtoBuf;
using test;

public class onherochangeresp : Message<herochangeresp>
{		
		public onherochangeresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				herochangeresp data = (herochangeresp)message;
				Debuger.Log ("recv onherochangeresp");
				if (data.errorcode != 0) {
						Debuger.LogError ("recv onherochangeresp error" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						return;
				}
				UIMessage.instance.setText (21);
		}
}
