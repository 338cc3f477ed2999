/// <summary>
/// Receives the mystery shop push, casts and logs it, and takes no other action.
/// </summary>
public class onmysteryshopnoti : Message<shop.mysteryshopnoti>
{
	  public onmysteryshopnoti(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	shop.mysteryshopnoti info = (shop.mysteryshopnoti)message;
		Debuger.Log("recv onmysteryshopnoti");
	  }
}
