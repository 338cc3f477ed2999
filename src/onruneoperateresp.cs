/// <summary>
/// Handles rune operations on a hero. After success, operatetype chooses which update and redraw to
/// run. Every successful reply, including unmatched types, ends by refreshing the hero list.
/// </summary>
public class onruneoperateresp : Message<hero.runeoperateresp>
{
	  public onruneoperateresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.runeoperateresp info = (hero.runeoperateresp)message;
		Debuger.Log("recv onruneoperateresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onruneoperateresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			// Type 0 sets a rune by index and calls initHeroEnable(false). Type 2 passes both the
			// old and the new rune index.
			if (info.operatetype == 0)
			{
				ui_info_manager.instance.setHeroFuwen(info.herotype,info.runeindex);
				UIHeroOp.instance.showFuwen();
				UIHeroOp.instance.initHeroEnable(false);
			}
			else if(info.operatetype == 1 ||
				info.operatetype == 3)
			{
				// Types 1 and 3 share this branch, logging the new level and exp before storing
				// them.
				Debuger.LogError("runeinfo lv:" + info.runeinfo.runelevel + " exp:" + info.runeinfo.runeexp);
				ui_info_manager.instance.setFuwenLevel(info.herotype,info.runeinfo);
				UIHeroOp.instance.showFuwen();
				UIFuwen.instance.refresh();
			}
			else if(info.operatetype == 2)
			{
				ui_info_manager.instance.setHeroFuwen(info.herotype,info.oldruneindex,info.runeindex);
				UIHeroOp.instance.showFuwen();
			}
			UIHeros.instance.setHerosInfo();
		}
	  }
}
