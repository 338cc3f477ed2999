/// <summary>
/// Handles the reply to starting a pub task. Success refreshes that task in the pub UI with the
/// returned id and task info; an error is logged in hex and shown.
/// </summary>
public class onstartpubtaskresp : Message<pubtask.startpubtaskresp>
{
	  public onstartpubtaskresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	pubtask.startpubtaskresp info = (pubtask.startpubtaskresp)message;
		Debuger.Log("recv onstartpubtaskresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onstartpubtaskresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIPub.instance.refreshTask(info.taskid,info.taskinfo);
		}
	  }
}
