/*
 * Agent is the concrete combat unit. It creates and owns per-unit managers for attributes, spells,
 * buffs, auras, missiles and skills, attaches Unity components to the dummy object, and runs them
 * all on each Excute call before updating its finite state machine. Events arriving through
 * OnEvent go to the six managers and the behaviour tree, then to a private EventDispatcher whose
 * handlers change animation and movement speed, death state and interruption state. Control-effect
 * counters and spell timestamps are plain fields read by CanUseSkill, CanMove and CanManualMove.
 * Clear disables the agent so later Excute calls return at once, then releases the managers and
 * destroys both transforms.
 */
namespace mud.combat.agent
{
	using System.Collections.Generic;
    using UnityEngine;
	using mud.combat.attribute;
	using mud.combat.spell;
	using mud.combat.buff;
	using mud.combat.aura;
	using mud.combat.missile;
	using mud.combat.skill;
	using mud.combat.delegates;
	using mud.utility;
	using mud.utility.fsm;

    public class Agent: IAgent
	{
		private int id;
		private string modelname;
		private ulong key;
		private int level;
		private RoleType roleType;
		private int teamID;
		private float height;
		private float radius;
		private float attackRange;
		private float viewRange;
		private int groupID;
		private float damageToEnergy;
		private string deadsound;
		private int allfireprobability;
		/// <summary>
		/// castingTime, backswingTime and spellTime are absolute timestamps on the
		/// Time.realtimeSinceStartup clock, not durations; the permission properties below compare
		/// them with the current clock every time they are read.
		/// </summary>
		private float castingTime;
		private float backswingTime;
		private float spellTime;
		private SpellCastingType spellCastingType;
		private float freeTime;
		private bool dead;
		private float deadTime;
		private bool corpse;
		private int corpseType;
		private float corpseDelay;
		private float corpseTime;
		private float corpseSpeed;
		private float reincarnateTime;
		/// <summary>
		/// Control counters count as active whenever non-zero; CanUseSkill, CanMove and
		/// CanManualMove test the ones they read for exactly zero, so a negative value blocks as
		/// well.
		/// </summary>
		private int stun;
		private int freeze;
		private int beatoff;
		private int knock;
		private int knockdown;
		private int silence;
		private int disarm;
		private int ensnare;
		private int ethereal;
		private int invulnerability;
		private int physicalImmunity;
		private int magicImmunity;
		private int taunt;
		/// <summary>
		/// Holds a key from the same ulong space as Key; it is 0 after construction.
		/// </summary>
		private ulong taunter;
		private int blind;
		private int blink;
		private int imprisonment;
		private int stateImmunity;
		private int reincarnate;
		private float reincarnateHPPercent;
		/// <summary>
		/// Set to false by Clear; while false, Excute does nothing.
		/// </summary>
		private bool enable;
		private int buffID;
		
		/// <summary>
		/// Owned per agent; the attribute, buff and skill managers receive this agent as Owner in
		/// the constructor, while the spell, aura and missile managers are created without one.
		/// </summary>
		private AttributeManager attributeManager;
		private SpellManager spellManager;
		private mud.combat.buff.BuffManager buffManager;
		private mud.combat.aura.AuraManager auraManager;
		private MissileManager missileManager;
		private SkillManager skillManager;
		private WeaponManager weaponManager;
		private CombatSlot _combatSlot;
		
		/// <summary>
		/// Filled in by the constructor: G and its transform and animation come from the second
		/// argument, DG and its transform from the first, SG from the third; MR is set only through
		/// meshRenderer. Move writes positions to DT and rotation to T.
		/// </summary>
		private GameObject G;
		private Transform T;
		private Animation A;
		private MeshRenderer MR;
		private GameObject DG;
		private Transform DT;
		private Transform SG;
		
		private FSMMachine<Agent> _fsmMachine;
		private FSMMessage _fsmMessage;
		private ADOAgent adoController;
		private aibehaviortree aiController;
		private HighlightingSystem.Highlighter hl;
		private PathFind pathFinder;
		private EventDispatcher eventDispatcher;
		/// <summary>
		/// Starts true and is only read and written through ActiveSG.
		/// </summary>
		private bool activeSG = true;
		
