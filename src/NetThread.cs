/*
 * Runs a background loop that exchanges data with a server over one non-blocking TCP socket.
 * Connect starts an asynchronous connect, and until it completes Connected stays false and the
 * worker idles. Once connected, each worker pass first polls for incoming bytes and hands them to
 * NetBuffer, and drains the send ring buffer only when nothing arrived. SendRequest serializes a
 * protobuf message behind a CSHead header and queues it with pushbuf, so the actual send happens
 * later on the worker. A worker pass and Close lock the same instance, and a disconnect or fatal
 * socket error raises OnLogout and closes the socket.
 */
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System;
using System.IO;
using UnityEngine;
public class NetThread
{
	private Thread    thread;
	private bool      hasdata;
	private bool      idle;
	private bool      _loop;
	
	private Socket    clientSocket;
	
	/// <summary>
	/// Ring buffer of queued outgoing bytes: sendhead is the next byte to send and sendtail the
	/// next free slot, so head equal to tail means empty.
	/// </summary>
	private byte[]    sendbuffer;
	private int       sendhead;
	private int       sendtail;
	private byte[]    receivebuffer;

	private bool	  _pause;

	public NetThread()
	{
	}
	
	public bool Pause
	{
		get { return _pause; }
		set { _pause = value; }
	}
	
	/// <summary>
	/// Must run before SendRequest, since it allocates both buffers. Stop only clears the loop
	/// flag, and the worker then closes the socket itself.
	/// </summary>
	public void Start(bool pause)
	{
		sendhead = 0;
		sendtail = 0;
		sendbuffer   = new byte[GameDefine.net_send_buffer_size];
		receivebuffer   = new byte[GameDefine.receive_buffer_size];
		
		_loop = true;
		_pause = pause;
		
		thread = new Thread(new ThreadStart(Run));
		thread.Start();
	}
	
	public void Stop()
	{
		_loop = false;
		sendhead = 0;
		sendtail = 0;
		sendbuffer = null;
		receivebuffer = null;

	}

	public void Connect(string strip, int nPort)
	{
		try
		{
			if (clientSocket != null)
			{
				clientSocket.Close();
				clientSocket = null;
			}
			
			if (clientSocket == null)
			{
				clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				// Non-blocking, so Connected stays false until the connect completes.
				clientSocket.Blocking = false;
				IPAddress ip = IPAddress.Parse(strip);
				IPEndPoint endpoint = new IPEndPoint(ip, nPort);
				clientSocket.BeginConnect(endpoint, new AsyncCallback(ConnectCallBack), clientSocket);
			}
		}
		catch (SocketException e)
		{
			Debuger.Log(e.Message + "[ErrorCode : " + e.ErrorCode + "]");
		}
	}
	
	private void ConnectCallBack(IAsyncResult asyncConnect)
	{
		Socket socket = (Socket)asyncConnect.AsyncState;
		
		try
		{
			socket.EndConnect(asyncConnect);
		}
		catch (Exception e)
		{
			Debuger.Log(e.Message);
		}
	}
	
	private void Run()
	{
		hasdata   = false;
		
		while (_loop)
		{
			idle = true;
			
			// Close on the main thread waits for this pass, so the socket stays open through it.
			lock (this)
			{
				if (!_pause && Connected)
				{
					// Receiving takes priority: sending is tried only on a pass where nothing was
					// received.
					if (idle)
					{
						hasdata = ReceiveMessage();
						if (hasdata)
						{
							idle = false;
						}
					}
					
					if (idle)
					{
						hasdata = SendMessage();
						if (hasdata)
						{
							idle = false;
						}
					}
				}
			}

			if (idle)
			{
				// Sleeps only when the pass moved no data, so a busy connection is served without
				// delay.
				Thread.Sleep(100);
			}
		}

		if(!_loop)
		{
			Close();
		}
	}

	private bool ReceiveMessage()
	{
		try
		{
			if (Connected && clientSocket.Poll(1, SelectMode.SelectRead))
			{
				// Reads at most 65536 bytes, so receive_buffer_size must be at least that.
				int n = clientSocket.Receive(receivebuffer, 65536, SocketFlags.None);

				if (n > 0)
				{
					NetBuffer.ReceiveOneMessage(receivebuffer, n);
					return true;
				}
				else if(n == 0)
				{//断开
					Debuger.Log("Connect Break n = " + n);
					OnLogout.OnMessage();
					Close();
				}
			}
		}
		catch (SocketException e)
		{
			Debuger.Log(e.Message + "[ErrorCode: " + e.ErrorCode + "]");
			
			// WouldBlock and IOPending mean no data is ready yet, so the connection is kept.
			if (e.SocketErrorCode != SocketError.WouldBlock 
				&& e.SocketErrorCode != SocketError.IOPending)
			{
				OnLogout.OnMessage();
				Close();
			}
		}
		return false;
	}

