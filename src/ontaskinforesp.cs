/*
 * Handles taskinforesp by first updating the data-ready state, then, if errorcode is zero, routing
 * the task list to the task panel, the achievement panel or both according to the reply's flags.
 */
using UnityEngine;
using ProtoBuf;
using task;
using System.Collections.Generic;

public class ontaskinforesp : Message<taskinforesp>
{		
		public ontaskinforesp ()
		{			
		}
			
			public override void OnMessage (IExtensible message)				
		{
				taskinforesp data = (taskinforesp)message;
				Debuger.Log ("recv ontaskinforesp:" + data.ball);
				// Runs before the error check, so even a failed reply calls allDataReady(false) in
				// the home state and sets datareadyFlg.
				if (ui_info_manager.instance.inHomeState ()) {
						ui_info_manager.instance.allDataReady (false);
				}
				ui_info_manager.instance.datareadyFlg = true;
				if (data.errorcode != 0) {
						Debuger.LogError ("recv ontaskinforesp error" + data.errorcode.ToString ("X"));
						string tempstr = ConfigFunction.getErrorCode (data.errorcode);
						if (!string.IsNullOrEmpty (tempstr)) {
								UIMessage.instance.setText (tempstr);
						}
						return;
				}
				// ball is tested before bAchievement, so it wins when both are set; ids up to 999
				// go to UITask and higher ids to UIAchieve, so taskid 999 is a task and 1000 an
				// achievement.
				if (data.ball) {
						List<gtaskinfo> list1 = new List<gtaskinfo> ();
						List<gtaskinfo> list2 = new List<gtaskinfo> ();
						foreach (var v in data.tasks) {
								if (v.taskid <= 999) {
										list1.Add (v);
								} else {
										list2.Add (v);
								}
						}
						UIAchieve.instance.setInfo (list2);
						UITask.instance.setInfo (list1);
				} else if (data.bAchievement) {
						UIAchieve.instance.setInfo (data.tasks);
				} else {
						UITask.instance.setInfo (data.tasks);
				}
		}
}
