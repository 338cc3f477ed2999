/*
 * Carries decoded packets from the logic thread to the main thread. MessageMap holds one IMessage
 * handler per message id. HandleMessages decodes a body with that handler and queues the result
 * together with the handler's OnMessage callback. MessageDispatcher.DispatchMessage, called each
 * frame from Net.Update, then runs the queued callbacks in arrival order.
 */
using System.Collections.Generic;
using UnityEngine;


class MessageDispatcher
{
	class MessageInfo
	{
		public short msgid;
		public ProtoBuf.IExtensible message;
		public OnMessage callback;
	}
	
	/// <summary>
	/// The reader keeps its own position in index and pushes never wait for it. An entry not yet
	/// dispatched is overwritten once message_handler_count newer ones arrive (that count is
	/// rounded up to a power of two).
	/// </summary>
	private static RingBuffer<MessageInfo> messages = new RingBuffer<MessageInfo>((ulong)GameDefine.message_handler_count);
	private static ulong index = 0;
	private static MessageInfo messageinfo;
	public static OnReceiveMessage OnReceiveMessageCallback = null;
	
	static MessageDispatcher()
	{
		messages.Clear(false);
		index = 0;
		OnReceiveMessageCallback = null;
	}
	
	public static void Clear(bool real)
	{
		messages.Clear(real);
		index = 0;
		OnReceiveMessageCallback = null;
	}

	private static void OnMessage(MessageInfo info)
	{
		if (info == null || info.message == null || info.callback == null)
		{
			return;
		}

		info.callback(info.message);
	}
	
	public static void ReceiveMessage(ProtoBuf.IExtensible message, OnMessage callback, int msgid)
	{
		if (message == null || callback == null)
		{
			return;
		}

		MessageInfo info = new MessageInfo();
		info.message  = message;
		info.callback = callback;
		info.msgid = (short)msgid;
		messages.Push(info);
	}
	
	public static void DispatchMessage()
	{
		if (messages == null)
		{
			return;
		}
		
		while((messageinfo = messages.Pop(index)) != null)
		{
			OnMessage(messageinfo);
			index++;
			// The extra notification fires after every dispatched message except id 16385.
			if (OnReceiveMessageCallback != null && messageinfo.msgid != 16385)
				OnReceiveMessageCallback();
		}
	}
}





public class MessageMap
{
	private static Dictionary<int, IMessage> messagemap = new Dictionary<int, IMessage>();
	
	public static void Clear()
	{
		messagemap.Clear();
	}

	/// <summary>
	/// The first handler registered for an id wins; later registrations for that id and null
	/// handlers are ignored.
	/// </summary>
	public static void RegisterMessage(int id, IMessage message)
	{
		if (message == null || messagemap.ContainsKey(id))
		{
			return;
		}
		
		messagemap.Add(id, message);
	}
	
	public static void RemoveMessage(int id)
	{
		if (messagemap.ContainsKey(id))
		{
			messagemap.Remove(id);
		}
	}
	
	public static void HandleMessages(int id, byte[] buf)
	{
		if (messagemap.ContainsKey(id))
		{
			ProtoBuf.IExtensible message = messagemap[id].OnDecode(buf);
			MessageDispatcher.ReceiveMessage(message, messagemap[id].OnMessage, id);
		}
	}
}
