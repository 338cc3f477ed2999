/// <summary>
/// Precondition that passes exactly when input.isPatrol is set.
/// </summary>
public class is_patrol : BevNodePrecondition
{


    public override bool ExternalCondition(BevInputData input)
    {
        if (input.isPatrol)
        {
            return true;
        }
        return false;
    }
}
