/// <summary>
/// Handles a shop purchase reply. Success marks the item at the returned index as bought and shows
/// fixed message 41; an error is logged and shown when mapped.
/// </summary>
public class onshopbuyitemresp : Message<shop.shopbuyitemresp>
{
	  public onshopbuyitemresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	shop.shopbuyitemresp info = (shop.shopbuyitemresp)message;
		Debuger.Log("recv onshopbuyitemresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onshopbuyitemresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UIShop.instance.buyitemsuccss(info.itemindex);
            UIMessage.instance.setText(41);
		}
	  }
}
