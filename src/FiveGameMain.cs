/*
 * Drives startup and account login over HTTP. Start awaits the version and download checks in
 * order, and it stops with a loading-bar text if the game version check or the config load fails.
 * The Send*Request coroutines post accountId and password as a form and hand the response body to
 * a callback, normally the matching On*Response method. Those methods parse a JSON reply whose
 * fields are all strings. On code 0 they store the account, uin and key in GameInfo, drop the
 * current socket and queue login.loginreq under id 4097 through Net.SendRequest. Other codes hide
 * the connecting overlay and show ShowErrorCode's text.
 */
using System.Text;
using System.Collections;
using UnityEngine;
using LitJson;

public class FiveGameMain : MonoBehaviour
{
	/// <summary>
	/// The game's start: checks the client, data and bundle versions against the update server,
	/// loads the spells and the config tables, then shows the login screen's notice and servers.
	/// </summary>
	IEnumerator Start()
	{
		UILoadingBar.instance.setActive(true);
		UILoadingBar.instance.setbarEnable(true);

		// Each step is awaited before the next one starts. Only GameVersion's result is tested
		// here, so once it passes, the data and bundle steps always run.
		yield return StartCoroutine(GameVersion.Check());
		if (!GameVersion.IsDone)
		{
			UILoadingBar.instance.setText(ui_info_manager.instance.stringList[11]);
			yield break;
		}
		yield return StartCoroutine(BinVersion.Check());
		yield return StartCoroutine(BinVersion.DownloadFile());
		yield return StartCoroutine(AssetBundlesVersion.Check());
		yield return StartCoroutine(AssetBundlesVersion.DownloadFile());

		new CombatTest();
		// On false the loading bar keeps an error text and Progress(100) is never reached, so the
		// login screen is never filled in.
		if (!ConfigManager.Initialize())
		{
			UILoadingBar.instance.setText(ui_info_manager.instance.stringList[13]);
			yield break;
		}
		UILogin.instance.setAnnounceMent();
		UILogin.instance.initServerInfo();
		UILoadingBar.instance.Progress(100);
	}

