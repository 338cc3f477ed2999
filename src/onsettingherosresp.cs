/// <summary>
/// Handles the reply to setting heroes. Only errors produce an effect, logging the hex code and
/// showing the mapped text; success does nothing beyond the receipt log.
/// </summary>
public class onsettingherosresp : Message<hero.settingherosresp>
{
	  public onsettingherosresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.settingherosresp info = (hero.settingherosresp)message;
		Debuger.Log("recv onsettingherosresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onsettingherosresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
	  }
}
