/// <summary>
/// Holds the shared blackboard that behaviour nodes and preconditions read and write on each tick.
/// It carries the agent, its enemy and teammate targets, the pending skill, move and patrol
/// targets, and the timers for appearing and escaping. A precondition can put a value here, such as
/// currentSkill or mateAgent from the range check, and a later leaf uses it and then nulls it.
/// Clear puts most fields back to their starting values so one instance can be reused.
/// </summary>
public class BevInputData
{
    public ADOState aiState = ADOState.None;
    /// <summary>
    /// Identifies the agent to CombatManager and to the UI calls, and Nod_Dead matches it against
    /// the mission's fire-ring targets.
    /// </summary>
    public ulong key;
    public mud.combat.agent.IAgent agent;
    public mud.combat.agent.IAgent targetAgent;
    public mud.combat.agent.IAgent mateAgent;

    public mud.combat.SkillTipsType sType;
    public bool bFollow = false;
    public bool canMove;
    public UnityEngine.Transform trans;
    public AiType aType = AiType.None;
    /// <summary>
    /// Explicit waypoints for Nod_Move. When this list is empty, Nod_Move builds a one-point path
    /// from targetPos, and it clears this list after every move it issues.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.Vector3> targetPosList = new System.Collections.Generic.List<UnityEngine.Vector3>();
    /// <summary>
    /// -1 means no UI skill slot. Nod_UseSkill updates the slot UI only when slotID is above -1,
    /// then sets it back to -1.
    /// </summary>
    public int slotID = -1;
    /// <summary>
    /// Nod_Patrol indexes this list directly, so it must hold at least one point whenever the
    /// patrol leaf runs.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.Vector3> patrolPosList = new System.Collections.Generic.List<UnityEngine.Vector3>();
    public bool isPatrol;
    public float timedelta = 0;
    public UnityEngine.Vector3 targetPos = UnityEngine.Vector3.zero;
    public UnityEngine.Vector3 targetPos2 = UnityEngine.Vector3.zero;
    public UnityEngine.Vector3 targetPos3 = UnityEngine.Vector3.zero;
    public bool needFindPath;
    public bool needFindPath2;
    public Skill currentSkill;

    public bool bAutoAttack = false;
    public bool bFirstAppear = true;
    public bool bResetPos = false;
    public bool bResetPos2 = false;
    public float bFirstAppearTime = 0;
    public bool bCrossFade = true;

    public float chuchangtime = 0;
    public float randomAppearTime = 0;
    public float randomTime = 0;
    public bool hasAppear = false;

    public bool bHitGround = false;
    public float hitgroundtime;

    public bool hasMoveBack = false;
    public EscapeType eType = EscapeType.None;
    public float safeTime = 0;
    public bool turnning = false;
	/// <summary>
	/// Untyped per-agent settings. For monster agents the range check casts HPCondition_1 to
	/// HPCondition_3 to float and HPValue_0 to HPValue_3 to Skill, so those keys must be present
	/// with those types.
	/// </summary>
	public System.Collections.Hashtable extra =new System.Collections.Hashtable();
    /// <summary>
    /// Leaves trans, patrolPosList, timedelta, needFindPath, needFindPath2 and safeTime as they
    /// are; every other field returns to its declared default.
    /// </summary>
    public void Clear()
    {
        aiState = ADOState.None;
        key = 0;
        targetAgent = null;
        mateAgent = null;
        sType = mud.combat.SkillTipsType.INVALID;
        aType = AiType.None;
        targetPosList.Clear();
        bFollow = false;
		canMove = false;
        slotID = -1;
        isPatrol = false;
        bFollow = false;
        bAutoAttack = false;
        agent = null;
        currentSkill = null;
        targetPos = UnityEngine.Vector3.zero;
        targetPos2 = UnityEngine.Vector3.zero;
        targetPos3 = UnityEngine.Vector3.zero;
        bResetPos = false;
        bResetPos2 = false;
        bFirstAppear = true;
        bFirstAppearTime = 0;
        hasAppear = false;
        bCrossFade = true;
        chuchangtime = 0;
        randomAppearTime = 0;
        randomTime = 0;
        bHitGround = false;
        hitgroundtime = 0;
        eType = EscapeType.None;
        hasMoveBack = false;
        turnning = false;
		extra.Clear ();
    }
}
