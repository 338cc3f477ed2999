/// <summary>
/// Loads pub tasks. Success hands the task list to the pub UI's setInfo; a nonzero error code is
/// logged in hex and shown when a mapped text exists.
/// </summary>
public class onpubtaskinforesp : Message<pubtask.pubtaskinforesp>
{
	  public onpubtaskinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	pubtask.pubtaskinforesp info = (pubtask.pubtaskinforesp)message;
		Debuger.Log("recv onpubtaskinforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onpubtaskinforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIPub.instance.setInfo(info.tasks);
		}
	  }
}