		public Agent(GameObject DG, GameObject G, Transform sG, string modelName)
		{
			this.G = G;
			T = G.transform;
			this.A = G.animation;
			this.DG = DG;
			DT = DG.transform;
			SG = sG;
			// The key is taken before the ADO and behaviour-tree controllers are created, because
			// both are stamped with it below; a later change through the Key setter updates them
			// as well.
			key = KeyGenerator.Key;
			
			attributeManager = new AttributeManager();
			attributeManager.Owner = this;
			spellManager = new SpellManager();
			buffManager = new mud.combat.buff.BuffManager();
			buffManager.Owner = this;
			auraManager = new mud.combat.aura.AuraManager();
			missileManager = new MissileManager();
			skillManager = new SkillManager();
			skillManager.Owner = this;
			
			// A WeaponManager already on the dummy object is reused, otherwise one is added;
			// Attach runs in both cases.
			weaponManager = this.DG.GetComponent<WeaponManager>();
			if(weaponManager == null)
			{
				weaponManager = this.DG.AddComponent<WeaponManager>();
			}
			weaponManager.Attach();
			
			// The private handlers are registered here, but they run only when OnEvent is called
			// after construction.
			Register();
			
			_fsmMachine = new FSMMachine<Agent>();
			_fsmMachine.owner = this;
			pathFinder = new PathFind();
			
			adoController = new ADOAgent();
			adoController.Key = key;
			// DT was assigned above, so the obstacle entry starts at the dummy position.
			adoController.Position = dummyTransform.position;
			ObstacleManager.Register(adoController);
			
			aiController = this.DG.GetComponent<aibehaviortree>();
			if(aiController == null)
			{
				aiController = this.DG.AddComponent<aibehaviortree>();
			}
			else
			{
				// A behaviour tree left on a reused dummy object is cleared before it is rebound
				// to this agent's key and input data.
				aiController.Clear();
			}
			aiController.Key = key;
			aiController.m_InputData.agent = this;
			aiController.bEnableAi = true;
			aiController.enabled = true;
			// In debug builds DebugTool.EnableAI overrides the component's enabled flag, while
			// bEnableAi stays true.
			if(Debug.isDebugBuild)
			{
				aiController.enabled = DebugTool.EnableAI;
			}
			
			_combatSlot = new CombatSlot();
			_combatSlot.Attach(this.G);
			
			// The idle message is stored in _fsmMessage before agent_idle.instance.enter runs, so
			// fsmMessage already holds it during enter; the state is then entered directly and set
			// as current instead of being sent through on_message.
			StateMessageIdle sm = new StateMessageIdle();
			sm.id = (int)StateType.IDLE;
			sm.clipname = AnimationName.GetAnimationName("idle");
			_fsmMessage = sm;
			agent_idle.instance.enter(this);
			_fsmMachine.current = agent_idle.instance;
			
			// Resets every status counter and flag to its inactive value and enables the agent,
			// which Excute checks first.
			dead = false;
			corpse = false;
			stun = 0;
			freeze = 0;
			beatoff = 0;
			knock = 0;
			knockdown = 0;
			silence = 0;
			disarm = 0;
			ethereal = 0;
			invulnerability = 0;
			physicalImmunity = 0;
			magicImmunity = 0;
			taunt = 0;
			taunter = 0;
			blind = 0;
			blink = 0;
			imprisonment = 0;
			stateImmunity = 0;
			reincarnate = 0;
			reincarnateHPPercent = 0;
			buffID = 0;
			enable = true;
		}
		
		private static readonly float basic_attack = 1;
		private static readonly float basic_speed = 10;
	
		public FSMMachine<Agent> fsmMachine
		{
			get{return _fsmMachine;}
		}
		
		public override FSMMessage fsmMessage
		{
			get
			{
				return _fsmMessage;
			}
			set
			{
				_fsmMessage = value;
			}
		}
		
		public override ADOAgent ADOController
		{
			get
			{
				return adoController;
			}
			set
			{
				adoController = value;
			}
		}
		
