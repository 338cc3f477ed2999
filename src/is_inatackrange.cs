/*
 * Behavior-tree precondition that picks the skill an agent should cast and answers whether it can
 * be cast now. ExternalCondition chooses the skill and passes it to CheckSkill1, which checks
 * reach for circle-area, self, teammate and enemy targets. In reach, CheckSkill1 sets
 * currentSkill, stops movement and returns true. Out of reach, it sets targetPos or a path request
 * so movement can close the gap, and returns false. Skill ranges are divided by 250, then both
 * agents' radii are added.
 */
using UnityEngine;
using System.Collections.Generic;
using mud;
using mud.combat;
using mud.combat.agent;
using Time = mud.Time;

//最优攻击距离
public class is_inatackrange : BevNodePrecondition
{
    private Vector2 findpos = Vector2.zero;
    public is_inatackrange()
    {
    }

    private List<Skill> getNotGeneralSkill(IList<Skill> skills, ref Skill genSkill)
    {
        List<Skill> newSkills = new List<Skill>();
        for (int i = 0, len = skills.Count; i < len; i++)
        {
            if (skills[i].skillType != SkillType.GENERAL)
            {
                newSkills.Add(skills[i]);
            }
            else
            {
                genSkill = skills[i];
            }
        }
        return newSkills;
    }
    private List<Skill> getNotGeneralAndUltimateSkill(IList<Skill> skills, ref Skill genSkill)
    {
        List<Skill> newSkills = new List<Skill>();
        for (int i = 0, len = skills.Count; i < len; i++)
        {
            if (skills[i].skillType != SkillType.GENERAL && skills[i].skillType != SkillType.ULTIMATE)
            {
                newSkills.Add(skills[i]);
            }
            else if(skills[i].skillType == SkillType.GENERAL)
            {
                genSkill = skills[i];
            }
        }
        return newSkills;
    }
	/// <summary>
	/// Reach test on the ground plane. Example: attackRange 500 gives 2, and radii 0.5 and 0.5
	/// raise it to 3, so a squared distance up to 9 is in reach.
	/// </summary>
	private bool IsInAttackRange(Skill skill, IAgent attacker, IAgent attackee, Vector3 direction)
	{
        float d = skill.attackRange / 250f + attackee.Radius + attacker.Radius;
        if (direction.sqrMagnitude <= d * d)
        {
            return true;
        }
        return false;
	}

