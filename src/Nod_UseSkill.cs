/// <summary>
/// Leaf that casts input.currentSkill through MissionUtility.UseSkill against the target the
/// blackboard supplies. It then resets the targeting state and the skill-slot UI, and it finishes
/// in one tick. A successful cast nulls currentSkill and mateAgent.
/// </summary>
public class Nod_UseSkill : BevNodeTerminal
{
    public Nod_UseSkill(BevNode _o_ParentNode) : base(_o_ParentNode, null) { }
    public override BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
    {
        if (input.currentSkill == null)
            return BevRunningStatus.k_BRS_Finish;
        input.aiState = ADOState.Skill;
        // Circle-assign skills are cast at targetPos with no agent target.
        if (input.sType == mud.combat.SkillTipsType.CIRCLE_ASSIGN)
        {
            mud.MissionUtility.UseSkill(input.currentSkill.id, input.currentSkill.level, input.currentSkill.skillTarget, input.agent, null, input.targetPos);
            input.currentSkill = null;
            input.mateAgent = null;
        }
        else
        {
            // When a teammate is set, only a TEAMMATE skill is cast. Any other skill stays in
            // currentSkill for a later tick.
            if (input.mateAgent != null)
            {
                if (input.currentSkill.skillTarget == mud.combat.SkillTarget.TEAMMATE)
                {
                    mud.MissionUtility.UseSkill(input.currentSkill.id, input.currentSkill.level, input.currentSkill.skillTarget, input.agent, input.mateAgent);
                    input.currentSkill = null;
                    input.mateAgent = null;
                }
            }
            else
            {
                // Without a teammate, a cast needs an enemy target, except for SELF skills, which
                // are cast even when targetAgent is null.
                if (input.targetAgent != null || input.currentSkill.skillTarget == mud.combat.SkillTarget.SELF)
                {
                    mud.MissionUtility.UseSkill(input.currentSkill.id, input.currentSkill.level, input.currentSkill.skillTarget, input.agent, input.targetAgent);
                    input.currentSkill = null;
                    input.mateAgent = null;
                }
            }
        }
        // The cleanup from here on runs whether or not a cast happened.
        if (input.sType == mud.combat.SkillTipsType.DIRECTION)
        {
            input.agent.AIController.setbFollow(false);

        }
        input.sType = mud.combat.SkillTipsType.INVALID;
        input.hasMoveBack = false;
        if (input.slotID > -1)
        {
            UIFight.instance.setSlotTween(input.slotID);
            UIFight.instance.setSkillTargetLabel(input.slotID, false);
            input.slotID = -1;
        }
        return BevRunningStatus.k_BRS_Finish;
    }
}
