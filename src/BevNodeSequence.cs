/// <summary>
/// Runs its children one after another, moving to the next child when the current one finishes and
/// reporting Finish only after the last. Only the current step is evaluated, so the sequence's gate
/// is whichever child it is on. A value of 16 in mui_CurrentNodeIndex means the sequence has not
/// started.
/// </summary>
public class BevNodeSequence : BevNode
{
	public int mui_CurrentNodeIndex = 16;


    public BevNodeSequence(BevNode _o_ParentNode, BevNodePrecondition _o_NodeScript = null) : base(_o_ParentNode, _o_NodeScript)
	{
	}

	public override bool _DoEvaluate(BevInputData input)
	{
		//检查节点是否成立
		int ui_checkIndex;
		
		if(mui_CurrentNodeIndex == 16)
		{
			ui_checkIndex = 0;
		}
		else
		{
			ui_checkIndex = mui_CurrentNodeIndex;
		}

		if(_bCheckIndex(ui_checkIndex))
		{
			BevNode o_checkNode = m_childNodeList[ui_checkIndex];
			
			//如果当前节点成立了,直接执行它就可以了
			if(o_checkNode.Evaluate(input))
			{
				return true;
			}
		}

		return false;
	}

	public override void _DoTransition(BevInputData input)
	{
		if(_bCheckIndex(mui_CurrentNodeIndex))
		{
			BevNode o_curNode = m_childNodeList[mui_CurrentNodeIndex];
			o_curNode.Transition(input);
		}

		mui_CurrentNodeIndex = 16;
	}

	public override BevRunningStatus _DoTick(BevInputData input, BevOutputData output)
	{
		BevRunningStatus e_ChildStatus = BevRunningStatus.k_BRS_Finish;


		if(mui_CurrentNodeIndex == 16)
		{
			mui_CurrentNodeIndex = 0;
		}

		//按顺序执行
		{
			// There is no index check here, so the sequence must have at least one child when it
			// is ticked.
			BevNode o_CurNode = m_childNodeList[mui_CurrentNodeIndex];
			e_ChildStatus = o_CurNode.Tick(input, output);
			

			if(e_ChildStatus == BevRunningStatus.k_BRS_Finish)
			{
				mui_CurrentNodeIndex++;
				// Example with 3 children: finishing children 0 and 1 moves the index to 1 and
				// then 2, and each reports Executing. Finishing child 2 makes the index 3, which
				// equals the count, so it resets to 16 and Finish is returned.
				if(mui_CurrentNodeIndex == m_childNodeList.Count)
				{
					mui_CurrentNodeIndex = 16;
				}
				else
				{
					e_ChildStatus = BevRunningStatus.k_BRS_Executing;
				}

			}
		}

		// A negative child status aborts the sequence, and it restarts at child 0 next time.
		if(e_ChildStatus < 0)
		{
			mui_CurrentNodeIndex = 16;
		}
		
		return e_ChildStatus;
	}
	
}
