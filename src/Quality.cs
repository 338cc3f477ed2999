
/// <summary>
/// The graphics quality the settings window picks.
/// </summary>
public enum Quality
{
    Low,
    Highest,
}
