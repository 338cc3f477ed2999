/// <summary>
/// Static store of session values: zone, server, room and team ids, the auth and gate server
/// addresses and ports, account credentials and role identity. It holds no logic, so any code can
/// read or overwrite these fields.
/// </summary>
public class GameInfo
{
    public static int zoneid;

    public static int serverid;

    public static string servername;

    public static uint roomid;

    public static int battleserverid;

    public static int teamid;

    public static int id;

    public static string auth_server_ip;

    public static int auth_server_port;

    public static string gate_server_ip;

    public static int gate_server_port;

    public static int type;

    public static int uin;

    public static long privatekey;

    public static string account;

    public static string password;

    public static string rolename;

    public static int rolelevel;

    public static string sid;

    public static string nickname;
}
