/// <summary>
/// Handles a hero stage upgrade reply. On success the stage-up window is called first, then
/// setHeroStage is called after the skill levels are reset. The hero panel is redrawn last; errors
/// only log and show the mapped text.
/// </summary>
public class onupherostageresp : Message<hero.upherostageresp>
{
	  public onupherostageresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.upherostageresp info = (hero.upherostageresp)message;
		Debuger.Log("recv onupherostageresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onupherostageresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			UICommWindow.instance.stageUp(info.herotype,info.herostage);
			ui_info_manager.instance.resetHeroSkill(info.herotype,info.heroskilllevel);
		
			ui_info_manager.instance.setHeroStage(info.herotype,info.herostage);
			UIHeroOp.instance.refreshHero();
		}
	  }
}
