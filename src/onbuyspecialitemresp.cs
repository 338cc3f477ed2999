/// <summary>
/// Handles the reply to buying a special item. An error logs the hex code and shows the mapped
/// text; success only asks the team UI to refresh.
/// </summary>
public class onbuyspecialitemresp : Message<itempackage.buyspecialitemresp>
{
	  public onbuyspecialitemresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	itempackage.buyspecialitemresp info = (itempackage.buyspecialitemresp)message;
		Debuger.Log("recv onbuyspecialitemresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onbuyspecialitemresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UITeam.instance.reFreash();
		}
	  }
}
