/*
 * Handles endpubtaskresp: a nonzero errorcode is logged in hex, its configured text shown if any,
 * and handling stops; on success it shows the prize items, refreshes the pub task by id with the
 * new task info, then plays the success animation, in that order.
 */
using UnityEngine;
using ProtoBuf;
using pubtask;

public class onendpubtaskresp : Message<endpubtaskresp>
{		
		public onendpubtaskresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				endpubtaskresp data = (endpubtaskresp)message;
				Debuger.Log ("recv onendpubtaskresp");
				if (data.errorcode != 0) {
						Debuger.LogError ("recv onendpubtaskresp error" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						return;
				}
				UIItemShow.instance.showItems (data.prizes);
				UIPub.instance.refreshTask (data.taskid, data.taskinfo);
				UIPub.instance.modelAnimation_succ ();
			
		}

}
