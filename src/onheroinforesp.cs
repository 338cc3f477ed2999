/// <summary>
/// Loads the full hero list. Success stores the heroes with the second argument true and redraws
/// the hero list; an error only logs the hex code and shows the mapped text.
/// </summary>
public class onheroinforesp : Message<hero.heroinforesp>
{
	  public onheroinforesp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.heroinforesp info = (hero.heroinforesp)message;
		Debuger.Log("recv onheroinforesp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onheroinforesp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.setHeroInfo(info.heros,true);
			UIHeros.instance.setHerosInfo();
		}
	  }
}
