/// <summary>
/// Handles a hero skill upgrade reply. Success stores the skill's new level, refreshes the hero
/// panel, then plays the upgrade effect for that skill index. Errors log the hex code and show the
/// mapped text.
/// </summary>
public class onupheroskillresp : Message<hero.upheroskillresp>
{
	  public onupheroskillresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.upheroskillresp info = (hero.upheroskillresp)message;
		Debuger.Log("recv onupheroskillresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onupheroskillresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.setHeroSkill(info.herotype,info.heroskillindex,info.heroskilllevel);
			UIHeroOp.instance.refreshHero();
			UIHeroOp.instance.upHeroSkill_effect(info.heroskillindex);
		}
	  }
}
