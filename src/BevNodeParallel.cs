/// <summary>
/// Ticks all children in the same frame and reports Finish by one of two rules. Under OR, the first
/// child that stops Executing ends the node. Under AND, the node ends only when every child has
/// stopped. A fixed array of 16 statuses records which children are done, so finished children are
/// skipped during both evaluation and ticking. The array is reset to Executing on finish and on
/// transition.
/// </summary>
public class BevNodeParallel : BevNode
{
    //满足退出条件
    private E_ParallelFinishCondition me_FinishCondition = E_ParallelFinishCondition.k_PFC_OR;

    /// <summary>
    /// One slot per child index, so a child at index 16 or higher would fall outside this array.
    /// Executing marks a child that is still in play.
    /// </summary>
    private BevRunningStatus[] mab_ChildNodeStatus = new BevRunningStatus[16];

    public BevNodeParallel(BevNode _o_ParentNode, BevNodePrecondition _o_NodeScript = null) : base(_o_ParentNode, _o_NodeScript)
    {
        for (int i = 0; i < 16; ++i)
        {
            mab_ChildNodeStatus[i] = BevRunningStatus.k_BRS_Executing;
        }
    }

    public override bool _DoEvaluate(BevInputData input)
    {
        for (int i = 0; i < m_childNodeList.Count; ++i)
        {
            BevNode o_Node = m_childNodeList[i];
            // A child that is already done is not re-evaluated, so its precondition no longer
            // blocks the node.
            if (mab_ChildNodeStatus[i] != BevRunningStatus.k_BRS_Executing)
            {
                continue;
            }

            //存在一个节点不成立,那么他就不成立
            if (!o_Node.Evaluate(input))
            {
                return false;
            }
        }

        return true;
    }

    public override void _DoTransition(BevInputData input)
    {
        for (int i = 0; i < 16; ++i)
        {
            mab_ChildNodeStatus[i] = BevRunningStatus.k_BRS_Executing;
        }

        for (int i = 0; i < m_childNodeList.Count; ++i)
        {
            BevNode o_Node = m_childNodeList[i];
            o_Node.Transition(input);
        }
    }

    public override BevRunningStatus _DoTick(BevInputData input, BevOutputData output)
    {
        int i_finishCount = 0;
        for (int i = 0; i < m_childNodeList.Count; ++i)
        {
            BevNode o_Node = m_childNodeList[i];

            // Under OR, the loop returns at the first child whose status is no longer Executing,
            // so children after it are not ticked in that frame.
            if (me_FinishCondition == E_ParallelFinishCondition.k_PFC_OR)
            {
                if (mab_ChildNodeStatus[i] == BevRunningStatus.k_BRS_Executing)
                {
                    mab_ChildNodeStatus[i] = o_Node.Tick(input, output);
                }
                if (mab_ChildNodeStatus[i] != BevRunningStatus.k_BRS_Executing)
                {
                    // Resets every slot before returning, so the next activation starts all
                    // children again.
                    for (int j = 0; j < 16; ++j)
                    {
                        mab_ChildNodeStatus[j] = BevRunningStatus.k_BRS_Executing;
                    }
                    return BevRunningStatus.k_BRS_Finish;
                }
            }
            else if (me_FinishCondition == E_ParallelFinishCondition.k_PFC_AND)
            {
                if (mab_ChildNodeStatus[i] == BevRunningStatus.k_BRS_Executing)
                {
                    mab_ChildNodeStatus[i] = o_Node.Tick(input, output);
                }
                // Under AND, a child that is already done still counts toward the total on every
                // tick.
                if (mab_ChildNodeStatus[i] != BevRunningStatus.k_BRS_Executing)
                {
                    ++i_finishCount;
                }
            }
        }

        //所有子节点都完成了
        if (i_finishCount == m_childNodeList.Count)
        {
            for (int j = 0; j < 16; ++j)
            {
                mab_ChildNodeStatus[j] = BevRunningStatus.k_BRS_Executing;
            }
            return BevRunningStatus.k_BRS_Finish;
        }
        return BevRunningStatus.k_BRS_Executing;
    }

    public void SetFinishCondition(E_ParallelFinishCondition _e_Condition)
    {
        me_FinishCondition = _e_Condition;
    }
}
