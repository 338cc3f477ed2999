/// <summary>
/// Leaf that sets the AI state to Breath, writing it only when it changes, and finishes in the same
/// tick.
/// </summary>
public class Nod_Breathing : BevNodeTerminal
{
	public Nod_Breathing(BevNode _o_ParentNode) : base(_o_ParentNode, null) { }
	public override BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
	{
		if (input.aiState != ADOState.Breath)
		{
			input.aiState = ADOState.Breath;
		}
		return BevRunningStatus.k_BRS_Finish;
	}
}
