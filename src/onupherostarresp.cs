/// <summary>
/// Handles a hero star upgrade reply. The result of setHeroStar picks the effect: true shows the
/// star-up window, and false is handled as a newly summoned first hero.
/// </summary>
public class onupherostarresp : Message<hero.upherostarresp>
{
	  public onupherostarresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.upherostarresp info = (hero.upherostarresp)message;
		Debuger.Log("recv onupherostarresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onupherostarresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			bool flg = ui_info_manager.instance.setHeroStar(info.herotype,info.herostar,info.hero);
			if (flg)
			{
				UICommWindow.instance.starUp(info.herotype,info.herostar);
			}
			else
			{
				// Both the team and altar summon flags are set here, around the altar's
				// onGotFirstHero call.
				UITeam.instance.summon_flg = true;
                UIAltar.instance.onGotFirstHero(info.herotype);
				UIAltar.instance.summon_flg = true;
			}
			// These redraws run on both branches.
			UIHeroOp.instance.refreshHero();
			
			UIHeros.instance.setHerosInfo();
		}
	}
}
