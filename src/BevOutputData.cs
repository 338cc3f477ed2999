/// <summary>
/// Empty output object passed through Tick; the nodes shown never write to it.
/// </summary>
public class BevOutputData
{
    public BevOutputData()
    {
    }
}
