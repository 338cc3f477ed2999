/*
 * Sets up the game SDK wrapper from a Unity component. On Awake it works out screen scale factors
 * and passes the settings held in UCConfig to UCGameSdk, ending with initSDK. Update calls exitSDK
 * when Escape is pressed. ShowDebugWindow lays out test buttons at positions scaled from a 480x800
 * layout, each calling one UCGameSdk entry point, and shows the text collected by setSdkMessage in
 * a scroll view. That text is in a static field, so every instance and caller shares it.
 */
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// The game game main.
/// </summary>
[RequireComponent(typeof(UCGameSdk))]
[RequireComponent(typeof(UCCallbackMessage))]
public class UCGameMain : MonoBehaviour
{
	/// <summary>
	/// 是否显示临时调试界面
	/// </summary>
	public bool isShowWindow = false;
    /// <summary>
    /// Shared log text that setSdkMessage appends to; nothing shown here clears it, so it keeps
    /// growing while the app runs.
    /// </summary>
    private static string sdkMessage = "return message:";
    private Vector2 scrollPosition = Vector2.zero;
    //适配屏幕
    private float m_fScreenWidth = 480f;
    /// <summary>
    /// The reference layout size. Every GUI rect below is written in these units and multiplied by
    /// the scale factors.
    /// </summary>
    private float m_fScreenHeight = 800f;
    private float m_fScaleWidth = 1f;
    private float m_fScaleHeight = 1f;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        //获取缩放比例
        m_fScaleWidth = (float)Screen.width / m_fScreenWidth;
        // For a 1080x1920 screen the factors are 2.25 and 2.4, so the first button rect
        // (10,30,80,50) becomes (22.5,72,180,120). Width and height are scaled separately, so
        // buttons stretch when the aspect ratio differs from 480x800.
        m_fScaleHeight = (float)Screen.height / m_fScreenHeight;
        // Awake runs before any Start method in the scene, so the SDK is configured before other
        // components call into it at startup.
        InitilizeUCGameSDK();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        //设备按钮监控
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UCGameSdk.exitSDK();
        }
    }

    /// <summary>
    /// Raises the GU event.
    /// </summary>
    void OnGUI()
    {
    }

    /// <summary>
    /// Shows the debug window.
    /// </summary>
    /// <param name="windowID">Window I.</param>
    void ShowDebugWindow(int windowID)
    {
        //enterUI
        if(GUI.Button(new Rect(10 * m_fScaleWidth, 30  * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "enterPage"))
        {
            UCGameSdk.enterUI("user_center");
        }

        //enterUserCenter
        if (GUI.Button(new Rect(100 * m_fScaleWidth, 30  * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "userCenter"))
        {
            UCGameSdk.enterUserCenter();
        }

        //logout
        if (GUI.Button(new Rect(190 * m_fScaleWidth, 30  * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "logout"))
        {
            UCGameSdk.logout();
        }

        //pay
        if (GUI.Button(new Rect(10 * m_fScaleWidth, 100 * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "pay"))
        {
            float amount = 0;
            UCGameSdk.pay (true, amount, 24, "001", "testuser", "100", String.Empty, String.Empty);
        }

        //submit extend data
        if (GUI.Button(new Rect(100 * m_fScaleWidth, 100 * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "submitExtendData"))
        {
            // The role fields are turned into one JSON string with LitJson and sent under the
            // createGameRole key.
            JsonData info = new JsonData();
            info["roleId"] = "R0010";
            info["roleName"] = "令狐一冲";
            info["serverId"] = 12832;
            info["serverName"] = "测试服";
            string jsonInfo = info.ToJson();
            print("submit extend data: " + jsonInfo);
            UCGameSdk.submitExtendData("createGameRole", jsonInfo);
        }

        //uPointCharge
        if (GUI.Button(new Rect(190 * m_fScaleWidth, 100 * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "uPointCharge"))
        {
            UCGameSdk.uPointCharge ();
        }

        //closeWindow
        if (GUI.Button(new Rect(10 * m_fScaleWidth, 170 * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "closeWindow"))
        {
            isShowWindow = false;
            // Puts time back to normal speed as the window is hidden.
            Time.timeScale = 1;
        }

        //login
        if (GUI.Button(new Rect(100 * m_fScaleWidth, 170 * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "Login"))
        {
            UCGameSdk.login (false, String.Empty);
        }
        //exitSDK
        if (GUI.Button(new Rect(190 * m_fScaleWidth, 170 * m_fScaleHeight, 80 * m_fScaleWidth, 50 * m_fScaleHeight), "ExitSDK"))
        {
            UCGameSdk.exitSDK ();
        }

        // The viewport is 80 scaled units tall and the content is 350, so the label scrolls. The
        // last two arguments show the horizontal bar only when it is needed and always show the
        // vertical one.
        scrollPosition = GUI.BeginScrollView(new Rect(10 * m_fScaleWidth, 250 * m_fScaleHeight, 270 * m_fScaleWidth, 80 * m_fScaleHeight), scrollPosition, new Rect(0, 0, 0, 350 * m_fScaleHeight), false, true);
        GUI.Label(new Rect(0, 0, 270 * m_fScaleWidth, 350 * m_fScaleHeight), sdkMessage);
        GUI.EndScrollView();
    }

    /// <summary>
    /// Inits the UCGameSDK.
    /// </summary>
    public void InitilizeUCGameSDK()
    {
        //set the log lever . It must setted before the UCGameSDK init.
        UCGameSdk.setLogLevel(UCConfig.logLevel);
        //set the SDK Orientation
        UCGameSdk.setOrientation(UCConfig.orientation);
        //set the LoginUI isshow the back button or not
        UCGameSdk.setLoginUISwitch(UCConfig.loginUISwitch);
        //call the SDK init interface
        UCGameSdk.initSDK(
            UCConfig.debugMode,
            UCConfig.logLevel,
            UCConfig.cpid,
            UCConfig.gameid,
            UCConfig.serverid,
            UCConfig.servername,
            UCConfig.enablePayHistory,
            UCConfig.enableLogout);
    }

    /// <summary>
    /// Sets the sdk message.
    /// </summary>
    public static void setSdkMessage(string msg)
    {
        // Each message goes on its own line after the text already there.
        sdkMessage += "\n" + msg;
    }
}