    /// <summary>
    /// Returns true only when the skill can be cast now.
    /// </summary>
    private bool CheckSkill1(BevInputData input, Skill skill, IAgent attacker, IAgent attackee, Vector3 direction, float attackRange)
    {
        if (input.sType == SkillTipsType.CIRCLE_ASSIGN || input.sType == SkillTipsType.CIRCLE_FIXED)
        {
            // A circle skill aimed at a point out of range waits while a path exists. Once the
            // path fails, the point is moved onto the line toward it at the skill's full range
            // (750 gives 3 units), so the skill still lands.
            if (input.sType == SkillTipsType.CIRCLE_ASSIGN)
            {
                if (!UIFight.instance.IsInAttackRange(skill, attacker, input.targetPos))
                {
                    if (!input.agent.ADOController.hasnotpath)
                    {
						return false;
					}
					else
					{
						//尽量靠近（连续释放技能）
						Vector3 deltaDir = input.targetPos - input.agent.Position;
						deltaDir.y = 0f;
		                deltaDir.Normalize();
						input.targetPos = input.agent.Position + deltaDir * (skill.attackRange / 250f);
					}
                }
            }
            else
            {
                // A fixed circle skill needs its point within 3 units (9 squared), unless pathing
                // has failed.
                float distance = (attacker.Position - input.targetPos).sqrMagnitude;
                if (distance > 9f)
                {
					if(!input.agent.ADOController.hasnotpath)
					{
                    	return false;
					}
                }
            }

            input.currentSkill = skill;
            if (attacker.ADOController.Moving)
            {
                attacker.ADOController.Stop();
            }
            return true;
        }
        else
        {
            // Self skills cast at once, except those that require an enemy; these also need a live
            // target in reach.
            if (skill.skillTarget == SkillTarget.SELF)
            {
                if (skill.castCondition == CastCondition.HASENEMY)
                {
                    if (input.targetAgent == null || input.targetAgent.Dead)
                        return false;
                    if (!IsInAttackRange(skill, attacker, attackee, direction))
                    {
                        return Approach(input, attackee);
					}
                }
                input.currentSkill = skill;
                if (attacker.ADOController.Moving)
                {
                    attacker.ADOController.Stop();
                }
                return true;
            }
            else if (skill.skillTarget == SkillTarget.TEAMMATE || skill.skillTarget == SkillTarget.TEAMMATEPOSITION)
            {
                // An enemy-conditioned teammate skill gives up and forgets its mate when there is
                // no live target.
                if (skill.castCondition == CastCondition.HASENEMY)
                {
                    if (input.targetAgent == null || input.targetAgent.Dead)
                    {
                        input.mateAgent = null;
                        return false;
                    }
                }
                // A mate is chosen once and kept in mateAgent. An injured-only skill is dropped
                // when the chosen teammate is at full HP.
                if (input.mateAgent == null)
                {
                    IAgent ag = MissionUtility.WeaknessTeammate(attacker, skill.attackRange);
                    if (ag != null)
                    {
                        if (skill.castCondition == CastCondition.INJURED && ag.Attributes.HP >= ag.Attributes.MHP.Total)
                            return false;
                        input.mateAgent = ag;
                    }
                }

                if (input.mateAgent != null)
                {
                    direction = input.mateAgent.Position - attacker.Position;
                    direction.y = 0;

                	// If the mate is out of reach, its position becomes the move target and the
                	// skill waits.
                	if (!IsInAttackRange(skill, attacker, input.mateAgent, direction))
	                {
	                    input.agent.AIController.m_InputData.targetPos = input.mateAgent.Position;
	                    return false;
	                }
		            input.currentSkill = skill;
		            if (attacker.ADOController.Moving)
		            {
		                attacker.ADOController.Stop();
		            }
		            return true;
                }
            }
            // A teammate skill with no mate found falls through to the enemy reach check below.
            if (attackee == null || attackee.Dead)
            {
                input.targetAgent = null;
                return false;
            }
            float d = skill.attackRange / 250f + attackee.Radius + attacker.Radius;
            if (direction.sqrMagnitude <= d * d)
            {
                input.currentSkill = skill;
                if (attacker.ADOController.Moving)
                {
                    attacker.ADOController.Stop();
                }
                return true;
            }
            return Approach(input, attackee);
        }
        return false;
    }

    /// <summary>
    /// The target is out of the chosen skill's reach: a standing unit walks at it (Nod_Move), as the
    /// teammate branch walks at a mate, until the reach check passes.
    /// </summary>
    private bool Approach(BevInputData input, IAgent attackee)
    {
        if (!input.agent.ADOController.Moving)
        {
            input.targetPos = attackee.Position;
            input.needFindPath = true;
        }
        return false;
    }

