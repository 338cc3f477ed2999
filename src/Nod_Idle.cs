/// <summary>
/// Leaf that sets the AI state to Idle, writing it only when it changes, and finishes at once.
/// </summary>
public class Nod_Idle : BevNodeTerminal
{
    public Nod_Idle(BevNode _o_ParentNode) : base(_o_ParentNode, null) { }
    public override BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
    {

        if (input.aiState != ADOState.Idle)
        {
            input.aiState = ADOState.Idle;
        }
        return BevRunningStatus.k_BRS_Finish;
    }
}
