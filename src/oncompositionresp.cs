/// <summary>
/// Handles the reply to an item composition request. Errors are logged in hex and shown when a text
/// is configured; success just redraws the merge view of the hero panel.
/// </summary>
public class oncompositionresp : Message<itempackage.compositionresp>
{
	  public oncompositionresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	itempackage.compositionresp info = (itempackage.compositionresp)message;
		Debuger.Log("recv oncompositionresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv oncompositionresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIHeroOp.instance.refreshMerge();
		}
	  }
}
