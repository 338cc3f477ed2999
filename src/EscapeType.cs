
/// <summary>
/// Only None, with value 0, is defined.
/// </summary>
public enum EscapeType
{
    None,
}
