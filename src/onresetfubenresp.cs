/// <summary>
/// Handles a stage reset reply. Success calls resetFubenPassTime for the stage with -1, where the
/// sweep handler passes the server's times instead, then refreshes the team UI.
/// </summary>
public class onresetfubenresp : Message<fuben.resetfubenresp>
{
	  public onresetfubenresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	fuben.resetfubenresp info = (fuben.resetfubenresp)message;
		Debuger.Log("recv onresetfubenresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onresetfubenresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.resetFubenPassTime(info.fubenid,-1);
			UITeam.instance.reFreash();
		}
	  }
}
