/// <summary>
/// Loads the mine list. Success passes all returned mine infos to the mine UI's setInfo; an error
/// only logs the hex code and shows the mapped text.
/// </summary>
public class onmineinforesp : Message<mine.mineinforesp>
{
	  public onmineinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mine.mineinforesp info = (mine.mineinforesp)message;
		Debuger.Log("recv onmineinforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onmineinforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMine.instance.setInfo(info.mineinfos);
		}
	  }
}
