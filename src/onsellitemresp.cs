/// <summary>
/// Handles the reply to selling an item. Success shows fixed message 157 through setText; an error
/// is logged in hex and shown when a mapped text exists.
/// </summary>
public class onsellitemresp : Message<itempackage.sellitemresp>
{
	  public onsellitemresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	itempackage.sellitemresp info = (itempackage.sellitemresp)message;
		Debuger.Log("recv onsellitemresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onsellitemresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMessage.instance.setText(157);
		}
	  }
}
