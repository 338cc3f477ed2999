
/// <summary>
/// Constants shared by the network, the home and the combat code.
/// </summary>
public class GameDefine
{
    // NetThread masks ring positions with (size - 1), so the send ring is a power of two.
    public const int net_send_buffer_size = 65536;
    // NetThread.Run receives up to 65536 bytes at a time.
    public const int receive_buffer_size = 65536;
    public const int net_receive_buffer_size = 262144;
    // One outgoing frame: the leading byte, the 12-byte head and the body.
    public const int message_buffer_size = 65536;
    public const int message_handler_count = 1024;
    // Seconds one connect attempt may take.
    public const float net_timeout_time = 5f;

    public const float hero_rotate_speed = 10f;
    // Seconds a hero holds still after landing.
    public const float hero_stop_time = 1f;
    public const float direct_skill_tip_range = 10f;

    public const string callheroaudio = "SFX_callhero";
    public const string homebird_name = "Home_Bird";
    public const string yingmo_chuchang = "FX_yingmo_chuchang";
    public const string yingmo_chuchang_audio = "SFX_yingmo_chuchang";
    public const string zhaohuanyingxiong = "FX_zhaohuanyingxiong";

    public enum role_type
    {
        none,
    }
}
