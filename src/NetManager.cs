/*
 * Static front for the socket thread and the decode thread. Start builds both threads, registers
 * message handlers, clears NetBuffer and starts both paused. Connect and Close manage the socket,
 * Pause gates both loops together, and Stop ends the threads and drops the buffers.
 */
using System.Net.Sockets;
using System;

public class NetManager
{
	private static NetThread  net;
	private static LogicThread logic;
	
	private static string _ip;
	private static int    _port;
	
	public NetManager()
	{
	}
	
	public static void Start()
	{
		net   = new NetThread();
		logic = new LogicThread();
		
		if (net == null || logic == null)
		{
			return;
		}
		
		MessageRegister.RegisterMessage();
		
		NetBuffer.Clear(false);
		
		net.Start(true);
		logic.Start(true);
	}
	
	public static void Stop()
	{
		if (net != null)
		{
			net.Stop();
			net = null;
		}

		if (logic != null)
		{
			logic.Stop();
			logic = null;
		}

		NetBuffer.Clear(true);
	}
	
	public static void Connect(string ip, int port)
	{
		if (net == null || logic == null || string.IsNullOrEmpty(ip))
		{
			return;
		}
		
		// While connected, a second Connect to the same ip and port does nothing; a different
		// address closes the current socket first.
		if (Connected)
		{
			if (ip.Equals(_ip) && _port == port)
			{
				return;
			}
			Close();
		}

		_ip = ip;
		_port = port;
		net.Connect(ip, port);
	}

	public static bool Pause
	{
		set 
		{ 
			if(net != null && logic != null)
			{				
				net.Pause = value;
				logic.Pause = value;
			}
		}
	}

	public static void Close()
	{
		if (net == null || logic == null)
		{
			return;
		}

		Pause = true;
		_ip = null;
		_port = 0;
		net.Close();
		NetBuffer.Clear(false);
	}

	public static void SendRequest(short msgid, int id, ProtoBuf.IExtensible data, int serverid)
	{
		// After Stop both fields are null, so sends are dropped and Connected reports false until
		// Start runs again.
		if (net == null || logic == null)
		{
			net   = null;
			logic = null;
			return;
		}
		
		net.SendRequest(msgid, id, data, serverid);
	}

	public static bool Connected
	{
		get
		{
			if (net == null || logic == null)
			{
				net   = null;
				logic = null;
				return false;
			}
			
			return net.Connected;
		}
	}
}