    private Vector3 CalPosition(BevInputData input, Vector3 dir, Vector3 to, float range)
    {
        float mindis = 0.35f * range;

        float boms = input.agent.Skills.NextSkillTime - Time.realtimeSinceStartup;
        float nexdis = 0.0f;
        if (boms > 0)
        {
            nexdis = boms * (input.agent.ADOController.Speed);
            mindis = mindis > nexdis ? nexdis : mindis;
        }
        
        Vector3 pos = to + mindis * dir;
        findpos.x = pos.x;
        findpos.y = pos.z;
        int triangleNum = input.agent.PathFinder.getTriangleNum(findpos);
        if (triangleNum != -1)
        {
            return pos;
        }
        return Vector3.zero;
    }
    private Vector3 CalBackPosition(BevInputData input, Vector3 from, Vector3 to, float attackRange)
    {
        Vector3 dir = to - from;
        dir.Normalize();
        Vector3 pos = CalPosition(input, dir, to, attackRange);
        if (pos != Vector3.zero)
        {
            return pos;
        }
        dir = input.agent.transform.right;
        dir.Normalize();
        pos = CalPosition(input, dir, to, attackRange);
        if (pos != Vector3.zero)
        {
            return pos;
        }
        dir = -input.agent.transform.right;
        dir.Normalize();
        pos = CalPosition(input, dir, to, attackRange);
        if (pos != Vector3.zero)
        {
            return pos;
        }
        return Vector3.zero;
    }


    private bool CheckSkill2(BevInputData input, IAgent attacker, IAgent attackee, Vector3 direction, float attackRange)
    {
        //非远程攻击
        if (attackee == null || attackee.Dead)
            return false;
        if (input.agent.ADOController.hasnotpath)
            return false;
        //近身职业不需要找点移动
        if (attacker.AttackRange <= 10f)
            return false;
        float d = 0.6f * attackRange;
        //如果在远程攻击范围内，则需要后移
        if (direction.sqrMagnitude <= d * d)
        {
            Vector3 pos = CalBackPosition(input, attackee.Position, attacker.Position, attackRange);
            //沿着远程位置到怪物点的线后移
            if (pos != Vector3.zero)
            {
                input.needFindPath = true;
                input.needFindPath2 = false;
                input.targetPos = pos;
                input.agent.AIController.bEnableAi = false;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Mines never cast. True is returned only through CheckSkill1.
    /// </summary>
    public override bool ExternalCondition(BevInputData input)
    {
        if (input.aType == AiType.Mine)
            return false;
        IAgent agent = input.agent;

        IAgent targetAgent = input.targetAgent;
        Vector3 direction = Vector3.zero;
        float attackRange = 0f;
		

        // Without a live target, direction stays zero and attackRange stays 0.
        if (targetAgent != null && !targetAgent.Dead)
        {
            direction = targetAgent.Position - agent.Position;
            direction.y = 0;
            attackRange = agent.AttackRange + agent.Radius + targetAgent.Radius;
        }

        if (agent != null && agent.CanUseSkill)
        {
            Skill skill = null;
            // An ultimate already in progress stays selected.
            if (agent.AIController.m_InputData.currentSkill != null && agent.AIController.m_InputData.currentSkill.skillType == SkillType.ULTIMATE)
            {
                skill = agent.Skills.Ultimate;
            }
            if (skill == null)
            {
                // Monsters, arena and show battles, and auto fight prefer the ultimate. Manual
                // play uses only the next queued skill.
                if (input.aType == AiType.Monster || 
                    MissionManager.GetMissionType() == MissionType.ARENA || 
                    MissionManager.GetMissionType() == MissionType.BATTLESHOW ||
                    UIFight.instance.AutoFight)
                {
                    //怪物，自动战斗有必杀，直接放必杀，否则放下一个技能
                    if (agent.Skills.Ultimate != null)
                        skill = agent.Skills.Ultimate;
                    else if (agent.Skills.NextSkill != null)
                        skill = agent.Skills.NextSkill;
                }
                else
                {
                    if (agent.Skills.NextSkill != null)
                        skill = agent.Skills.NextSkill;
                }
            }
            if (skill != null)
            {
                return CheckSkill1(input, skill, agent, targetAgent, direction, attackRange);
            }
        }

		// With no castable skill, an agent that has a target and is already within basic attack
		// reach stops moving; the result is still false.
		if(direction.sqrMagnitude <= attackRange * attackRange)
		{
			if (targetAgent != null && input.agent.ADOController.Moving)
			{
				agent.ADOController.Stop();
			}
		}
		return false;
    }
}
