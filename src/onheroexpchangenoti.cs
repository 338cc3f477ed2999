/// <summary>
/// Applies pushed hero experience by storing each entry. A level-up shows when setHeroExp returns a
/// gain above zero. Both hero views refresh once after the loop, even when the list is empty.
/// </summary>
public class onheroexpchangenoti : Message<hero.heroexpchangenoti>
{
	  public onheroexpchangenoti(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.heroexpchangenoti info = (hero.heroexpchangenoti)message;
		Debuger.Log("recv onheroexpchangenoti");

		foreach (hero.gheroexp item in info.expinfo)
		{
			int addLevel = ui_info_manager.instance.setHeroExp(item.herotype,item.exp);
			if(addLevel > 0)
			{
				UIHeroOp.instance.heroUpLevel(item.herotype,addLevel);
			}
		}
		UIHeros.instance.setHerosInfo();
		UIHeroOp.instance.refreshHero();
	  }
}
