/*
 * Declares the abstract contract for a combat unit that AgentManager stores and drives: per-frame
 * Excute, state-machine messages, events, Clear, movement, control-effect counters, spell
 * timestamps, corpse and reincarnation settings, the per-unit managers, the Unity objects and
 * identity fields. Agent implements it, and its properties behave as described on its members.
 */
using UnityEngine;
using System.Collections.Generic;
using mud.combat.attribute;
using mud.combat.spell;
using mud.combat.buff;
using mud.combat.aura;
using mud.combat.missile;
using mud.combat.skill;
using mud.combat.delegates;
using mud.utility.fsm;

namespace mud.combat.agent
{
	/// <summary>
	/// Declared as an abstract class rather than an interface, so each member is abstract and
	/// implementations use override.
	/// </summary>
	public abstract class IAgent
	{
		/// <summary>
		///	fsmMessage for state se
		/// </summary>
		public abstract FSMMessage fsmMessage{get;set;}
		
		/// <summary>
		/// Agent stamps the ADO and AI controllers with its Key and updates them when Key, Radius,
		/// AttackRange or Type change.
		/// </summary>
		public abstract ADOAgent ADOController { get; set; }
		public abstract aibehaviortree AIController { get; set; }
		public abstract HighlightingSystem.Highlighter HL { get; set; }
		public abstract PathFind PathFinder { get; set; }
		
		/// <summary>
		/// In Agent both animation calls return without playing when the clip name is empty, there
		/// is no Animation, or the clip is missing; CrossFadeQueued then returns null.
		/// </summary>
		public abstract void CrossFade(string clipname, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer);
		public abstract AnimationState CrossFadeQueued(string clipname, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer);
		
		/// <summary>
		/// AgentManager.Excute calls this once per tick for each live agent, and AgentManager calls
		/// Clear when it applies a queued removal.
		/// </summary>
		public abstract void Excute();
		/// <summary>
		/// Messages reach only the agent's state machine, while OnEvent also reaches every manager
		/// and the behaviour tree.
		/// </summary>
		public abstract void OnMessage(FSMMessage msg);
		public abstract void OnEvent(IEvent e);
		public abstract void Clear();
		
		/// <summary>
		/// Both overloads return true on arrival; in Agent the list overload removes reached
		/// waypoints from the caller's list.
		/// </summary>
		public abstract bool Move(Vector3 destination, float deltaTime, float speed, bool withRotation);//直线移动
		public abstract bool Move(List<Vector3> path, float deltaTime, float speed, bool withRotation);//AStar寻路移动
		
		//能否释放技能
		public abstract bool CanUseSkill{get;set;}

		//行为能否移动
		public abstract bool CanMove{get;set;}
		
		//玩家能否移动
		public abstract bool CanManualMove{get;set;}
		
		//free move time
		public abstract float FreeTime{get; set;}
		
		/// <summary>
		/// In Agent these are absolute realtimeSinceStartup timestamps, not durations; CanUseSkill,
		/// CanMove, CanManualMove and Spelling compare them with the current time.
		/// </summary>
		public abstract float CastingTime{get; set;}

		/// <summary>
		/// Once this timestamp has passed, Agent's CanManualMove allows manual movement again.
		/// </summary>
		public abstract float BackswingTime{get; set;}
		
		//can use spell time
		public abstract float SpellTime{get; set;}
		
		//施法类型
		public abstract SpellCastingType CastingType{get; set;}

		//是否正在施法
		public abstract bool Spelling{get;set;}

		//没有这个时间值和beDead布尔判定，一死亡就消失不合理
		public abstract float DeadTime{get;set;}
		
		//死亡尸体需不需要停留
		public abstract bool Corpse{get;set;}
		
		//死亡尸体类别
		public abstract int CorpseType{get;set;}
		
		//死亡尸体出现前延迟秒数
		public abstract float CorpseDelay{get;set;}
		
		//死亡尸体停留的秒数，如果需要溶解效果可以自己写。
		public abstract float CorpseTime{get;set;}

        //the state of becorpsing
        public abstract float CorpseSpeed { get; set; }
		
		//击晕
		public abstract int Stun{get;set;}
		
