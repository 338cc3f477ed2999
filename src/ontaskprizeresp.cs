/*
 * Handles taskprizeresp: on a nonzero errorcode it logs and shows the error, refreshes both the
 * task and achievement panels and clears show_lvlup before returning; on success it offers the
 * task id to UITask first, and to UIAchieve with the task data only when UITask returns false.
 */
using UnityEngine;
using ProtoBuf;
using task;

public class ontaskprizeresp : Message<taskprizeresp>
{		
		public ontaskprizeresp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				taskprizeresp data = (taskprizeresp)message;
				Debuger.Log ("recv ontaskprizeresp");
				if (data.errorcode != 0) {
						Debuger.LogError ("recv ontaskprizeresp error" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						UITask.instance.refresh ();
						UIAchieve.instance.refresh ();
						ui_info_manager.instance.show_lvlup = false;
						return;
				}
				bool result = UITask.instance.onGetPrize (data.taskid);
				if(!result)
				{
					UIAchieve.instance.onGetPrize(data.taskid,data.task);
				}
		}
}