		public override aibehaviortree AIController
		{
			get
			{
				return aiController;
			}
			set
			{
				aiController = value;
			}
		}
		
		public override HighlightingSystem.Highlighter HL
		{
			get
			{
				return hl;
			}
			set
			{
				hl = value;
			}
		}

		public override PathFind PathFinder
		{
			get
			{
				return pathFinder;
			}
			set
			{
				pathFinder = value;
			}
		}
		
		private void Register()
		{
			eventDispatcher = new EventDispatcher();
			eventDispatcher.Register(EventType.ET_CHANGE_MOVE_SPEED, OnChangeMoveSpeed);
			eventDispatcher.Register(EventType.ET_CHANGE_ATTACK_SPEED, OnChangeAttackSpeed);
			eventDispatcher.Register(EventType.ET_DEAD, OnDead);
			eventDispatcher.Register(EventType.ET_USE_SKILL, OnUseSkill);
			eventDispatcher.Register(EventType.ET_MISSION_COMPLETE, OnMissionComplete);
			eventDispatcher.Register(EventType.ET_INTERRUPET, OnInterrupt);
		}

		public override void CrossFade(string clipname, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			//如果是空字符串、动画播放组件为空或者不存在此动画则返回
			if(string.IsNullOrEmpty(clipname) || this.A == null || this.A[clipname] == null) return;
			
			this.A.CrossFade(clipname, fadeLength, mode);
		}
		
			
		/// <summary>
		/// Returns null in the same cases the guard rejects, so callers have to check the returned
		/// AnimationState.
		/// </summary>
		public override AnimationState CrossFadeQueued(string clipname, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			//如果是空字符串、动画播放组件为空或者不存在此动画则返回
			if(string.IsNullOrEmpty(clipname) || this.A == null || this.A[clipname] == null) return null;
			
			return this.A.CrossFadeQueued(clipname, fadeLength, queue, mode);
		}
		
		/// <summary>
		/// Per-frame update order: the ADO controller, then the skill, spell, buff, aura and
		/// missile managers, then the state machine, then the dummy height correction.
		/// </summary>
		public override void Excute()
		{
			// Clear sets enable to false before nulling the managers, so this early return keeps a
			// cleared agent from touching them.
			if (!enable) return;

			adoController.Excute();
			
			skillManager.Excute();
			spellManager.Excute();
			buffManager.Excute();
			auraManager.Excute();
			missileManager.Excute();
			
			//逻辑状态机走起
			_fsmMachine.update();

			// Runs after the state machine so any Move made this frame is included: the dummy
			// position and Height are passed to RaycastUtility.RaycastPosition and the result
			// replaces the dummy position.
			DT.position = RaycastUtility.RaycastPosition(DT.position, height, 0);
		}
		
		public override void OnMessage(FSMMessage msg)
		{			
			// Messages go straight to the state machine; unlike events, no manager sees them.
			_fsmMachine.on_message(msg);
		}
		
		/// <summary>
		/// Each event reaches all six managers and the behaviour tree in a fixed order and only
		/// then the private dispatcher, so handlers such as OnDead or OnInterrupt run after the
		/// managers have handled the same event.
		/// </summary>
		public override void OnEvent(IEvent e)
		{			
			skillManager.OnEvent(e);
			spellManager.OnEvent(e);
			buffManager.OnEvent(e);
			auraManager.OnEvent(e);
			missileManager.OnEvent(e);
			attributeManager.OnEvent(e);
			aiController.OnEvent(e);
			eventDispatcher.Dispatch(e);
		}
		
