/// <summary>
/// Receives the hero refine reply, casts it and logs receipt; nothing else happens.
/// </summary>
public class onrefineheroresp : Message<hero.refineheroresp>
{
	  public onrefineheroresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	hero.refineheroresp info = (hero.refineheroresp)message;
		Debuger.Log("recv onrefineheroresp");
	  }
}
