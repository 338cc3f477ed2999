/// <summary>
/// Loads mine history. Success hands the history list to the mine UI; a nonzero error code is
/// logged in hex and shown when a mapped text exists.
/// </summary>
public class onminehistoryresp : Message<mine.minehistoryresp>
{
	  public onminehistoryresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mine.minehistoryresp info = (mine.minehistoryresp)message;
		Debuger.Log("recv onminehistoryresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onminehistoryresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMine.instance.setHistory(info.minehistory);
		}
	  }
}
