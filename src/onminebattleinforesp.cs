/// <summary>
/// Handles a mine opponent search. Success adds the opponent, its mines, the search count and the
/// participating heroes. Errors other than one special code are logged and shown.
/// </summary>
public class onminebattleinforesp : Message<mine.minebattleinforesp>
{
	  public onminebattleinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mine.minebattleinforesp info = (mine.minebattleinforesp)message;
		Debuger.Log("recv onminebattleinforesp");

		if(info.errorcode != 0)
		{
			// ToString("X") gives uppercase hex with no prefix, so this matches the value
			// 0x8300002E. That case calls noOpp with the search count instead of logging, and it
			// shows message 155 only when operatetype is 1.
			if(info.errorcode.ToString("X") == "8300002E")
			{
				if(info.operatetype == 1)
				{
					UIMessage.instance.setText(155);
				}
				UIMine.instance.noOpp(info.searchcount);
			}
			else
			{
				Debuger.LogError("recv onminebattleinforesp error" + info.errorcode.ToString("X"));
				string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
				if(!string.IsNullOrEmpty(errorstr))
				{
					UIMessage.instance.setText(errorstr);
				}
			}
		}
		else
		{
			UIMine.instance.addOpp(info.broleinfo,info.mineinfos,info.searchcount,info.participateinheros);
		}
	  }
}
