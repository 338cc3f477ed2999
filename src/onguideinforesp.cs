/// <summary>
/// Receives the guide state list. Success hands it to initGuide on the shared info manager. A
/// nonzero code is logged in hex and shown only if a mapped text exists.
/// </summary>
public class onguideinforesp : Message<guide.guideinforesp>
{
	  public onguideinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	guide.guideinforesp info = (guide.guideinforesp)message;
		Debuger.Log("recv onguideinforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onguideinforesp error:" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.initGuide(info.guides);
		}
	  }
}
