/*
 * Queues outgoing protobuf requests and sends them from the main thread, reconnecting on its own
 * when needed. The first use of any static member creates a Net GameObject and starts NetManager's
 * threads. Its Update drains the queue into NetManager, then runs MessageDispatcher's callbacks.
 * While offline, id 4097 starts Connect, and other ids also start Connect and store a
 * reconnectgamereq under id 4099 unless a reconnect is already under way. ReconnectState then
 * holds the queue until OnReconnectSuccess or OnReconnectFailed is called.
 */
using System.Collections;
using System.Net.Sockets;
using UnityEngine;

using LitJson;
using SimpleJSON;

public class Net : MonoBehaviour
{
	enum ReconnectState
	{
		Invalid,
		BeginReconnect,
		Reconnecting,
		EndReonnect,
	}

	class RequestInfo
	{
		public short msgid;
		public int id;
		public ProtoBuf.IExtensible message;
		public int serverid;
	}
	
	private static Net instance = new GameObject("Net").AddComponent<Net>();
	/// <summary>
	/// 256 slots. Requests pushed more than 256 ahead of index overwrite the oldest unsent ones.
	/// </summary>
	private static RingBuffer<RequestInfo> requests = new RingBuffer<RequestInfo>(256);
	private static ulong index = 0;
	private static RequestInfo requestinfo;
	private static RequestInfo reconnectinfo;

	private static ReconnectState reconnectState = ReconnectState.Invalid;

	static Net()
	{
		requests.Clear(false);
		index = 0;
		reconnectState = ReconnectState.Invalid;
		NetManager.Start();
	}
	
	public static void Close()
	{
		NetManager.Close();
	}
	
 	public static bool Pause
	{
		set { NetManager.Pause = value; }
	}