		public override void Clear()
		{			
			// enable is dropped first so a later Excute returns at once, even if it runs again
			// before the agent leaves AgentManager.
			enable = false;
			
			if(attributeManager != null)
			{
				attributeManager.Clear();
				attributeManager = null;
			}
			
			if(spellManager != null)
			{
				spellManager.Clear();
				spellManager = null;
			}
			
			if(buffManager != null)
			{
				buffManager.Clear();
				buffManager = null;
			}
			
			if(missileManager != null)
			{
				missileManager.Clear();
				missileManager = null;
			}
			
			if(skillManager != null)
			{
				skillManager.Clear();
				skillManager = null;
			}
			
			if(_combatSlot != null)
			{
				_combatSlot.Clear();
				_combatSlot = null;
			}
			
			if(eventDispatcher != null)
			{
				eventDispatcher.Clear();
				eventDispatcher = null;
			}
			
			// These references are dropped without a Clear call of their own.
			_fsmMachine = null;
			pathFinder = null;
			adoController = null;
			aiController = null;
			
			// Both the agent transform and the dummy transform, read through the properties, are
			// handed to CombatUtility.Destory.
			CombatUtility.Destory(transform);
			CombatUtility.Destory(dummyTransform);
		}
		
#region S SYN P ASYN
		//1：能否放技能
		public override bool CanUseSkill
		{
			get
			{
				// True only after spellTime has passed and when stun, freeze, beatoff, knock,
				// knockdown, imprisonment, silence and blink are all zero; disarm, ensnare and the
				// other counters are not read here. Example: a skill that sets spellTime to now +
				// 1.5 keeps this false for 1.5 seconds even with no control effect.
				if(spellTime < Time.realtimeSinceStartup && stun == 0 && freeze == 0 && 
				beatoff == 0 && knock == 0 && knockdown == 0 && 
				imprisonment == 0 && silence == 0 && blink == 0)
				{
					return true;
				}
				return false;
			}
			set{}
		}

		//2：能否移动：不同状态，不同的判定逻辑！
		public override bool CanMove
		{
			get
			{
				// Time gate: either the spell window has passed or the casting type is REMOVABLE,
				// which allows movement during the spell. Silence is not checked, so a silenced
				// unit can still move.
				if(spellTime < Time.realtimeSinceStartup || spellCastingType == SpellCastingType.REMOVABLE)
				{
					if(stun == 0 && freeze == 0 && beatoff == 0 && 
					   knock == 0 && knockdown == 0 && imprisonment == 0 &&
					   blink == 0)
					{
						return true;
					}
				}
				return false;
			}
			set{}
		}
		
		//2.2:手动移动:考虑玩家跟行为树的征用问题，比如行为树表现的动作不能被玩家中断；
		public override bool CanManualMove
		{
			get
			{
				// The time gate passes if any of these holds: casting has not started (now <
				// castingTime), backswing has ended, spellTime has passed, or the type is SHORT,
				// REMOVABLE or CONTINUOUS. So manual movement is refused only between castingTime
				// and backswingTime while spellTime is still ahead and the type is none of those
				// three; the same control counters as in CanMove then apply.
				if(Time.realtimeSinceStartup < castingTime || backswingTime < Time.realtimeSinceStartup || 
					spellTime < Time.realtimeSinceStartup || spellCastingType == SpellCastingType.SHORT || 
					spellCastingType == SpellCastingType.REMOVABLE || spellCastingType == SpellCastingType.CONTINUOUS)
				{
					if(stun == 0 && freeze == 0 && beatoff == 0 && knock == 0 && 
						knockdown == 0 && imprisonment == 0 && blink == 0)
					{
						return true;
					}
				}
				return false;
			}
			set{}
		}

		//3：自由移动时间
		public override float FreeTime
		{
			get{return freeTime;}
			set{freeTime = value;}
		}

		//4：前摇时间
		public override float CastingTime
		{
			// Callers write absolute realtimeSinceStartup values here; CanManualMove and Spelling
			// show how they are read.
			get{return castingTime;}
			set{castingTime = value;}
		}
		
		//4：后摇时间
		public override float BackswingTime
		{
			get{return backswingTime;}
			set{backswingTime = value;}
		}
		
		//5:攻击时间(引导类型，技能时间)
		public override float SpellTime
		{
			get{return spellTime;}
			set{spellTime = value;}
		}
		
		//6:施法类型
		public override SpellCastingType CastingType
		{
			get{return spellCastingType;}
			set{spellCastingType = value;}
		}
		
