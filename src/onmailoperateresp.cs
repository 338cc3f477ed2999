/// <summary>
/// Handles the reply to a mail operation. Success removes the mail with the returned number from
/// the mail UI; an error is logged and its mapped text shown.
/// </summary>
public class onmailoperateresp : Message<mail.mailoperateresp>
{
	  public onmailoperateresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mail.mailoperateresp info = (mail.mailoperateresp)message;
		Debuger.Log("recv onmailoperateresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onmailoperateresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMail.instance.delMail(info.mailno);
		}
	  }
}
