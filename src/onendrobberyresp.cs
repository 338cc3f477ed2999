using System.Collections.Generic;

/// <summary>
/// Closes a robbery battle, with combat ending and fire data clearing first. An error sends the
/// player home and calls the same hall button handler as the unpassed stage path. Success shows the
/// result screen.
/// </summary>
public class onendrobberyresp : Message<mine.endrobberyresp>
{
	  public onendrobberyresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mine.endrobberyresp info = (mine.endrobberyresp)message;
		Debuger.Log("recv onendrobberyresp");

		mud.CombatController.GameEnd = true;
        mud.MissionManager.ClearAllFireData();
		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onendrobberyresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}

			mud.MissionManager.CreateHome();
            ui_info_manager.instance.joinSceneSucc();
			UIHall.instance.button6Click();
		}
		else
		{
			// A fresh empty list is passed, so no prizes are listed; the third argument is 0.
			UIGameResult.instance.setArenaInfo(2,info.minecount,0,new List<itempackage.giteminfo>());
		}
	  }
}
