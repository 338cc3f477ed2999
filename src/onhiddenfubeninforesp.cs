/// <summary>
/// Shows hidden stage info and its rest time. The map is updated before the error check, so it runs
/// with whatever the message holds even when a nonzero error code is also logged and shown.
/// </summary>
public class onhiddenfubeninforesp : Message<fuben.hiddenfubeninforesp>
{
	  public onhiddenfubeninforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	fuben.hiddenfubeninforesp info = (fuben.hiddenfubeninforesp)message;
		Debuger.Log("recv onhiddenfubeninforesp:" + info.resttime);
		
		UIMap.instance.setHiddenInfo(info.hiddenfubens,info.resttime);

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onhiddenfubeninforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
	  }
}
