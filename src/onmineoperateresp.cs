/// <summary>
/// Handles the reply to a mine operation. After a successful reply, operatetype selects the change:
/// 0 adds the returned mine info and 2 deletes by mine id.
/// </summary>
public class onmineoperateresp : Message<mine.mineoperateresp>
{
	  public onmineoperateresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	mine.mineoperateresp info = (mine.mineoperateresp)message;
		Debuger.Log("recv onmineoperateresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onmineoperateresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			// Any other operatetype, such as 1, makes no UI change.
			if (info.operatetype == 0)
			{
				UIMine.instance.addMineInfo(info.mineinfo);
			}
			else if(info.operatetype == 2)
			{
				UIMine.instance.delMineInfo(info.mineid);
			}
		}
	  }
}