		//滞动
		public abstract int Freeze{get;set;}
		
		//击退
		public abstract int BeatOff{get;set;}
		
		//击飞
		public abstract int Knock{get;set;}
		
		//击倒
		public abstract int Knockdown{get;set;}
		
		//沉默
		public abstract int Silence{get;set;}
		
		//缴械
		public abstract int Disarm{get;set;}
		
		//缠绕
		public abstract int Ensnare{get;set;}

		//虚空
		public abstract int Ethereal{get;set;}

		//无敌
		public abstract int Invulnerability{get;set;}

		//物理免疫
		public abstract int PhysicalImmunity{get;set;}
		
		//魔法免疫
		public abstract int MagicImmunity{get;set;}
		
		//嘲讽
		public abstract int Taunt{get;set;}
		
		//嘲讽者
		public abstract ulong Taunter{get;set;}

		//致盲	致盲状态：对于怪物而言，强制切换仇恨目标
		public abstract int Blind{get;set;}

		//急速状态
		public abstract int Blink{get;set;}

		//禁锢状态
		public abstract int Imprisonment{get;set;}

		//状态免疫	免疫负面状态
		public abstract int StateImmunity{get;set;}

		//重生状态
		public abstract int Reincarnate{get;set;}

		//重生时间
		public abstract float ReincarnateTime{get;set;}

		//重生HP
		public abstract float ReincarnateHPPercent { get; set; }

		//属性管理器
		public abstract AttributeManager Attributes{get;}

		//法术和目标控制管理器
		public abstract SpellManager Spells{get;}

		//法术盒管理器
		public abstract BuffManager Buffs{get;}

		//光环管理器
		public abstract AuraManager Auras{get;}

		//导弹管理器
		public abstract MissileManager Missiles{get;}

		//技能管理器
		public abstract SkillManager Skills{get;}

		//武器管理器
		public abstract WeaponManager Weapon{get;}

		//游戏对象
		public abstract GameObject gameObject{get;set;}

		//虚拟游戏
		public abstract GameObject dummyGameObject{get;set;}

		//变换组件
		public abstract Transform transform{get;set;}

		//虚拟角色
		public abstract Transform dummyTransform{get;set;}

		//阴影
		public abstract Transform shadowTransform{get;set;}

		//阴影是否激活
		public abstract bool ActiveSG{get;set;}

		//动画组件
		public abstract Animation animation{get;set;}

		//渲染组件:used for highlight
		public abstract MeshRenderer meshRenderer{get;set;}

		//位置
		public abstract Vector3 Position{get;}

		//方向
		public abstract Vector3 Direction{get;}

		//在一个关卡中的编号:0-n
		public abstract int ID{get;set;}

		//模型名称
		public abstract string ModelName{get;set;}

		//key = uid + sid，Key始终是全局的，Key变化同时ID也同时变化，可以保证运行阶段唯一不重复,ID值唯一是属于一个关卡
		public abstract ulong Key{get;set;}

		//角色等级
		public abstract int Level{get;set;}

		//角色类型
		public abstract RoleType Type{get;set;}

		//阵营编号
		public abstract int TeamID{get;set;}

		//角色正面高度，在有倾斜的地图可采用射线检测衡量高度差判定
		public abstract float Height{get;set;}

		//半径
		public abstract float Radius{get;set;}
		
		//伤害半径
		public abstract float DamageRadius{get;set;}

		//死亡音效
		public abstract string DeadSound{get;set;}

		//全火率
		public abstract int AllFireProbability{get;set;}

		//攻击范围
		public abstract float AttackRange{get;set;}

		//视野范围	自动挥手范围
		public abstract float ViewRange{get;set;}

		//群体标识
		public abstract int GroupID{get;set;}

		//是否可用
		public abstract bool Enable{get;set;}

		//模型上所有已经创建的盒子系列id号,伤害盒可以多个
		public abstract int BuffID{get;set;}

		//是否已经死亡
		public abstract bool Dead{get;set;}

		//攻击方伤害系数
		public abstract float DamageToEnergy{get;set;}

		//某游戏对象只有实现了这个接口，才能挂物理盒
		public abstract CombatSlot combatSlot{get;set;}
	}
}
