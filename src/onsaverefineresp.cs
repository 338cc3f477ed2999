/// <summary>
/// Receives the save refine reply, casts it and logs receipt; nothing else happens.
/// </summary>
public class onsaverefineresp : Message<hero.saverefineresp>
{
	  public onsaverefineresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.saverefineresp info = (hero.saverefineresp)message;
		Debuger.Log("recv onsaverefineresp");
	  }
}
