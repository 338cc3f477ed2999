
/// <summary>
/// An enum with a single value, default_cn, which gets the underlying number 0.
/// </summary>
public enum ui_language_type
{
    default_cn,
}
