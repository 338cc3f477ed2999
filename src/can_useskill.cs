/// <summary>
/// Precondition that passes when a skill is pending and UIFight.isTurnning accepts the agent
/// against its aim. For non-direction skills the aim is targetPos; for direction skills it is a
/// living target agent's position.
/// </summary>
public class can_useskill : BevNodePrecondition
{


    public override bool ExternalCondition(BevInputData input)
    {
        if (input.currentSkill == null)
            return false;
        if (input.sType != mud.combat.SkillTipsType.DIRECTION)
        {
            if (!UIFight.instance.isTurnning(input.agent, input.targetPos))
                return false;
        }
        else if (input.targetAgent != null)
        {
            if (input.targetAgent.Dead)
                return false;
            if (!UIFight.instance.isTurnning(input.agent, input.targetAgent.Position))
            {
                return false;
            }
        }
        return true;
    }
}
