/// <summary>
/// Passes each pushed batch of mails straight to the mail UI's addMail, with no error check.
/// </summary>
public class onmailinfonoti : Message<mail.mailinfonoti>
{
	  public onmailinfonoti(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mail.mailinfonoti info = (mail.mailinfonoti)message;
		Debuger.Log("recv onmailinfonoti");
		UIMail.instance.addMail(info.mails);
	  }
}
