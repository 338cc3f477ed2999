
/// <summary>
/// What an ADOAgent is doing.
/// </summary>
public enum ADOState
{
    None,
    Idle,
    Move,
    Skill,
    Breath,
}
