/// <summary>
/// Precondition that passes when the agent is missing or dead, so a null agent counts as dead.
/// </summary>
public class is_dead : BevNodePrecondition
{


    public override bool ExternalCondition(BevInputData input)
    {
        if (input.agent == null ||input.agent.Dead)
        {
            return true;
        }
        return false;
    }
}
