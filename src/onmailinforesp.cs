/// <summary>
/// Loads the mail list. Success replaces the mail view through setMailInfo; an error is logged in
/// hex and shown through the mapped text when one exists.
/// </summary>
public class onmailinforesp : Message<mail.mailinforesp>
{
	  public onmailinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mail.mailinforesp info = (mail.mailinforesp)message;
		Debuger.Log("recv onmailinforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onmailinforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMail.instance.setMailInfo(info.mails);
		}
	  }
}
