/// <summary>
/// Loads the whole item package. Success stores the items with the second argument true, then
/// redraws the bag and the money display. An error only logs the hex code and shows the mapped
/// text.
/// </summary>
public class onpackageinforesp : Message<itempackage.packageinforesp>
{
	  public onpackageinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	itempackage.packageinforesp info = (itempackage.packageinforesp)message;
		Debuger.Log("recv onpackageinforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onpackageinforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.setItemInfo(info.items,true);
			UIBag.instance.setItemInfo(false);
			UImain.instance.setMoney();
		}
	  }
}
