/// <summary>
/// Repeats its single child (index 0) a set number of times, or without end when the count is
/// kInfiniteLoop (-1). Each time the child finishes, mi_CurrentCount goes up. Only the last pass
/// reports Finish to the parent.
/// </summary>
public class BevNodeLoop : BevNode
{
	public static int kInfiniteLoop = -1;

	public int mi_LoopCount = kInfiniteLoop;
	public int mi_CurrentCount = 0;

    public BevNodeLoop(BevNode _o_ParentNode, BevNodePrecondition _o_NodePrecondition = null,
		int _i_LoopCnt = -1) : base(_o_ParentNode, _o_NodePrecondition)
	{
		// Starts with the given count; mi_LoopCount is public and can be set afterwards.
		mi_LoopCount = _i_LoopCnt;
		mi_CurrentCount = 0;
	}


	public override bool _DoEvaluate(BevInputData input)
	{
		// Once the count is used up, evaluation fails until a transition resets mi_CurrentCount.
		bool b_NeedEvaluate = mi_LoopCount == kInfiniteLoop || mi_CurrentCount < mi_LoopCount;
		if(!b_NeedEvaluate)
		{
			return false;
		}

		if(_bCheckIndex(0))
		{
			BevNode o_CurNode = m_childNodeList[0];
			
			//如果当前节点成立了,直接执行它就可以了
			if(o_CurNode.Evaluate(input))
			{
				return true;
			}
		}

		return false;
	}

	public override void _DoTransition(BevInputData input)
	{
		if(_bCheckIndex(0))
		{
			BevNode o_node = m_childNodeList[0];
			o_node.Transition(input);
		}

		// A transition always restarts the loop count from zero.
		mi_CurrentCount = 0;
	}

	public override BevRunningStatus _DoTick(BevInputData input, BevOutputData output)
	{
		BevRunningStatus e_ChildStatus = BevRunningStatus.k_BRS_Finish;

		if(_bCheckIndex(0))
		{
			BevNode o_CurNode = m_childNodeList[0];
			e_ChildStatus = o_CurNode.Tick(input, output);
			if(e_ChildStatus == BevRunningStatus.k_BRS_Finish)
			{
				if(mi_LoopCount != kInfiniteLoop)
				{
					mi_CurrentCount++;

					// Example with a count of 3: the first two child finishes raise the counter to
					// 1 and 2 and are reported as Executing. The third raises it to 3, and Finish
					// is passed up.
					if(mi_CurrentCount != mi_LoopCount)
					{
						e_ChildStatus = BevRunningStatus.k_BRS_Executing;
					}
				}
				//无限循环
				else
				{
					e_ChildStatus = BevRunningStatus.k_BRS_Executing;
				}
			}
		}
		// Any Finish that reaches this point, including the case with no child, resets the counter
		// so the next run starts a fresh loop.
		if(e_ChildStatus == BevRunningStatus.k_BRS_Finish)
		{
			mi_CurrentCount = 0;
		}

		return e_ChildStatus;
	}
}
