/// <summary>
/// Handles the reply to a guide step update. Success stores the single returned guide through
/// setGuide. A nonzero error code is logged, and its mapped text is shown when not empty.
/// </summary>
public class onhandlerguideresp : Message<guide.handlerguideresp>
{
	  public onhandlerguideresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	guide.handlerguideresp info = (guide.handlerguideresp)message;
		Debuger.Log("recv onhandlerguideresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onhandlerguideresp error:" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.setGuide(info.guide);
		}
	  }
}
