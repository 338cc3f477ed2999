/// <summary>
/// Closes a hidden stage battle, marking combat ended and clearing fire data whatever the result.
/// An error, or a fight that was not passed, rebuilds home and rejoins the scene. A passed fight
/// shows the result screen in its arena layout.
/// </summary>
public class onendhiddenfubenresp : Message<fuben.endhiddenfubenresp>
{
	  public onendhiddenfubenresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	fuben.endhiddenfubenresp info = (fuben.endhiddenfubenresp)message;
		Debuger.Log("recv onendhiddenfubenresp");

		mud.CombatController.GameEnd = true;
        mud.MissionManager.ClearAllFireData();

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onendhiddenfubenresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
			mud.MissionManager.CreateHome();
            ui_info_manager.instance.joinSceneSucc();
		}
		else
		{
			if (!UIFight.instance.pass_flg)
			{
				mud.MissionManager.CreateHome();
                ui_info_manager.instance.joinSceneSucc();
			}
			else
			{
				// The bool result becomes 1 or 0, so true gives 1. The second argument is fixed at
				// 0.
				UIGameResult.instance.setArenaInfo(info.result?1:0,0,info.exp,info.prizes);
			}
		}
	  }
}
