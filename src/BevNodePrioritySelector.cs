/// <summary>
/// Runs the first child, in list order, whose evaluation passes. Evaluate only records the winner
/// in mui_CurrentSelectIndex. Tick then switches to it, first transitioning out the child that was
/// running, and keeps mui_LastSelectIndex as the running child until it finishes.
/// </summary>
public class BevNodePrioritySelector : BevNode
{
	/// <summary>
	/// 16 is the value used throughout for no child selected or running.
	/// </summary>
	public int mui_LastSelectIndex = 16;
	public int mui_CurrentSelectIndex = 16;

    public BevNodePrioritySelector() : base()
    {
    }

    public BevNodePrioritySelector(BevNode _o_ParentNode, BevNodePrecondition _o_NodeScript = null) : base(_o_ParentNode, _o_NodeScript)
	{

	}

	public override bool _DoEvaluate(BevInputData input)
	{
		// Cleared first, so a failed scan leaves no stale selection behind.
		mui_CurrentSelectIndex = 16;

		for(int i = 0; i < m_childNodeList.Count; ++i)
		{
			BevNode o_Node = m_childNodeList[i];
			if(o_Node.Evaluate(input))
			{
				mui_CurrentSelectIndex = i;
				return true;
			}
		}

		return false;
	}

	public override void _DoTransition(BevInputData input)
	{
		if(_bCheckIndex(mui_LastSelectIndex))
		{
			BevNode o_node = m_childNodeList[mui_LastSelectIndex];
			o_node.Transition(input);
		}

		mui_LastSelectIndex = 16;
	}

	public override BevRunningStatus _DoTick(BevInputData input, BevOutputData output)
	{			
		BevRunningStatus e_ChildStatus = BevRunningStatus.k_BRS_Finish;

		// When evaluation picked a different child from the one running, the old child is
		// transitioned out before the switch. Example: last 2 and current 0 transitions child 2
		// and then ticks child 0.
		if(_bCheckIndex(mui_CurrentSelectIndex) && mui_LastSelectIndex != mui_CurrentSelectIndex)
		{
			if(_bCheckIndex(mui_LastSelectIndex))
			{
				BevNode o_node = m_childNodeList[mui_LastSelectIndex];
				o_node.Transition(input);
			}

			mui_LastSelectIndex = mui_CurrentSelectIndex;
		}

		if(_bCheckIndex(mui_LastSelectIndex))
		{
			BevNode o_node = m_childNodeList[mui_LastSelectIndex];
			e_ChildStatus = o_node.Tick(input, output);

			if(e_ChildStatus == BevRunningStatus.k_BRS_Finish)
			{
				// A finished child clears the running index, so the next switch does not
				// transition it again.
				mui_LastSelectIndex = 16;
			}
		}
		
		return e_ChildStatus;
	}
}
