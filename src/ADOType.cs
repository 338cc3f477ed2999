
/// <summary>
/// Four kinds, Player to Tower, numbered 0 to 3 in declaration order.
/// </summary>
public enum ADOType
{
    Player,
    Monster,
    Mine,
    Tower,
}
