/// <summary>
/// Base for leaf actions. It drives a three-phase cycle: _DoEnter runs once, _DoExecute runs on
/// each tick, and _DoExit runs once, tracked by me_Status and mb_NeedExit. Subclasses override only
/// these hooks. While the leaf runs, the base marks it as the active node, and it clears that mark
/// when the leaf ends.
/// </summary>
public class BevNodeTerminal : BevNode
{
	public bool mb_NeedExit = false;
	public E_TerminalNodeStaus me_Status = E_TerminalNodeStaus.k_TNS_Ready;


    public BevNodeTerminal(BevNode _o_ParentNode, BevNodePrecondition _o_NodeScript = null) : base(_o_ParentNode, _o_NodeScript)
	{
	}

    public BevNodeTerminal() :base()
    {

    }

	public override void _DoTransition(BevInputData input)
	{
		// Interrupting a leaf that was entered but not yet exited still calls _DoExit, passing
		// k_BRS_ERROR_Transition as the reason.
		if(mb_NeedExit)
		{
			_DoExit(input, BevRunningStatus.k_BRS_ERROR_Transition);
		}
		
		SetActiveNode(null);
		me_Status = E_TerminalNodeStaus.k_TNS_Ready;
		mb_NeedExit = false;
	}

	public override BevRunningStatus _DoTick(BevInputData input, BevOutputData output)
	{
		BevRunningStatus e_RetStatus = BevRunningStatus.k_BRS_Finish;

		//进入状态的时候
		if(me_Status == E_TerminalNodeStaus.k_TNS_Ready)
		{
			_DoEnter(input);
			
			mb_NeedExit = true;
			me_Status = E_TerminalNodeStaus.k_TNS_Running;
			SetActiveNode(this);
		}
		//状态更新
		if(me_Status == E_TerminalNodeStaus.k_TNS_Running)
		{
			e_RetStatus = _DoExecute(input, output);
			SetActiveNode(this);
			
			// Finish or any negative status ends the action in the same tick. Any other status
			// keeps it Running for the next tick without entering again.
			if(e_RetStatus == BevRunningStatus.k_BRS_Finish || e_RetStatus < 0)
			{
				me_Status = E_TerminalNodeStaus.k_TNS_Finish;
			}
		}
		//退出状态
		if(me_Status == E_TerminalNodeStaus.k_TNS_Finish)
		{
			//只有进入过的状态才需要退出
			if(mb_NeedExit)
			{
				_DoExit(input, e_RetStatus);
			}
			
			me_Status = E_TerminalNodeStaus.k_TNS_Ready;
			mb_NeedExit = false;
			SetActiveNode(null);
			
			return e_RetStatus;
		}
		
		return e_RetStatus;
	}
	
	public virtual void _DoEnter(BevInputData input)
	{
	}
	
	public virtual BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
	{
		return BevRunningStatus.k_BRS_Finish;
	}
	
	public virtual void _DoExit(BevInputData input, BevRunningStatus _ui_ExitID)
	{
	}
	
}