		//7：引导类型
		public override bool Spelling
		{
			// True once castingTime lies in the past; OnInterrupt sets castingTime to positive
			// infinity, which keeps this false.
			get{return castingTime < Time.realtimeSinceStartup;}
			set{}
		}

		//8：死亡时间
		public override float DeadTime
		{
			get{return deadTime;}
			set{deadTime = value;}
		}
		
		//9：死亡尸体存在
		public override bool Corpse
		{
			get{return corpse;}
			set{corpse = value;}
		}
		
		//9.1：死亡尸体类型
		public override int CorpseType
		{
			get{return corpseType;}
			set{corpseType = value;}
		}
		
		//9.2：死亡尸体出现延迟
		public override float CorpseDelay
		{
			get{return corpseDelay;}
			set{corpseDelay = value;}
		}
		
		//9.3：死亡尸体肉体存在秒
		public override float CorpseTime
		{
			get{return corpseTime;}
			set{corpseTime = value;}
		}

        //9.3：死亡尸体融解的速度
        public override float CorpseSpeed
        {
            get{return corpseSpeed;}
            set{corpseSpeed = value;}
        }

		//10:击晕
		public override int Stun
		{
			// Values are stored as given, without clamping; the caller decides whether to assign
			// or to increment.
			get{return stun;}
			set{stun = value;}
		}
		
		//11:滞动
		public override int Freeze
		{
			get{return freeze;}
			set{freeze = value;}
		}
		
		//12：击退
		public override int BeatOff
		{
			get{return beatoff;}
			set{beatoff = value;}
		}

		//13：击飞
		public override int Knock
		{
			get{return knock;}
			set{knock = value;}
		}

		//14：击倒
		public override int Knockdown
		{
			get{return knockdown;}
			set{knockdown = value;}
		}
		
		//15：沉默
		public override int Silence
		{
			get{return silence;}
			set{silence = value;}
		}
		
		//16：缴械
		public override int Disarm
		{
			get{return disarm;}
			set{disarm = value;}
		}
		
		//17：缠绕
		public override int Ensnare
		{
			get{return ensnare;}
			set{ensnare = value;}
		}

		//18：虚空
		public override int Ethereal
		{
			get{return ethereal;}
			set{ethereal = value;}
		}
		
		//19：无敌
		public override int Invulnerability
		{
			get{return invulnerability;}
			set{invulnerability = value;}
		}
		
		//20：物理免疫
		public override int PhysicalImmunity
		{
			get{return physicalImmunity;}
			set{physicalImmunity = value;}
		}
		
		//21：魔法免疫
		public override int MagicImmunity
		{
			get{return magicImmunity;}
			set{magicImmunity = value;}
		}
		
		//22：嘲讽
		public override int Taunt
		{
			get{return taunt;}
			set{taunt = value;}
		}

		//23：嘲讽者
		public override System.UInt64 Taunter
		{
			get{return taunter;}
			set{taunter = value;}
		}

		//24：致盲状态：对于怪物而言，将强制切换仇恨目标
		public override int Blind
		{
			get{return blind;}
			set{blind = value;}
		}

		//25:immanent state === can't move
		public override int Blink
		{
			get{return blink;}
			set{blink = value;}
		}
		
		//26:imprison state === no move state
		public override int Imprisonment
		{
			get{return imprisonment;}
			set{imprisonment = value;}
		}

		//27:状态免疫	免疫负面状态
		public override int StateImmunity
		{
			get{return stateImmunity;}
			set{stateImmunity = value;}
		}

		//28：重生状态
		public override int Reincarnate
		{
			// Read by OnDead: a value above zero is passed to MissionManager as true and keeps the
			// obstacle registration.
			get{return reincarnate;}
			set{reincarnate = value;}
		}

		//29：重生时间
		public override float ReincarnateTime
		{
			get{return reincarnateTime;}
			set{reincarnateTime = value;}
		}

		//30：重生HP百分比，0-1
		public override float ReincarnateHPPercent
		{
			get { return reincarnateHPPercent; }
			set { reincarnateHPPercent = value; }
		}
#endregion
		
#region C SYN P SYN
		//1.1：属性管理器
		public override AttributeManager Attributes
		{
			get{return attributeManager;}
		}
		
