
/// <summary>
/// Item ids passed where an int is expected.
/// </summary>
public class itemid_type
{
    public const int ZUANSHI = 1;
}
