/*
 * Rebuilds framed packets from the raw TCP byte stream and hands them to the logic thread. The net
 * thread pushes each received byte into receivebuffer and copies every complete frame, length
 * prefix included, into packagebuffer. DecodeMessage, called from LogicThread, reads the frame's
 * CSHead and passes the remaining body to MessageMap by message id.
 */
using UnityEngine;

public class NetBuffer
{
	private static ulong receiveindex = 0;
	private static ulong packageindex = 0;		
	
	private static RingBuffer<byte>   receivebuffer = new RingBuffer<byte>((ulong)GameDefine.net_receive_buffer_size);
	private static RingBuffer<byte[]> packagebuffer = new RingBuffer<byte[]>((ulong)GameDefine.message_handler_count);

	public static void ReceiveOneMessage(byte[] buf, int len)
	{
		if (len < 1)
		{
			return;
		}

		for (int i = 0; i < len; i++)
		{
			receivebuffer.Push(buf[i]);
		}
		
		while(true)
		{
			// Pop only reads, so a frame whose bytes have not all arrived stays in place. Its
			// length prefix is decoded again after the next read.
			ulong receivedLength = ReceivedDataLength;
			if (receivedLength < 4)
			{
				return;
			}

			byte[] len_buf = new byte[4];
			for (ulong i = 0; i < 4; i++)
			{
				len_buf[i] = receivebuffer.Pop(receiveindex + i);
			}

			int offset = 0;
			int messagelength = 0;

			CodeEngine.Decode(len_buf, ref offset, ref messagelength);
			if (messagelength < 1)
			{
				return;
			}
			
			if (receivedLength < (ulong)messagelength)
			{
				return;
			}

			byte[] package = new byte[messagelength];
			for (ulong i = 0; i < (ulong)messagelength; i++)
			{
				package[i] = receivebuffer.Pop(receiveindex + i);
			}
			packagebuffer.Push(package);

			receiveindex += (ulong)messagelength;
		}
	}

	private static ulong ReceivedDataLength
	{
		// Masking with Size-1 gives the unread count modulo the ring size; with head 70,
		// receiveindex 10 and Size 64, the count is 60.
		get { return (receivebuffer.Head - receiveindex) & (receivebuffer.Size - 1); }
	}
	
	public static void Clear(bool real)
	{
		receivebuffer.Clear(real);
		receiveindex = 0;
		packagebuffer.Clear(real);
		packageindex = 0;
	}

	public static bool DecodeMessage()
	{
		byte[] buf = packagebuffer.Pop(packageindex);
			
		if (buf != null)
		{
			CSHead head = new CSHead();
			int offset = 0;

			int length = buf.Length;
			head.Decode(buf, ref offset);
			byte[] buffer = new byte[length - offset];
			
			int j = 0;
			for(int i = offset; i < length; i++)
			{
				buffer[j++] = buf[i];
			}
			
			MessageMap.HandleMessages(head.messageid, buffer);
			packageindex++;
			
			return true;
		}
		
		return false;
	}

}
