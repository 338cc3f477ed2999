/// <summary>
/// Precondition that picks a skill and passes only when that skill can be cast now from where the
/// agent stands. On success it stores the skill in input.currentSkill and stops any movement. Only
/// monster agents choose skills. They try HP-tiered skills from extra, highest tier first, and each
/// tier is gated by its own cooldown and a shared spacing window. The chosen skill's target kind
/// decides whether the self, a teammate or the enemy is range-checked. Otherwise the check fails,
/// after possibly setting a move target or stopping the agent near its enemy.
/// </summary>
public class is_inatackrange_battleshow : BevNodePrecondition
{
    /// <summary>
    /// skill1Time holds the time of the latest cast from any tier, and spanTime is the gap the next
    /// cast must wait after it. Each tier sets its own gap when it fires. Both start at 0, so the
    /// first check passes.
    /// </summary>
    float skill1Time;
    /// <summary>
    /// skill2Time to skill4Time are per-tier last-cast times, checked against each skill's
    /// cooldown.
    /// </summary>
    float skill2Time;
    float skill3Time;
    float skill4Time;
    float spanTime;

    /// <summary>
    /// Returns false when there is no mission or when any living scourge is a summon. Tier 2 is the
    /// only caller, so that skill is held back while a summon is alive.
    /// </summary>
    bool CheckSkill(BevInputData input)
    {
        mud.IMission m = mud.MissionManager.Mission;
        if (m == null)
            return false;
        var scourges = m.Scourges.Alives;
        for (int i = 0;i < scourges.Count;i++)
        {
            mud.combat.agent.IAgent a = scourges[i];
            if (a.Type == mud.combat.RoleType.SUMMON)
                return false;
        }
        return  true;
    }
    public override bool ExternalCondition(BevInputData input)
    {
        // Mine agents never pass.
        if (input.aType == AiType.Mine)
            return false;
        mud.combat.agent.IAgent myAgent = input.agent;
        mud.combat.agent.IAgent target = input.targetAgent;
        UnityEngine.Vector3 dir = UnityEngine.Vector3.zero;
        float dis = 0;
        if (target != null)
        {
            // dir is measured on the ground plane. dis is the plain attack reach, the agent's
            // attack range plus both radii, and is used at the end to stop a moving agent.
            dir = target.Position - myAgent.Position;
            dir.y = 0;
            dis = myAgent.AttackRange + myAgent.Radius + target.Radius;
        }


        if (myAgent != null)
        {
            Skill skill = null;
            if (input.aType == AiType.Monster)
            {
                // Current HP over maximum HP. A tier applies when its HPCondition threshold is at
                // least this ratio.
                float hp = input.agent.Attributes.HP / input.agent.Attributes.MHP.Total;
                // Tier 3 ignores the skill's cooldown and waits only for spanTime since the last
                // cast. When it fires, it sets a 3.6 s gap and calls UIFight.textStart(-2).
                if ((float)input.extra["HPCondition_3"] >= hp)
                {
                    skill = (Skill)input.extra["HPValue_3"];
                    float cooldown = skill.cooldown;
                    if (mud.Time.realtimeSinceStartup - skill1Time >= spanTime)
                    {
                        spanTime = 3.6f;
                        skill1Time = mud.Time.realtimeSinceStartup;
                        UIFight.instance.textStart(-2);
                    }
                    else
                        skill = null;
                }
                if (skill == null)
                {
                    if ((float)input.extra["HPCondition_2"] >= hp)
                    {
                        skill = (Skill)input.extra["HPValue_2"];
                        if (skill != null)
                        {
                            float cooldown = skill.cooldown;
                            // Tier 2 needs three things: its own cooldown since skill2Time, the
                            // shared gap since skill1Time, and no living summon. When it fires, it
                            // sets a 0.8 s gap.
                            if (mud.Time.realtimeSinceStartup - skill2Time >= cooldown && mud.Time.realtimeSinceStartup - skill1Time >= spanTime && CheckSkill(input))
                            {
                                skill2Time = mud.Time.realtimeSinceStartup;
                                skill1Time = skill2Time;
                                spanTime = 0.8f;
                            }
                            else
                                skill = null;
                        }

                    }
                    if (skill == null)
                    {
                        if ((float)input.extra["HPCondition_1"] >= hp)
                        {
                            skill = (Skill)input.extra["HPValue_1"];
                            if (skill != null)
                            {
                                float cooldown = skill.cooldown;
                                // Tier 1 sets the longest gap, 4.7 s.
                                if (mud.Time.realtimeSinceStartup - skill3Time >= cooldown && mud.Time.realtimeSinceStartup - skill1Time >= spanTime)
                                {
                                    skill3Time = mud.Time.realtimeSinceStartup;
                                    spanTime = 4.7f;
                                    skill1Time = skill3Time;
                                }
                                else
                                    skill = null;
                            }
                        }
                    }
                }
                if (skill == null)
                {
                    // HPValue_0 is the fallback, with no HP threshold. Example: tier 1 fires at
                    // t=10 and sets a 4.7 s gap. At t=12 the fallback is refused even if its
                    // cooldown has passed, because 12-10 is less than 4.7. At t=15 it may fire,
                    // and it sets the gap to 0.8.
                    skill = (Skill)input.extra["HPValue_0"];
                    if (skill != null)
                    {
                        float cooldown = skill.cooldown;
                        if (mud.Time.realtimeSinceStartup - skill4Time >= cooldown && mud.Time.realtimeSinceStartup - skill1Time >= spanTime)
                        {
                            skill4Time = mud.Time.realtimeSinceStartup;
                            skill1Time = skill4Time;
                            spanTime = 0.8f;
                        }
                        else
                            skill = null;
                    }
                }
            }
            if (skill != null)
            {
                // SELF skills pass without any range or target check.
                if (skill.skillTarget == mud.combat.SkillTarget.SELF)
                {
                    input.currentSkill = skill;
                    if (myAgent.ADOController.Moving)
                        myAgent.ADOController.Stop();
                    return true;
                }
                else if (skill.skillTarget == mud.combat.SkillTarget.TEAMMATE || skill.skillTarget == mud.combat.SkillTarget.TEAMMATEPOSITION)
                {
                    // HASENEMY teammate skills also require a living enemy target.
                    if (skill.castCondition == mud.combat.CastCondition.HASENEMY)
                    {
                        if (input.targetAgent == null || input.targetAgent.Dead)
                        {
                            return false;
                        }
                    }
                    // A teammate is looked up only when none is held yet, using
                    // MissionUtility.WeaknessTeammate within the skill's attackRange. An INJURED
                    // skill is refused if that teammate has full HP, and mateAgent is then left
                    // unset.
                    if (input.mateAgent == null)
                    {
                        mud.combat.agent.IAgent teammate = mud.MissionUtility.WeaknessTeammate(myAgent, skill.attackRange);
                        if (teammate != null)
                        {
                            if (skill.castCondition == mud.combat.CastCondition.INJURED && teammate.Attributes.HP >= teammate.Attributes.MHP.Total)
                            {
                                return false;
                            }
                            input.mateAgent = teammate;
                        }
                    }
                    if (input.mateAgent != null)
                    {
                        dir = input.mateAgent.Position - myAgent.Position;
                        dir.y = 0;
                        // attackRange is divided by 250 before both radii are added. For example,
                        // 500/250 + 0.5 + 0.5 gives 3 units. Comparing squared lengths avoids a
                        // square root.
                        dis = skill.attackRange / 250f + myAgent.Radius + input.mateAgent.Radius;
                        if (dir.sqrMagnitude > dis * dis)
                        {
                            // When the teammate is out of reach, its position becomes targetPos on
                            // the AI controller's m_InputData, and the check fails for now.
                            input.agent.AIController.m_InputData.targetPos = input.mateAgent.Position;
                            return false;
                        }

                        input.currentSkill = skill;
                        if (myAgent.ADOController.Moving)
                            myAgent.ADOController.Stop();
                        return true;
                    }

                }
                // A teammate skill with no usable teammate falls through to this enemy check, the
                // same as an enemy-targeted skill.
                if (target == null || target.Dead)
                {
                    input.targetAgent = null;
                    return false;
                }
                // Example: attackRange 250 with radii 0.5 and 1 gives 2.5 units, so a target 2
                // units away on the ground plane is in range.
                float attackdis = skill.attackRange / 250f + target.Radius + myAgent.Radius;
                if (dir.sqrMagnitude <= attackdis * attackdis)
                {
                    input.currentSkill = skill;
                    if (myAgent.ADOController.Moving)
                        myAgent.ADOController.Stop();
                    return true;
                }
            }
            
        }

        // Reached when no skill was cast. An agent that is moving while its enemy is within plain
        // attack reach is stopped anyway. With no target, the null test skips this.
        if (dir.sqrMagnitude <= dis * dis && target != null && input.agent.ADOController.Moving)
        {
            myAgent.ADOController.Stop();
        }
        return false;
    }
}
