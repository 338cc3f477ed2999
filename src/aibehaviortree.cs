using UnityEngine;
using System.Collections.Generic;
using mud;
using mud.combat;
using mud.combat.agent;

/// <summary>
/// Each agent's AI: evaluates and ticks its own tree over m_InputData every frame. Shape:
/// root{ dead[is_dead], patrol[is_patrol], target[has_target]{ attack[in range]{ useskill[can_useskill], turn }, move }, idle }.
/// </summary>
public class aibehaviortree : MonoBehaviour
{
    public BevInputData m_InputData = new BevInputData();
    public bool bEnableAi;
    public bool needStop;

    BevOutputData m_OutputData = new BevOutputData();
    BevNode m_Root;

    public ulong Key
    {
        get { return m_InputData.key; }
        set { m_InputData.key = value; }
    }

    public AiType AIType
    {
        set { m_InputData.aType = value; }
    }

    void Awake()
    {
        m_InputData.trans = transform;
        CreateAITree(new is_inatackrange());
    }

    /// <summary>
    /// New precondition instances each time: has_target and the range checks keep per-agent timers.
    /// </summary>
    void CreateAITree(BevNodePrecondition inrange)
    {
        m_Root = BevNodeFactory.oCreatePrioritySelectorNode(null, "root");
        BevNodeFactory.oCreateTeminalNode<Nod_Dead>(m_Root, "dead").SetNodePrecondition(new is_dead());
        BevNodeFactory.oCreateTeminalNode<Nod_Patrol>(m_Root, "patrol").SetNodePrecondition(new is_patrol());
        BevNode target = BevNodeFactory.oCreatePrioritySelectorNode(m_Root, "target").SetNodePrecondition(new has_target());
        BevNode attack = BevNodeFactory.oCreatePrioritySelectorNode(target, "attack").SetNodePrecondition(inrange);
        BevNodeFactory.oCreateTeminalNode<Nod_UseSkill>(attack, "useskill").SetNodePrecondition(new can_useskill());
        BevNodeFactory.oCreateTeminalNode<Nod_Turn>(attack, "turn");
        BevNodeFactory.oCreateTeminalNode<Nod_Move>(target, "move");
        BevNodeFactory.oCreateTeminalNode<Nod_Idle>(m_Root, "idle");
    }

    /// <summary>
    /// The showcase boss picks its skill by HP tier: 0 the general skill, 1 and 2 the common skills in
    /// config order (from full HP, from 2/3), 3 the ultimate (from 1/3). A tier without a skill never fires.
    /// </summary>
    public void CreateBattleShowAITree()
    {
        IAgent agent = m_InputData.agent;
        Skill[] tiers = new Skill[4];
        int common = 1;
        foreach (int id in ConfigManager.monster_dict[agent.ID].skill)
        {
            Skill skill = SkillConfigManager.GetSkill(id);
            if (skill == null || skill.passive)
                continue;
            skill.level = agent.Level;
            if (skill.skillType == SkillType.GENERAL)
                tiers[0] = skill;
            else if (skill.skillType == SkillType.ULTIMATE)
                tiers[3] = skill;
            else if (skill.skillType == SkillType.COMMON && common < 3)
                tiers[common++] = skill;
        }
        for (int i = 0; i < 4; i++)
        {
            m_InputData.extra["HPValue_" + i] = tiers[i];
            if (i > 0)
                m_InputData.extra["HPCondition_" + i] = tiers[i] != null ? (4 - i) / 3f : -1f;
        }
        CreateAITree(new is_inatackrange_battleshow());
    }

    public void setbFollow(bool b)
    {
        m_InputData.bFollow = b;
    }

    /// <summary>
    /// A pooled dummy that is reused for a new agent starts from an empty blackboard and a new tree.
    /// </summary>
    public void Clear()
    {
        m_InputData.Clear();
        CreateAITree(new is_inatackrange());
    }

    public void OnEvent(IEvent e)
    {
    }

    /// <summary>
    /// A dead agent still runs the tree, so Nod_Dead switches the AI off even when it was paused. A
    /// held game (timeScale 0) holds every tree, as it holds the fight's update lists.
    /// </summary>
    void Update()
    {
        IAgent agent = m_InputData.agent;
        if (agent == null || mud.Time.deltaTime == 0f || (!agent.Dead && (!bEnableAi || needStop)))
            return;
        if (m_Root.Evaluate(m_InputData))
            m_Root.Tick(m_InputData, m_OutputData);
    }
}

/// <summary>
/// A skill is chosen and in reach but the unit does not face where can_useskill looks (the target
/// for a DIRECTION skill, else targetPos): it turns toward it as agent_move turns a walking unit.
/// </summary>
public class Nod_Turn : BevNodeTerminal
{
    public Nod_Turn(BevNode _o_ParentNode) : base(_o_ParentNode, null) { }
    public override BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
    {
        Vector3 to = (input.sType == SkillTipsType.DIRECTION && input.targetAgent != null ? input.targetAgent.Position : input.targetPos) - input.agent.Position;
        to.y = 0f;
        if (to != Vector3.zero)
            input.agent.transform.rotation = Quaternion.Lerp(input.agent.transform.rotation, Quaternion.LookRotation(to), mud.Time.deltaTime * GameDefine.hero_rotate_speed);
        return BevRunningStatus.k_BRS_Finish;
    }
}
