/*
 * Writes fixed-size integers and length-prefixed strings into a caller-supplied byte buffer at a
 * running offset, and reads them back in the same order. The bytes are always most-significant
 * first, whatever the host's byte order. CSHead uses these helpers for a 12-byte header: length
 * and roleid take 4 bytes each, messageid and serverid 2 each. The instance methods serialize
 * protobuf-net messages instead.
 */
using System;
using System.IO;
using System.Text;
using ProtoBuf;
using ProtoBuf.Meta;

public class CSHead
{
	public int length;
	public int roleid;
	public short messageid;
	public short serverid;

	public CSHead()
    {

    }

	/// <summary>
	/// Decode must read the fields in this same order, because nothing in the bytes marks where
	/// each field starts.
	/// </summary>
	public void Encode(ref byte[] buf,ref int offset)
	{
		CodeEngine.Encode (ref buf, ref offset, length);
		CodeEngine.Encode (ref buf, ref offset, roleid);
		CodeEngine.Encode (ref buf, ref offset, messageid);
		CodeEngine.Encode (ref buf, ref offset, serverid);
	}

	public void Decode(byte[] buf,ref int offset)
	{
		CodeEngine.Decode (buf, ref offset, ref length);
		CodeEngine.Decode (buf, ref offset, ref roleid);
		CodeEngine.Decode (buf, ref offset, ref messageid);
		CodeEngine.Decode (buf, ref offset, ref serverid);	
	}
}

public class CodeEngine
{

	public CodeEngine ()
	{
	}

	//编码
	public static void Encode(ref byte[] obuf,ref int offset,byte[] ibuf)
	{		
		
		// The buffer is never grown, so obuf must already have room past offset. On a
		// little-endian host the int 1 arrives as 01 00 00 00 and is written out as 00 00 00 01.
		if (!BitConverter.IsLittleEndian) 
		{
			for(int i=0;i<ibuf.Length;i++)
				obuf [offset++] = ibuf [i];
                
		}else 
		{			
			for(int i=0;i<ibuf.Length;i++)
				obuf [offset++] = ibuf [ibuf.Length - i - 1];
		}
	}
     
	public static void Encode(ref byte[] obuf,ref int offset,short data)
	{
		Encode (ref obuf, ref offset, BitConverter.GetBytes (data));
	}

	public static void Encode(ref byte[] obuf,ref int offset, int data)
	{

		Encode (ref obuf, ref offset, BitConverter.GetBytes (data));

	}

	/// <summary>
	/// The output is a 4-byte big-endian byte count followed by the raw bytes from
	/// Encoding.Default, so both ends must use that same encoding.
	/// </summary>
	public static void Encode(ref byte[] obuf,ref int offset, string data)
	{
		byte[] sdata = Encoding.Default.GetBytes (data);
		Encode (ref obuf, ref offset, sdata.Length);
		for (int i = 0; i < sdata.Length; i++)
			obuf [offset++] = sdata [i];
	}

	//解码
	public static void Decode(byte[] ibuf,ref int offset,ref byte[] obuf)
	{

		if (!BitConverter.IsLittleEndian) {
			for(int i=0;i<obuf.Length;i++)
				obuf [i] = ibuf [offset++];
		} else {			
			for (int i = 0; i < obuf.Length; i++)
				obuf [obuf.Length - i - 1] = ibuf [offset++];
		}

	}

	public static void Decode(byte[] ibuf,ref int offset,ref short data)
	{
		byte[] sdata = new byte[2]; 
		Decode (ibuf, ref offset, ref sdata);
		data = BitConverter.ToInt16 (sdata,0);
	}

	public static void Decode(byte[] ibuf,ref int offset,ref int data)
	{
		byte[] sdata = new byte[4]; 
		Decode (ibuf, ref offset, ref sdata);
		data = BitConverter.ToInt32 (sdata,0);	
	}

	/// <summary>
	/// When the length is negative or larger than the bytes left, this throws, and offset has
	/// already moved past the 4-byte prefix.
	/// </summary>
	public static void Decode(byte[] ibuf,ref int offset,ref string data)
	{
		int length=0;
		Decode (ibuf, ref offset, ref length);
		if (length < 0 || length > ibuf.Length - offset)
			throw new InvalidDataException ("String length out of range: " + length);
		byte[] sdata = new byte[length+1];
		for (int i = 0; i < length; i++)
			sdata [i] = ibuf [offset++];
		data = Encoding.Default.GetString (sdata, 0, length);

	}

	public byte[] Encode<T>(T data) where T : IExtensible,new()
	{		
		byte[] sbuf;		
		using (MemoryStream sstream = new MemoryStream ()) 
		{			
			Serializer.Serialize<T> (sstream, data);			
			sstream.Position = 0;
			
			sbuf = sstream.ToArray ();
		}		
		return sbuf;
	}

	public T Decode<T>(byte[] buf) where T : IExtensible,new()
	{
		T result;		
		using (MemoryStream sstream = new MemoryStream (buf)) 
		{			
			result = Serializer.Deserialize<T> (sstream);
		}
			
		return result;
 	}
}
