/// <summary>
/// Applies the server's answer to a hero item activation. A nonzero error code is logged in hex and
/// mapped to display text. Success stores the item's active state and redraws the hero panel.
/// </summary>
public class onactiveheroitemresp : Message<hero.activeheroitemresp>
{
	  public onactiveheroitemresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	// The explicit cast throws if any other message type is passed in.
	  	hero.activeheroitemresp info = (hero.activeheroitemresp)message;
		Debuger.Log("recv onactiveheroitemresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onactiveheroitemresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.setHeroItem(info.herotype,info.itemindex,info.bactive);
			UIHeroOp.instance.refreshHero();

			ui_info_manager.instance.popHeroEquipText(info.herotype,info.itemindex);
		}
	  }
}
