/// <summary>
/// Closes a normal battle when the server reports its end. Game-end marking and fire-data cleanup
/// run first, before any result check. An error sends the player home; success branches on whether
/// the fight was passed.
/// </summary>
public class onendbattleresp : Message<fuben.endbattleresp>
{
	  public onendbattleresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	fuben.endbattleresp info = (fuben.endbattleresp)message;
		Debuger.Log("recv onendbattleresp");

		mud.CombatController.GameEnd = true;
        mud.MissionManager.ClearAllFireData();

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onendbattleresp error" + info.errorcode.ToString("X"));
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
			// When pass_flg is false the stage result is not recorded and no result screen opens.
			// The early return skips the rest.
			if (!UIFight.instance.pass_flg)
			{
				mud.MissionManager.CreateHome();
                ui_info_manager.instance.joinSceneSucc();
                UIHall.instance.button6Click();
				return;
			}

			// The last argument is true only when fubentype is 1.
			bool new_flg = ui_info_manager.instance.addFubenInfo(info.chaperid,info.fubenid,info.resultstar,info.fubentype == 1);
			UIGameResult.instance.setInfo(info, new_flg);

			if (info.btrrigerhiddenfuben)
			{
				ui_info_manager.instance.hiddenfubenFlg = true;
				UIHiddenWindow.instance.setInfo();
			}
		}
	  }
}