		//2：法术管理器和
		public override SpellManager Spells
		{
			get{return spellManager;}
		}
		
		//3：法术盒管理器
		public override mud.combat.buff.BuffManager Buffs
		{
			get{return buffManager;}
		}

		//4：光环管理器
		public override mud.combat.aura.AuraManager Auras
		{
			get{return auraManager;}
		}

		//5：导弹管理器
		public override MissileManager Missiles
		{
			get{return missileManager;}
		}
		
		//6:技能管理器
		public override SkillManager Skills
		{
			get{return skillManager;}
		}
		
		//7：武器管理器
		public override WeaponManager Weapon
		{
			get { return weaponManager; }
		}
#endregion
		
#region C SYN P ASYN
		//1：游戏对象
		public override GameObject gameObject
		{
			get{return G;}
			set{G = value;}
		}
		
		//2：虚拟游戏对象
		public override GameObject dummyGameObject
		{
			get{return DG;}
			set{DG = value;}
		}
		
		//3：变换组件: agent位置
		public override Transform transform
		{
			get{return T;}
			set{T = value;}
		}
		
		//4：虚拟变换组件：dummy位置
		public override Transform dummyTransform
		{
			get{return DT;}
			set{DT = value;}
		}
		
		//5：阴影变换组件：shadow位置
		public override Transform shadowTransform
		{
			get{return SG;}
			set{SG = value;}
		}
		
		//6：阴影是否激活
		public override bool ActiveSG
		{
			get{return activeSG;}
			set{activeSG = value;}
		}
		
		//动画组件
		public override Animation animation
		{
			get{return this.A;}
			set{this.A = value;}
		}
		
		//render: used for highlight
		public override MeshRenderer meshRenderer
		{
			get{return MR;}
			set{MR = value;}
		}
#endregion
		
#region C ASYN P SYN
		//1：agent位置
		public override Vector3 Position
		{
			// Reads T, the transform from the second constructor argument, not the dummy transform
			// that Move drives.
			get{return T.position;}
		}
		
		//2：agent方向：agent->dummy
		public override Vector3 Direction
		{
			get{return T.forward;}
		}
		
		//3：ID:在一次关卡中的编号：0--n key 全局标识
		public override int ID
		{
			get{return id;}
			set{id = value;}
		}
		
		//4：模型名称
		public override string ModelName
		{
			get{return modelname;}
			set{modelname = value;}
		}
		
		//5：唯一标识	key = uid + sid
		public override System.UInt64 Key
		{
			get{return key;}
			set
			{
				// Copies the new key to both controllers so they stay matched with this agent.
				key = value;
				adoController.Key = value;
				aiController.Key = value;
			}
		}
		
		//6：角色等级
		public override int Level
		{
			get {return level;}
			set {level = value;}
		}
		
		//7：角色类型：player & monster
		public override RoleType Type
		{
			set 
			{
				roleType = value;
				// MONSTER, BOSS and SUMMON all map to the Monster types; for a role not listed
				// here roleType is still stored but both controller types stay unchanged.
				switch(value)
				{
				case RoleType.PLAYER:
					ADOController.adoType = ADOType.Player;
                    aiController.AIType = AiType.Player;
					break;
                case RoleType.MONSTER:
					ADOController.adoType = ADOType.Monster;
                    aiController.AIType = AiType.Monster;
					break;
                case RoleType.BOSS:
					ADOController.adoType = ADOType.Monster;
                    aiController.AIType = AiType.Monster;
					break;
				case RoleType.MINE:
					ADOController.adoType = ADOType.Mine;
                    aiController.AIType = AiType.Mine;
					break;
				case RoleType.TOWER:
					ADOController.adoType = ADOType.Tower;
                    aiController.AIType = AiType.Tower;
					break;
				case RoleType.SUMMON:
                    ADOController.adoType = ADOType.Monster;
                    aiController.AIType = AiType.Monster;
					break;
				}
			}
			
			get
			{
				return roleType;
			}
		}
		
