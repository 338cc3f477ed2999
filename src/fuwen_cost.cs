/// <summary>
/// Selection state for one feed item: config id, owned count, chosen count.
/// </summary>
public class fuwen_cost
{
	public int id;

	public int maxnum;

	public int num;
}
