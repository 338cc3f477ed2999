/// <summary>
/// Starts a hidden stage battle once the server agrees. Success builds the battle from the player's
/// current heroes and records the stage as joined. It then starts the fight UI with the returned
/// prizes and key.
/// </summary>
public class onstarthiddenfubenresp : Message<fuben.starthiddenfubenresp>
{
	  public onstarthiddenfubenresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	fuben.starthiddenfubenresp info = (fuben.starthiddenfubenresp)message;
		Debuger.Log("recv onstarthiddenfubenresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onstarthiddenfubenresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			mud.MissionManager.CreateHiddenBatle(info.fubenid, 0, ui_info_manager.instance.getMyHerosInfo());
			ui_info_manager.instance.joinFubenSucc(info.fubenid);
			UIFight.instance.fight_battle(info.prizes,info.key);
		}
	  }
}
