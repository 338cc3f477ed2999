/// <summary>
/// Loads stage progress from the server. Success stores the stage list and copies the hidden stage
/// open flag. An error leaves both untouched and only logs and shows the mapped text.
/// </summary>
public class onfubeninforesp : Message<fuben.fubeninforesp>
{
	  public onfubeninforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	fuben.fubeninforesp info = (fuben.fubeninforesp)message;
		Debuger.Log("recv onfubeninforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onfubeninforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.setFubenInfo(info.fubeninfos);
			ui_info_manager.instance.hiddenfubenFlg = info.bhiddenfubenopen;
		}
	  }
}
