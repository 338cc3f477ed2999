
/// <summary>
/// The quality setting that decides whether units and buildings are outlined.
/// </summary>
public class HighLightingController
{
    public static Quality QualitySettings = Quality.Highest;
}
