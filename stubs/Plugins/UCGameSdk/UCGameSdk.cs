// Stand-in for the UC game SDK's Unity component (sign-in and payment). Like the real SDK it
// answers later, on the GameObject that carries this component:
//   gameObject.SendMessage("OnUCGameSdkCallback", json, SendMessageOptions.DontRequireReceiver)
// delivered in this component's next Update, in call order, with json one of
//   {"callbackType":"init","code":0}
//   {"callbackType":"login","code":0,"data":"<sid>"}      (sid: a fresh token per login)
//   {"callbackType":"logout","code":0}
//   {"callbackType":"exit","code":0}
//   {"callbackType":"pay","code":-500,"data":null}        (billing answers unpaid, always)
// The other calls are only recorded in calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UCGameSdk : MonoBehaviour
{
	public const int PAY_NOT_PAID = -500;

	public static UCGameSdk instance;
	// Every call, as "name arg1 arg2 ...".
	public static readonly List<string> calls = new List<string>();
	static readonly Queue<string> pending = new Queue<string>();

	void Awake () { instance = this; }

	void OnDestroy () { if (instance == this) instance = null; }

	void Update ()
	{
		while (pending.Count > 0) gameObject.SendMessage("OnUCGameSdkCallback", pending.Dequeue(), SendMessageOptions.DontRequireReceiver);
	}

	static void Record (string name, params object[] args)
	{
		calls.Add(name + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
	}

	static void Report (string type, int code, string data)
	{
		pending.Enqueue("{\"callbackType\":\"" + type + "\",\"code\":" + code + (data == null ? "" : ",\"data\":" + data) + "}");
	}

	public static void setLogLevel (int logLevel) { Record("setLogLevel", logLevel); }

	public static void setOrientation (int orientation) { Record("setOrientation", orientation); }

	public static void setLoginUISwitch (int loginUISwitch) { Record("setLoginUISwitch", loginUISwitch); }

	public static void initSDK (bool debugMode, int logLevel, int cpId, int gameId, int serverId, string serverName, bool enablePayHistory, bool enableLogout)
	{
		Record("initSDK", debugMode, logLevel, cpId, gameId, serverId, serverName, enablePayHistory, enableLogout);
		Report("init", 0, null);
	}

	public static void login (bool enableGameAccount, string gameAccountTitle)
	{
		Record("login", enableGameAccount, gameAccountTitle);
		Report("login", 0, "\"" + Guid.NewGuid().ToString("N") + "\"");
	}

	public static void logout ()
	{
		Record("logout");
		Report("logout", 0, null);
	}

	public static void exitSDK ()
	{
		Record("exitSDK");
		Report("exit", 0, null);
	}

	public static void pay (bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
	{
		Record("pay", allowContinuousPay, amount, serverId, roleId, roleName, grade, customInfo, notifyUrl);
		Report("pay", PAY_NOT_PAID, "null");
	}

	public static void enterUI (string uiName) { Record("enterUI", uiName); }

	public static void enterUserCenter () { Record("enterUserCenter"); }

	public static void uPointCharge () { Record("uPointCharge"); }

	public static void submitExtendData (string dataType, string data) { Record("submitExtendData", dataType, data); }

	public static void notifyZone (string zoneName, string roleId, string roleName) { Record("notifyZone", zoneName, roleId, roleName); }
}
