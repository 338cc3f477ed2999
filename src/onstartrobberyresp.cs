/// <summary>
/// Handles the reply to starting a robbery. Success calls the mine UI's fightOpp; a nonzero error
/// code is logged in hex and shown when mapped.
/// </summary>
public class onstartrobberyresp : Message<mine.startrobberyresp>
{
	  public onstartrobberyresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mine.startrobberyresp info = (mine.startrobberyresp)message;
		Debuger.Log("recv onstartrobberyresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onstartrobberyresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMine.instance.fightOpp();
		}
	  }
}
