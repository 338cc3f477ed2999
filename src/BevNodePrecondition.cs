/// <summary>
/// The condition a node must meet before its own _DoEvaluate; it reads and may write the blackboard.
/// </summary>
public abstract class BevNodePrecondition
{
    public abstract bool ExternalCondition(BevInputData input);
}
