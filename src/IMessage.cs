/*
 * Serializes protocol-buffer messages to byte arrays and back through a virtual base whose methods
 * do nothing. Message<T> overrides them with protobuf-net for one concrete message type T.
 */
using System.IO;
using ProtoBuf;

public class IMessage
{
	public IMessage ()
     {

     }
   
	 public virtual byte[] OnEncode(IExtensible message)
	{
		return null;

	}

    public virtual IExtensible OnDecode(byte[] package)
	{
     return null;
	}

	public virtual void OnMessage(IExtensible message)
	{

	}


}

public class Message<T> : IMessage  where T : IExtensible,new() 
{
public Message ()
	{

	}

	/// <summary>
	/// The cast to T throws InvalidCastException when the message is another type. ToArray copies
	/// the whole stream, whatever Position is.
	/// </summary>
	public override byte[] OnEncode(IExtensible message)
     {
		byte[] sbuf;		
		using (MemoryStream sstream = new MemoryStream ()) 
		{			
            Serializer.Serialize<T>(sstream, (T)message);			
			sstream.Position = 0;

			sbuf = sstream.ToArray ();
		}		
		return sbuf;

	}

     public override IExtensible OnDecode(byte[] package)
     {
        T result;		
        using (MemoryStream sstream = new MemoryStream(package)) 
        {			
            result = Serializer.Deserialize<T> (sstream);
        }
			
        return result;

	}

	
}
