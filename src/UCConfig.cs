using UnityEngine;


/// <summary>
/// Static settings that InitilizeUCGameSDK passes to the SDK in Awake, with logLevel going to both
/// setLogLevel and initSDK. A value changed after Awake does not reach the SDK unless it is
/// initialised again.
/// </summary>
public static class UCConfig
{

    /// <summary>
    /// CP ID
    /// </summary>
    public static int cpid = 57006;

    /// <summary>
    /// Game ID
    /// </summary>
    public static int gameid = 557245;

    /// <summary>
    /// Server ID
    /// </summary>
    public static int serverid = 1333;

    /// <summary>
    /// Server Name
    /// </summary>
    public static string servername = "test1";

    /// <summary>
    /// debugMode
    /// </summary>
    public static bool debugMode;

    /// <summary>
    /// log level
    /// </summary>
    public static int logLevel = 2;

    /// <summary>
    /// orientation
    /// </summary>
    public static int orientation = 1;

    /// <summary>
    /// LoginUISwitch
    /// </summary>
    public static int loginUISwitch = 1;

    /// <summary>
    /// enable the payHistory
    /// </summary>
    public static bool enablePayHistory;

    /// <summary>
    /// enable the Logout interface
    /// </summary>
    public static bool enableLogout;

    /// <summary>
    /// is the SDK inited
    /// </summary>
    public static bool inited;

    /// <summary>
    /// init retry times
    /// </summary>
    public static int initRetryTimes;

    /// <summary>
    /// logined
    /// </summary>
    public static bool logined;

}
