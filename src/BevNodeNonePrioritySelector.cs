/// <summary>
/// Makes a priority selector sticky. The child chosen last time keeps running while its own
/// evaluation still passes, even if a higher-priority sibling has become valid since. Only when it
/// fails are the children rescanned from index 0.
/// </summary>
public class BevNodeNonePrioritySelector : BevNodePrioritySelector
{
    public BevNodeNonePrioritySelector(BevNode _o_ParentNode, BevNodePrecondition _o_NodeScript = null) : base(_o_ParentNode, _o_NodeScript)
    {

    }

    public override bool _DoEvaluate(BevInputData input)
    {
        //1.先检查上次的Index
        if (_bCheckIndex(mui_CurrentSelectIndex))
        {
            BevNode o_lastNode = m_childNodeList[mui_CurrentSelectIndex];
            if (o_lastNode.Evaluate(input))
            {
                return true;
            }
        }
        // Falls back to the ordinary first-true scan, which resets the stored index to 16 when no
        // child passes.
        return base._DoEvaluate(input);
    }
}
