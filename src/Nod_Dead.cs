/// <summary>
/// Leaf run for a dead agent. It removes the agent's highlight and any fire ring tied to its key,
/// then disables its controllers and AI. For player agents, it also passes the key to
/// UIFight.DelayDead.
/// </summary>
public class Nod_Dead : BevNodeTerminal
{
    public Nod_Dead(BevNode _o_ParentNode) : base(_o_ParentNode, null) { }

    public override BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
    {
        FooteffectManager.SetHighlight(input.agent, false, UnityEngine.Color.green);
        if (mud.MissionManager.allFireTarget != null && mud.MissionManager.allFireTarget.Key == input.key)
        {
            FooteffectManager.SetActiveFireRing(false);
        }
        else if (mud.MissionManager.allFireTarget1 != null && mud.MissionManager.allFireTarget1.Key == input.key)
        {
            FooteffectManager.SetActiveFireRing1(false);
        }
        input.agent.ADOController.Enable = false;
        input.agent.AIController.enabled = false;
        input.agent.AIController.bEnableAi = false;
        if(input.aType == AiType.Player)
            UIFight.instance.DelayDead(input.key);

        // Returns Executing, so the leaf never finishes and these steps repeat on every tick.
        return BevRunningStatus.k_BRS_Executing;
    }
}
