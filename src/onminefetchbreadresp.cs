/// <summary>
/// Handles the reply to fetching bread from a mine. Success turns off the bread at the returned
/// index in the mine UI; an error is logged in hex and shown.
/// </summary>
public class onminefetchbreadresp : Message<mine.minefetchbreadresp>
{
	  public onminefetchbreadresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mine.minefetchbreadresp info = (mine.minefetchbreadresp)message;
		Debuger.Log("recv onminefetchbreadresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onminefetchbreadresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIMine.instance.setBreadOff(info.index);
		}
	  }
}
