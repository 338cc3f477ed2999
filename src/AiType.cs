
/// <summary>
/// The four kinds of ADOType come after None, which is 0 and so the default.
/// </summary>
public enum AiType
{
    None,
    Player,
    Monster,
    Mine,
    Tower,
}
