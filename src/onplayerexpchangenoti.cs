/// <summary>
/// Stores pushed player experience on the shared info manager. There is no error code check.
/// </summary>
public class onplayerexpchangenoti : Message<hero.playerexpchangenoti>
{
	  public onplayerexpchangenoti(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.playerexpchangenoti info = (hero.playerexpchangenoti)message;
		Debuger.Log("recv onplayerexpchangenoti");

		ui_info_manager.instance.setPlayerExp(info.exp);
	  }
}
