
/// <summary>
/// States of the arena's challenge button.
/// </summary>
public enum button_stype
{
    NORMAL = 0,
    CD = 1,
    COUNTEND = 2,
}
