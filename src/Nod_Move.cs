/// <summary>
/// Leaf that turns a pending move request on the blackboard into a CombatManager.OnMove call and
/// finishes in the same tick. A request is used only once. It needs needFindPath set and a non-zero
/// targetPos. After issuing the move, the leaf clears the waypoint list and the path and move
/// flags.
/// </summary>
public class Nod_Move : BevNodeTerminal
{
    public Nod_Move(BevNode _o_ParentNode) : base(_o_ParentNode, null) { }

    BevRunningStatus move(BevInputData input)
    {
        ADOAgent agent = mud.combat.CombatManager.GetAgent(input.key).ADOController;
        if (agent != null)
        {
            // A targetPos of exactly Vector3.zero is treated as no target, so a move to the world
            // origin is never issued.
            if (input.needFindPath && input.targetPos != UnityEngine.Vector3.zero)
            {
                // Either the agent's own CanMove or input.canMove allows the move, and
                // input.canMove is reset below.
                if (input.agent.CanMove || input.canMove)
                {
                    input.aiState = ADOState.Move;
                    UnityEngine.Vector3 pos = input.targetPos;
                    System.Collections.Generic.List<UnityEngine.Vector3> targetPosList = new System.Collections.Generic.List<UnityEngine.Vector3>();

                    if (input.targetPosList.Count > 0)
                    {
                        // Passes the blackboard list itself, which is cleared right after OnMove
                        // returns.
                        targetPosList = input.targetPosList;
                    }
                    else
                    {
                        targetPosList.Add(pos);
                    }

                    mud.combat.CombatManager.OnMove(input.key, targetPosList, true);
                    // Either reset flag turns Directing on for this move; otherwise Directing is
                    // turned off.
                    if (input.bResetPos || input.bResetPos2)
                    {
                        input.agent.ADOController.Directing = true;
                    }
                    else
                    {
                        input.agent.ADOController.Directing = false;
                    }
                    input.targetPosList.Clear();

                    input.needFindPath = false;
                    input.needFindPath2 = false;
                    input.canMove = false;

                    if (input.agent.ADOController.needFindPath)
                        input.agent.ADOController.needFindPath = false;
                }
            }
        }

        // Finishes whether or not a move was issued, so nothing here waits for arrival.
        return BevRunningStatus.k_BRS_Finish;
    }
    public override BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
    {
        return move(input);
    }

}