		//8：阵营编号
		public override int TeamID
		{
			get{return teamID;}
			set{teamID = value;}
		}
		
		//9：高度
		public override float Height
		{
			get{return height;}
			set{height = value;}
		}
		
		//10：半径
		public override float Radius
		{
			get{return radius;}
			set
			{
				// Mirrored into the ADO controller; AttackRange below does the same.
				radius = value;
				adoController.Radius = value;
			}
		}

		//10.1: 伤害半径 == combatSlot.DamageOffset
		public override float DamageRadius
		{
			// The value is not kept on the agent: reads and writes go to the combat slot's
			// DamageOffset, so combatSlot must be non-null, and Clear sets it to null.
			get { return _combatSlot.DamageOffset; }
			set { _combatSlot.DamageOffset = value; }
		}
		
		//攻击范围
		public override float AttackRange
		{
			get{return attackRange;}
			set
			{
				attackRange = value;
				adoController.AttackRange = value;
			}
		}
		
		//11：视野范围	自动挥手范围
		public override float ViewRange
		{
			get{return viewRange;}
			set{viewRange = value;}
		}
		
		//12：群体标识
		public override int GroupID
		{
			get{return groupID;}
			set{groupID = value;}
		}
		
		//13：Agent是否可用
		public override bool Enable
		{
			get{return enable;}
			set{enable = value;}
		}
		
		//14：模型上所有已经创建的盒子系列id号,伤害盒可以多个
		public override int BuffID
		{
			get{return buffID;}
			set{buffID = value;}
		}
		
		//是否已经死亡
		public override bool Dead
		{
			get{return dead;}
			set{dead = value;}
		}
		
		//攻击者伤害系数
		public override float DamageToEnergy
		{
			get{return damageToEnergy;}
			set{damageToEnergy = value;}
		}
		
		//死亡音效
		public override string DeadSound
		{
			get{return deadsound;}
			set{deadsound = value;}
		}
		
		//全火率
		public override int AllFireProbability
		{
			get{return allfireprobability;}
			set{allfireprobability = value;}
		}
		
		//IBuffSlot
		public override CombatSlot combatSlot
		{
			get{return _combatSlot;}
			set{_combatSlot = value;}
		}
#endregion
		
#region PRIVATE EVENT FUNCTION
		/// <summary>
		/// One speed value drives both the attack clip playback and skillManager.AttackSpeed; the
		/// clip part is skipped when the clip or the animation is missing, but the skill manager is
		/// updated in every case.
		/// </summary>
		private void OnChangeAttackSpeed(IEvent e)
		{
			ChangeAttackSpeedEvent ase = (ChangeAttackSpeedEvent)e;
			string clipname = AnimationName.GetAnimationName("attack");
			float speed = ase.speed;
			
			//动画组件不能为空，动画名称要记录在AnimationDefine脚本文件
			if(!string.IsNullOrEmpty(clipname) && this.A != null && this.A[clipname] != null)
			{
				this.A[clipname].speed = speed;
			}
			
			skillManager.AttackSpeed = speed;
		}
		
		private void OnChangeMoveSpeed(IEvent e)
		{
			ChangeMoveSpeedEvent mse = (ChangeMoveSpeedEvent)e;
			string clipname = AnimationName.GetAnimationName("move");
			float speed = mse.speed;
			
			//动画组件不能为空，动画名称要记录在AnimationDefine脚本文件
			if(!string.IsNullOrEmpty(clipname) && this.A != null && this.A[clipname] != null)
			{
				// The clip speed is scaled by CombatCoefficient.KSpeedNormalize while the ADO
				// controller gets the raw value; for example, speed 4 sets adoController.Speed to
				// 4 and the move clip to 4 times that coefficient.
				this.A[clipname].speed = speed*CombatCoefficient.KSpeedNormalize;
			}
			
			adoController.Speed = speed;
		}
		