	/// <summary>
	/// Shows the connecting overlay, then waits on the POST to ip. The callback runs only when the
	/// response has no transport error, and the overlay stays up until the callback or the error
	/// branch hides it.
	/// </summary>
	public static IEnumerator SendAuthenticationRequest(string ip, string account, string password,WWWFormCallback callback)
	{
		#region
		UIConnect.instance.setActive(true, true);
		#endregion
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("accountId", account);
		wwwForm.AddField("password", password);
		
		WWW www = new WWW(ip, wwwForm);

		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			Debuger.Log(string.Format("Receive Authentication Response! ip={0}", ip));

			callback(www.text);
		}
		else
		{
			Debuger.Log(string.Format("Authentication Error! ip={0} error={1}", ip, www.error));
			// On a transport error the overlay is hidden and the error string goes straight to the
			// message box; no retry is made.
			UIConnect.instance.setActive(false, false);
			UIMessage.instance.setText(www.error);
		}
	}

	public static IEnumerator SendRegistrationRequest(string ip, string account, string password,WWWFormCallback callback)
	{
		#region
		UIConnect.instance.setActive(true, true);
		#endregion

		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("accountId", account);
		wwwForm.AddField("password", password);

		WWW www = new WWW(ip, wwwForm);

		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			Debuger.Log(string.Format("Receive Registration Response! ip={0}", ip));
			callback(www.text);
		}
		else
		{
			Debuger.Log(string.Format("Registration Error! ip={0} error={1}", ip, www.error));
			UIConnect.instance.setActive(false, false);
			UIMessage.instance.setText(www.error);
		}
	}
	
	/// <summary>
	/// Resets Net's reconnect state to Invalid and hides the overlay before posting, which lets
	/// Net.DispatchMessage drain its queue again. Unlike the other two senders, a transport error
	/// here is only logged and nothing is shown to the player.
	/// </summary>
	public static IEnumerator SendReconnectRequest(string ip, string account, string password,WWWFormCallback callback)
	{
		Net.OnReconnectFailed();
		UIConnect.instance.setActive(false, false);
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("accountId", account);
		wwwForm.AddField("password", password);
		
		WWW www = new WWW(ip, wwwForm);

		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			Debuger.Log(string.Format("Receive Authentication Response! ip={0}", ip));
			
			callback(www.text);
		}
		else
		{
			Debuger.Log(string.Format("Authentication Error! ip={0} error={1}", ip, www.error));
		}
	}

	/// <summary>
	/// code, uin and key must be numeric strings; non-numeric code text throws before anything is
	/// stored.
	/// </summary>
	public static void OnAuthenticationResponse(string text)
	{
		JsonData json = JsonMapper.ToObject(text);
		
		int code = int.Parse((string)json["code"]);
		
		Debuger.Log(string.Format("Code={0}", code));
		
		if (code == 0)
		{
			GameInfo.account    = (string)json["accountId"];
			GameInfo.uin        = int.Parse((string)json["uin"]);
			GameInfo.privatekey = long.Parse((string)json["key"]);
			
			Debuger.Log(string.Format("Account={0} Uin={1}", GameInfo.account, GameInfo.uin));
			// With the socket closed, Net.SendRequest below finds no connection and, for id 4097,
			// starts Net.Connect to the gate server. The request waits in Net's queue until that
			// connection is up.
			NetManager.Close();

			ui_info_manager.instance.saveAccount();
			login.loginreq req = new login.loginreq();
			// uin and key are kept signed and cast unchecked, so a key of -1 goes out as
			// 18446744073709551615.
			req.uin = (uint)GameInfo.uin;
			req.privateKey = (ulong)GameInfo.privatekey;
			Net.SendRequest(4097, GameInfo.id, req, GameInfo.serverid);
		}
		else
		{
				Debuger.Log(string.Format("Code={0}", code));
				UIConnect.instance.setActive(false, false);
	
				// 显示错误码文字
				ShowErrorCode(code);
		}
	}
	
	/// <summary>
	/// Uses the same reply format and success path as OnAuthenticationResponse; a successful
	/// registration logs straight in with the returned uin and key.
	/// </summary>
	public static void OnRegistrationResponse(string text)
	{
		JsonData json = JsonMapper.ToObject(text);
		
		int code = int.Parse((string)json["code"]);
		
		Debuger.Log(string.Format("Code={0}", code));
		
		if (code == 0)
		{
			GameInfo.account    = (string)json["accountId"];
			GameInfo.uin        = int.Parse((string)json["uin"]);
			GameInfo.privatekey = long.Parse((string)json["key"]);
			
			Debuger.Log(string.Format("Account={0} Uin={1}", GameInfo.account, GameInfo.uin));
			
					// In the editor every PlayerPrefs entry is wiped just before saveAccount runs.
					if (Application.isEditor)
			{
				PlayerPrefs.DeleteAll();
			}

			ui_info_manager.instance.saveAccount();
			NetManager.Close();

			login.loginreq req = new login.loginreq();
			req.uin = (uint)GameInfo.uin;
			req.privateKey = (ulong)GameInfo.privatekey;
			Net.SendRequest(4097, GameInfo.id, req, GameInfo.serverid);
		}
		else
		{
			Debuger.Log(string.Format("Code={0}", code));
					UIConnect.instance.setActive(false, false);
				
				// 显示错误码文字
				ShowErrorCode(code);
		}
	}
	
	/// <summary>
	/// Code 0 marks the reconnect as finished (EndReonnect), which lets Net.DispatchMessage drain
	/// its queue, then logs in again the same way as OnAuthenticationResponse. Other codes leave
	/// Net's state where SendReconnectRequest put it, Invalid.
	/// </summary>
	public static void OnReconnectResponse(string text)
	{
		JsonData json = JsonMapper.ToObject(text);
		
		int code = int.Parse((string)json["code"]);
		
		Debuger.Log(string.Format("Code={0}", code));
		
		if (code == 0)
		{
			// 重连成功
			Net.OnReconnectSuccess();
			
			GameInfo.account    = (string)json["accountId"];
			GameInfo.uin        = int.Parse((string)json["uin"]);
			GameInfo.privatekey = long.Parse((string)json["key"]);
			
			Debuger.Log(string.Format("Account={0} Uin={1}", GameInfo.account, GameInfo.uin));

			NetManager.Close();

			ui_info_manager.instance.saveAccount();
			
			login.loginreq req = new login.loginreq();
			req.uin = (uint)GameInfo.uin;
			req.privateKey = (ulong)GameInfo.privatekey;
			Net.SendRequest(4097, GameInfo.id, req, GameInfo.serverid);
		}
		else
		{
			Debuger.Log(string.Format("Code={0}", code));
					UIConnect.instance.setActive(false, false);

				// 显示错误码文字
				ShowErrorCode(code);
		}
	}
	
	/// <summary>
	/// Maps server codes 1 to 6 to fixed Chinese texts in the message box. 0 and any other value
	/// show nothing, so for an unknown failure code the callers only hide the overlay.
	/// </summary>
	public static void ShowErrorCode(int code)
	{
		switch(code)
		{
			case 0:
			//成功
			break;

			case 1:
			//参数错误
			UIMessage.instance.setText(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes("参数错误")));
			break;

			case 2:
			//请求超时
			UIMessage.instance.setText(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes("请求超时")));
			break;

			case 3:
			//数据库链接错误
			UIMessage.instance.setText(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes("数据库连接错误")));
			break;

			case 4:
			//用户名已经被注册,请换个名字
			UIMessage.instance.setText(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes("用户名已注册")));
			break;

			case 5:
			//用户账户不存在
			UIMessage.instance.setText(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes("用户不存在")));
			break;

			case 6:
			//密码错误
			UIMessage.instance.setText(Encoding.UTF8.GetString(Encoding.UTF8.GetBytes("用户密码错误")));
			break;
		}
	}
}
