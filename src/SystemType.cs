
/// <summary>
/// Home building ids, as UIHud keys its buildings.
/// </summary>
public enum SystemType
{
    ARENA = 0x4e21,
}