		private void OnDead(IEvent e)
		{
			// Set before any notification so Dead already reads true while the managers below are
			// told.
			dead = true;
			
			StateMessageDead sm = new StateMessageDead();
			sm.id = (int)StateType.DEAD;
			sm.clipname = AnimationName.GetAnimationName("dead");
			
			//这些逻辑不能放在FSM里面,切换状态太快了，FSM转到死亡状态时，此时ref counter增加了，才有可能被GENERATOR发现
            //可以把这些函数拆分成前后，在需要的地方作为前后调用即可
            
            //这句不能放在刚死时，因为有状态切换
            MissionManager.OnDead(this, reincarnate > 0);
			CombatController.OnDead(this);//调整ref counter,确保英雄死亡后还能存活摄像机再拉近之前,但这时真正删除数据已经比较严重
			
			FooteffectManager.SetActive(key, false);
			FooteffectManager.SetActive(false);
			
			// Only a unit with no pending reincarnation leaves the obstacle manager; a
			// reincarnating one keeps its entry under the same key.
			if(reincarnate <= 0)
			{
				ObstacleManager.Remove(key);
			}
			
			// The death message goes to the state machine last, after the managers above have been
			// informed.
			this._fsmMachine.on_message(sm);
		}
		
		private void OnUseSkill(IEvent e)
		{
			
		}
		
		/// <summary>
		/// Returns the agent to idle through OnMessage, the same path that outside callers use.
		/// </summary>
		private void OnMissionComplete(IEvent e)
		{
			StateMessageIdle sm = new StateMessageIdle();
			sm.id = (int)StateType.IDLE;
			sm.clipname = AnimationName.GetAnimationName("idle");
			this.OnMessage(sm);
		}
		
		private void OnInterrupt(IEvent e)
		{
			InterruptEvent ie = (InterruptEvent)e;
			// Only a MOVE interrupt cancels a spell, and only a CONTINUOUS one; every other
			// combination leaves the timers unchanged.
			if(ie.interruptType == InterruptType.MOVE && spellCastingType == SpellCastingType.CONTINUOUS)
			{
				// The reset clears the spell: castingTime at positive infinity makes Spelling
				// false and satisfies now < castingTime in CanManualMove, spellTime at negative
				// infinity passes the time checks in CanUseSkill and CanMove, and backswingTime at
				// negative infinity marks the backswing as over.
				spellCastingType = SpellCastingType.INVALID;
				castingTime = float.PositiveInfinity;
				spellTime = float.NegativeInfinity;
				backswingTime = float.NegativeInfinity;
			}
		}
		
		private void OnMove()
		{
			
		}
		
		private void OnForceMove()
		{
			
		}
#endregion


		/// <summary>
		/// Moves DT toward destination on the horizontal plane by speed × deltaTime and returns
		/// true once the step reaches it. Example: 3 units away (sqrM 9), speed 10 and deltaTime
		/// 0.5 give a step of 5; 25 &gt; 9, so DT is placed exactly at destination, including its
		/// y.
		/// </summary>
		public override bool Move(Vector3 destination, float deltaTime, float speed, bool withRotation)
		{
			Vector3 d = destination - DT.position;
			d.y = 0;
			
			// The squared distance is taken before Normalize changes d; comparing squares avoids a
			// square root.
			float sqrM = d.sqrMagnitude;
			float magnitude = deltaTime * speed;
			d.Normalize();

		   // Rotation goes to T while position goes to DT; a zero direction is skipped because
		   // LookRotation cannot face a zero vector. The lerp factor is speed × deltaTime, so
		   // faster units turn faster.
		   if(withRotation && d != Vector3.zero)
			{
				T.rotation = Quaternion.Lerp(T.rotation, Quaternion.LookRotation(d), speed*deltaTime);
			}
		
			if(magnitude * magnitude > sqrM)
			{
				DT.position = destination;
				return true;
			}
			
			DT.position += d * magnitude;
			return false;
		}
		
		//目前用于普通移动
		public override bool Move(List<Vector3> path, float deltaTime, float speed, bool withRotation)
		{
			if(path == null || path.Count == 0)
			{
				return true;
			}

			if(Move(path[0], deltaTime, speed, withRotation))
				path.RemoveAt(0);
			
			return path.Count == 0;
		}
	}
}
