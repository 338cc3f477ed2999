/// <summary>
/// Handles the reply to using an item. Success shows fixed message 158; an error is logged in hex
/// and shown through the mapped text when one exists.
/// </summary>
public class onuseitemresp : Message<itempackage.useitemresp>
{
	  public onuseitemresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	itempackage.useitemresp info = (itempackage.useitemresp)message;
		Debuger.Log("recv onuseitemresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onuseitemresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMessage.instance.setText(158);
		}
	  }
}
