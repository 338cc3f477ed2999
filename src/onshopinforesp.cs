/// <summary>
/// Loads shop contents. Success passes the item list to the shop UI's setShopInfo; a nonzero error
/// code is logged in hex and shown when mapped.
/// </summary>
public class onshopinforesp : Message<shop.shopinforesp>
{
	  public onshopinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	shop.shopinforesp info = (shop.shopinforesp)message;
		Debuger.Log("recv onshopinforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onshopinforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIShop.instance.setShopInfo(info.items);
		}
	  }
}