	/// <summary>
	/// Unlike FiveGameMain's handlers, this reply nests its fields under data, checks that
	/// paramcode is 0 and treats data.code 1 as success. Any other outcome only gets a log line.
	/// </summary>
	public static IEnumerator Authentication(string ip, WWWForm wwwForm)
	{
		Debuger.Log("Send Authentication " + ip);
		
		WWW www = new WWW(ip, wwwForm);

		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			Debuger.Log("Receive Authentication Response!");
			
			JsonData json = JsonMapper.ToObject(www.text);
			
			int paramcode = int.Parse((string)json["paramcode"]);
			
			Debuger.Log(string.Format("ParamCode={0}", paramcode));
			
			if (paramcode == 0)
			{
				int code = int.Parse((string)json["data"]["code"]);

				Debuger.Log(string.Format("Code={0}", code));

				if (code == 1)
				{
					GameInfo.account    = (string)json["data"]["accountId"];
					GameInfo.uin        = int.Parse((string)json["data"]["uin"]);
					GameInfo.privatekey = long.Parse((string)json["data"]["key"]);
					GameInfo.nickname = (string)json["data"]["nickname"];
					
					Debuger.Log(string.Format("Account={0} Uin={1} Nickname={2}",
					                          GameInfo.account, GameInfo.uin, GameInfo.nickname));
					
					NetManager.Close();

					ui_info_manager.instance.saveAccount();
					login.loginreq req = new login.loginreq();
					req.uin = (uint)GameInfo.uin;
					req.privateKey = (ulong)GameInfo.privatekey;
					SendRequest(4097, GameInfo.id, req, GameInfo.serverid);
				}
			}
		}
		else
		{
			Debuger.Log(string.Format("Error! ip={0} error={1}", ip, www.error));
		}
	}

	public static IEnumerator Connect(string ip, int port, int Count, float timeout)
	{
		Debuger.Log("Start Connnect Server [Now : "+Time.realtimeSinceStartup+"]");
		
		UIConnect.instance.setActive(true, false);
		NetManager.Close();
		// Both threads stay paused while connecting and are unpaused only on success.
		NetManager.Pause = true;
               
		// Starting at negative infinity makes the first pass connect at once, and each later
		// attempt waits until timeout seconds have passed. With Count 5 and timeout 3, attempts
		// start at about 0, 3, 6, 9 and 12 seconds unless one connects first.
		float _timeout = float.NegativeInfinity;
		
		do
		{
			if (_timeout < Time.realtimeSinceStartup)
			{
				Debuger.Log("Connnect Server Timeout [Now : "+Time.realtimeSinceStartup+"]");
				
				_timeout = Time.realtimeSinceStartup + timeout;
				Count--;
				NetManager.Connect(ip, port);
			}
			else
				yield return null;
		} 
		while (!NetManager.Connected && Count > 0);

		if (NetManager.Connected)
			NetManager.Pause = false;
		else
		{
			// Once the attempts are used up, the overlay is hidden and a choice box offers OK to
			// go back to login or Cancel to quit.
			UIConnect.instance.setActive(false, false);
			UIClickBox.instance.onCancelClick = CancelClick;
			UIClickBox.instance.onOKClick = OkClick;
			UIClickBox.instance.setText(ui_info_manager.instance.stringList[20]);
		}
		
		Debuger.Log("End Connnect Server [Now : "+Time.realtimeSinceStartup+"]");
	}
	
	public static void OkClick()
	{
		ui_info_manager.instance.backToLogin();
	}
	
	public static void CancelClick()
	{
		Application.Quit();
	}
	
	
	public static bool Connected
	{
		get { return NetManager.Connected; }
	}
	
	public static void OnReconnectSuccess()
	{
		reconnectState = ReconnectState.EndReonnect;
	}
	
	public static void OnReconnectFailed()
	{
		reconnectState = ReconnectState.Invalid;
	}
	
	public static void SendRequest<T>(short msgid, int id, T message, int serverid) where T : ProtoBuf.IExtensible
	{
		#region auto reconnect
		if (!NetManager.Connected)
		{
			// While offline, id 4100 is dropped outright and never queued.
			if (msgid == 4100)
			{
				return;
			}
			else if(msgid == 4097)
			{
				// This branch only reconnects and leaves reconnectState alone, so the queue drains
				// as soon as the socket is up unless a reconnect is pending.
				instance.StartCoroutine(Connect(GameInfo.gate_server_ip,
				                                GameInfo.gate_server_port,
				                                5,
				                                GameDefine.net_timeout_time));
			}
			// 非断线状态中并且网络未打开，那么打开网络，添加重连请求后缓存消息-
			else if (reconnectState == ReconnectState.Invalid || reconnectState == ReconnectState.EndReonnect)
			{
				reconnectState = ReconnectState.BeginReconnect;
				
				instance.StartCoroutine(Connect(GameInfo.gate_server_ip,
				                                GameInfo.gate_server_port,
				                                5,
				                                GameDefine.net_timeout_time));
				
				// Carries the caller's id as roleID and replaces any earlier pending reconnect
				// request; DispatchMessage sends it ahead of the queue.
				global::reconnect.reconnectgamereq reconnectGameReq = new global::reconnect.reconnectgamereq();
				reconnectGameReq.roleID = (uint)id;
				reconnectinfo = new RequestInfo();
				reconnectinfo.msgid = 4099;
				reconnectinfo.id = id;
				reconnectinfo.message = reconnectGameReq;
				reconnectinfo.serverid = serverid;
			}
		}
		#endregion
		
		RequestInfo info = new RequestInfo();
		info.msgid = msgid;
		info.id = id;
		info.message = message;
		info.serverid = serverid;
		
		// The overlay is shown only for requests made while already connected and only for ids
		// that messageNeedShow does not exclude.
		if (messageNeedShow(msgid) && NetManager.Connected)
			UIConnect.instance.setActive(true, true);
		
		requests.Push(info);
	}

	private static bool messageNeedShow(short msgid)
	{
		if (msgid == 4100)//心跳不需要等待
			return false;
		
		if (msgid == 4177)
			return false;
			
		if (msgid == 4154)
			return false;
			
		if (msgid == 4175)
			return false;
			
		return true;
	}

	/// <summary>
	/// Does nothing while offline, so requests stay in the ring instead of reaching
	/// NetThread.SendRequest, which drops them when unconnected.
	/// </summary>
	public static void DispatchMessage()
	{
		if (requests == null || !NetManager.Connected)
		{
			return;
		}
		
		#region auto reconnect
		switch (reconnectState)
		{
			// 等待状态
			case ReconnectState.BeginReconnect:
			{
				// In BeginReconnect only the stored reconnect request goes out. The ordinary queue
				// is then held in Reconnecting until OnReconnectSuccess or OnReconnectFailed
				// changes the state.
				if (NetManager.Connected && reconnectinfo != null)
				{
					NetManager.SendRequest(reconnectinfo.msgid, reconnectinfo.id, reconnectinfo.message, reconnectinfo.serverid);
					
					reconnectinfo = null;
					reconnectState = ReconnectState.Reconnecting;
				}
				
				return;
			}
			
			case ReconnectState.Reconnecting:
			{
				return;
			}
			
			default:
				break;
		}
		#endregion
		
		// index only moves forward, so each request is sent once; Pop returns null once index
		// reaches the ring's head.
		while ((requestinfo = requests.Pop(index)) != null)
		{
			NetManager.SendRequest(requestinfo.msgid, requestinfo.id, requestinfo.message, requestinfo.serverid);
			index++;
		}
	}
	
	void Update()
	{
		DispatchMessage();
		MessageDispatcher.DispatchMessage();
	}
	
	void OnDestroy()
	{
		NetManager.Stop();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
	}
	
	
}