	private bool SendMessage()
	{
		try
		{
			if (Connected && clientSocket.Poll(1, SelectMode.SelectWrite))
			{
				#region send buffer
				int length = GameDefine.net_send_buffer_size;

				// 发送缓冲区为空
				if (sendhead == sendtail)
				{
					return false;
				}

				// 发送tail后面的
				int n;
				// Tail behind head means the queued data wraps. This block sends from head to the
				// buffer end, which can bring head back to 0, and the next block then sends up to
				// tail.
				if (sendtail < sendhead)
				{
					n = clientSocket.Send(sendbuffer, sendhead, length - sendhead, SocketFlags.None);
					if (n > 0)
					{
						sendhead = (sendhead + n) % length;
					}
				}

				// 发送tail前面的
				int n1, n2;
				if (sendtail > sendhead)
				{
					n1 = sendtail - sendhead;
					if (n1 > 0)
					{
						n2 = clientSocket.Send(sendbuffer, sendhead, n1, SocketFlags.None);
						
						if (n2 > 0)
						{
							sendhead += n2;
						}
					}
				}
				#endregion 
				
				// Returns true whenever the socket was writable and the buffer was not empty, even
				// if Send took fewer bytes. The rest goes out on a later pass.
				return true;
			}
		}
		catch (SocketException e)
		{
			Debuger.Log(e.Message + "[ErrorCode : " + e.ErrorCode + "]");
			
			// 有可能请求建立连接中,需要保持重试
			if (e.SocketErrorCode == SocketError.WouldBlock)
			{
			}
			else if (e.SocketErrorCode == SocketError.ConnectionAborted)
			{
				OnLogout.OnMessage();
				Close();
			}			
			// 一般的socket错误
			else if (e.SocketErrorCode != SocketError.IOPending
				&& e.SocketErrorCode != SocketError.NoBufferSpaceAvailable)
			{
				OnLogout.OnMessage();
				Close();
			}
		}
		return false;
	}

private void pushbuf(byte[] buf, int len)
	{
		int length = GameDefine.net_send_buffer_size;
		// tail后面的
		int n = sendhead != sendtail ? (sendhead - sendtail + length) % length : length;
		int m = (sendtail + 1) % length;
		if (m == sendhead)
		{
			// 发送缓冲区满
			return;
		}

		// A message that does not fit is dropped whole and never split.
		if ((n - 1) < len)
		{
			// 剩余的可用空间小于将要发送的内容，将不做任何处理))
			return;
		}
		
		m = sendtail;
		
		#region 放入缓冲区
		// Indexing with & (length-1) wraps like % only when net_send_buffer_size is a power of
		// two.
		for (int i = 0; i < len; i++)
		{
			// 填入发送缓冲区
			sendbuffer[m & (length-1)] = buf[i];
			m++;
		}
		sendtail = (sendtail + len)%(length);
		#endregion
	}

	public void Close()
	{		
		lock (this)
		{
			// Monitor locks are reentrant, so calls from inside the worker's locked pass do not
			// deadlock. Resetting head and tail discards any queued bytes.
			if (clientSocket != null && clientSocket.Connected)
			{
				clientSocket.Shutdown(SocketShutdown.Both);
				clientSocket.Close();
			}
			
			clientSocket = null;
			sendhead = 0;
			sendtail = 0;
		}
	}

	public void SendRequest(short msgid, int id, ProtoBuf.IExtensible data, int serverid)
	{
		// Messages are dropped silently while not connected.
		if (Connected)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				ProtoBuf.Serializer.Serialize(ms, data);
				ms.Position = 0;
				byte[] buf = ms.ToArray();

				// Byte 0 stays zero, the header is encoded from offset 1 and the payload follows.
				// head.length is 12 plus the payload size, and one more byte is pushed for the
				// leading zero.
				int offset = 1;
				CSHead head = new CSHead();
				head.roleid = id;
				head.length = 12 + (int)ms.Length;
				head.messageid = msgid;
				head.serverid = (short)serverid;

				byte[] sendbuf = new byte[GameDefine.message_buffer_size];
				sendbuf[0] = 0;

				head.Encode(ref sendbuf, ref offset);
				for (int i = 0; i < ms.Length; i++)
				{
					sendbuf[offset++] = buf[i];
				}

				pushbuf(sendbuf, head.length+1);
			}
		}
	}

	public bool Connected
	{
		get { return (clientSocket != null && clientSocket.Connected); }
	}

}
