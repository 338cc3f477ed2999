/*
 * Routes combat commands and UI notifications to agents by their ulong key, keeping one
 * AgentManager for agent state and the physics system for their circle colliders. Enable hooks
 * Excute into the per-frame update, and each frame Excute runs the agents and then fades the white
 * hit highlight on bosses. Commands such as OnMove, OnSkill and OnDead wrap their data in a state
 * message, event or spell and hand it to the keyed agent. Most UI handlers first check that the
 * key is still in Agents. highDict is shared: OnUIEvent records boss hits, OnUpdateHighShader
 * fades them, and Clear empties it.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using mud.combat;
using mud.combat.agent;
using mud.combat.buff;
using mud.combat.physics;
using mud.combat.spell;
using mud.utility;
using mud.utility.fsm;

//20150622，重载方法之间混乱调用，导致各种无法预料BUG，导致原本需要修改的地方增加了好几倍！所以尽量用不同的名字，方便修改！
class highInfo
{
	/// <summary>
	/// One boss highlight record, stored in CombatManager.highDict under the boss key.
	/// </summary>
	public IAgent agent;
	/// <summary>
	/// realtimeSinceStartup of the latest hit; OnUpdateHighShader measures the fade from it, and
	/// each new hit resets it.
	/// </summary>
	public float sTime;
	/// <summary>
	/// Becomes true once the fade has ended and the colour is back to white; a new hit sets it
	/// false again.
	/// </summary>
	public bool flag;
};

namespace mud.combat
{
public class CombatManager
{
	/// <summary>
	/// Created once by the static constructor; agent lookups, messages and events all go through
	/// this single instance.
	/// </summary>
	private static AgentManager agentManager;
	/// <summary>
	/// Boss keys to highlight state, filled by OnUIEvent on a boss hit, read each frame by
	/// OnUpdateHighShader, and emptied only by Clear.
	/// </summary>
	private static System.Collections.Generic.Dictionary<ulong, highInfo> highDict = new System.Collections.Generic.Dictionary<ulong, highInfo>();

	public CombatManager()
	{
	}

	static CombatManager()
	{
		agentManager = new AgentManager();
	}

	private static bool enable;
	public static bool Enable
	{
		get
		{
			return enable;
		}
		set
		{
			// Enabling pushes Excute into the update list, and disabling pops it. UpdateUtility
			// lists a callback once, so setting true twice still runs it once a frame.
			enable = value;
			if (enable)
			{
				UpdateUtility.Push(UpdateCallBackType.UPDATE, Excute);
				mud.combat.physics.Physics.Enable = true;
                InputController.Enable = true;
				CameraController.Enable = true;
			}
			else
			{
				mud.combat.physics.Physics.Enable = false;
				UpdateUtility.Pop(UpdateCallBackType.UPDATE, Excute);
                InputController.Enable = false;
				CameraController.Enable = false;
			}
		}
	}
	//测试死亡写的清除代码
	public static void Clear() {
		// Resets physics, obstacles, agents, foot effects, the combat controller and UI buffs,
		// then the highlight table; Enable is not changed, so Excute keeps running on the emptied
		// agent set.
		mud.combat.physics.Physics.Clear ();
		ObstacleManager.Clear ();
		agentManager.Clear ();
		FooteffectManager.Clear ();
		CombatController.Clear ();
		UIFight.instance.cleanBuff();
		highDict.Clear ();
	}
	public static IDictionary<ulong, IAgent> Agents
	{
		get
		{
			return agentManager.Agents;
		}
	}

	public static IAgent GetAgent(ulong key)
	{
		return agentManager[key];
	}
	public static void RegisterAgent(IAgent agent)
	{
		// The collider is registered under the same key as the agent, so RemoveAgent can drop both
		// with that one key.
		RegisterCollision(agent);
		agentManager[agent.Key] = agent;
	}

	/// <summary>
	/// Same collider setup as RegisterAgent, but the agent is stored through AgentManager.Add
	/// instead of the key indexer.
	/// </summary>
	public static void RegisterSummon(IAgent agent)
	{
		RegisterCollision(agent);
		agentManager.Add(agent);
	}

	/// <summary>
	/// Builds a circle of agent.Radius that uses agent.transform, tagged with the agent's key and
	/// team as an ENTITY; no collision handler is attached.
	/// </summary>
	private static void RegisterCollision(IAgent agent)
	{
		mud.combat.physics.Collider collider = new mud.combat.physics.Collider();
		collider.transform = agent.transform;
		CircleConfig circleConfig = new CircleConfig();
		circleConfig.shapeType = ShapeType.CIRCLE;
		circleConfig.radius = agent.Radius;
		collider.shape = CombatReflection.Reflect(circleConfig);
		collider.key = agent.Key;
		collider.teamID = agent.TeamID;
		collider.entityType = EntityType.ENTITY;
		collider.onCollision = null;
		mud.combat.physics.Physics.Register(collider);
	}

	/// <summary>
	/// Removes the agent first, then the collider registered under the same key.
	/// </summary>
	public static void RemoveAgent(ulong key)
	{
		agentManager.Remove(key);
		RemoveCollision(key);
	}

	private static void RemoveCollision(ulong key)
	{
		mud.combat.physics.Physics.Remove(key);
	}

	/// <summary>
	/// Agents run before the highlight pass, so a boss that is marked Dead during this frame's
	/// agent update is skipped by OnUpdateHighShader's Dead check.
	/// </summary>
	public static void Excute()
	{
		agentManager.Excute();
		OnUpdateHighShader ();
	}
	
	/// <summary>
	/// Each state message carries an FSEvent id and mostly an AnimationName clip, and
	/// AgentManager.OnMessage delivers it to the agent with this key.
	/// </summary>
	public static void OnIdle(ulong key)
	{
		StateMessageIdle msg = new StateMessageIdle();
		msg.id = (int)FSEvent.IDLE;
		msg.clipname = AnimationName.GetAnimationName("idle");
		agentManager.OnMessage(key, msg);
	}

	public static void OnFree(ulong key, string clipname, float time)
	{
		StateMessageFree msg = new StateMessageFree();
		msg.id = (int)FSEvent.FREE;
		msg.time = time;
		agentManager.OnMessage(key, msg);
	}
	//20150907
	//参数增加一个　行进路线标签的list
	public static void OnMove(ulong key, List<Vector3> destination, bool findpath = true)
	{
		StateMessageMove msg = new StateMessageMove();
		msg.id = (int)FSEvent.MOVE;
		// The list is stored by reference, not copied, so later changes by the caller are visible
		// in the message.
		msg.destination = destination;
		msg.clipname = AnimationName.GetAnimationName("move");
		msg.findpath = findpath;
		agentManager.OnMessage(key, msg);
	}

	public static void OnSkill(int skillID, int level, ulong attacker, ulong attackee, Vector3 position, Vector3 direction)
	{
		if (skillID < 0 || attacker < 0)
		{
			return;
		}
		// A dead attacker casts nothing: no event is sent and the skill is not marked used.
		IAgent agent = agentManager[attacker];
		if (agent.Dead)
		{
			return;
		}

		SkillConfig skillConfig = SkillConfigManager.GetSkillConfig(skillID);
		if (skillConfig == null)
		{
			return;
		}

		// Order matters here: USESKILL is broadcast to the attacker before the spell is built,
		// then the skill is marked used and the spell is queued on the attacker.
		UseSkillEvent e = new UseSkillEvent();
		e.eventType = EventType.USESKILL;
		e.broadcastType = BroadcastType.P2P;
		e.skillType = skillConfig.skillType;
		e.attacker = attacker;
		e.attackee = attackee;
		CombatManager.OnEvent(attacker, e);
		ISpell spell = CombatReflection.Reflect(skillConfig.spell);
		spell.Attacker = agent;
		spell.Attackee = agentManager[attackee];
		spell.Position = position;
		spell.Direction = direction;
		spell.Level = level;
		agent.Skills.Use(skillID);
		agent.Spells.Spell(spell);
	}

	/// <summary>
	/// Takes an already built spell instead of a skill ID: no skill config lookup, no USESKILL
	/// event and no Skills.Use; only targets, position, direction and level are filled in before
	/// queuing.
	/// </summary>
	public static void OnSpell(ISpell spell, int level, ulong attacker, ulong attackee, Vector3 position, Vector3 direction)
	{
		if (spell == null || attacker < 0)
		{
			return;
		}
		spell.Attacker = agentManager[attacker];
		spell.Attackee = agentManager[attackee];
		spell.Position = position;
		spell.Direction = direction;
		spell.Level = level;

		agentManager[attacker].Spells.Spell(spell);
	}

	public static bool OnBuff(ulong key, IBuff buff)
	{
		return agentManager[key].Buffs.Buff(buff);
	}

	public static void OnDead(ulong key)
	{
		StateMessageDead msg = new StateMessageDead();
		msg.id = (int)FSEvent.DEAD;
		msg.clipname = AnimationName.GetAnimationName("dead");
		agentManager.OnMessage(key, msg);
	}

	public static void OnEvent(ulong key, IEvent e)
	{
		agentManager.OnEvent(key, e);
	}

	/// <summary>
	/// enemy is worked out once before the switch and passed to each text and death call.
	/// </summary>
	public static void OnUIEvent(ulong key, IEvent e)
	{
		bool enemy = (MissionUtility.IsEnemy(key));
		switch (e.eventType)
		{
			case EventType.DAMAGE:
				//20150622，出现过Agents里根本没有（怪、自己），怀疑是死亡触发的事件
				//为了保险，需要统一添加机关
				if (Agents.ContainsKey(key))
				{
					
					// The cast assumes an event tagged DAMAGE is a DamageEvent; any other class
					// throws InvalidCastException.
					DamageEvent evt = (DamageEvent)e;
					string text = string.Empty;
					// A miss shows only the miss string; otherwise an optional critical prefix is
					// followed by the absolute value, so a value of -250 shows as 250 after the
					// prefix.
					if (evt.miss)
					{
                        text += ui_info_manager.instance.stringList[133];
					}
					else
					{
						if(evt.critical)
						{
							text += ui_info_manager.instance.stringList[102];
							
						}
						//20150623 改为使用绝对值
						text += Mathf.Abs (evt.value).ToString ();
						// Only a boss hit that is not a miss starts the white highlight: the first
						// hit adds an entry, later hits reset its start time and flag.
						if (Agents [key].Type == RoleType.BOSS) {
							if(!highDict.ContainsKey(key)){
								highInfo high = new highInfo();
								high.agent = Agents[key];
								high.sTime = Time.realtimeSinceStartup;
								high.flag = false;
								highDict.Add(key,high);
							}else{
								highDict [key].sTime = Time.realtimeSinceStartup;
								highDict [key].flag = false;
							}
						}
					}
					// The sixth argument is true here and false in the heal and immunity texts.
					UIAllName.instance.damageText(key,text,enemy,Agents[key].gameObject,0,true,evt.critical);
				}
				break;
			case EventType.HEAL:
				//20150623 取消之前因为判断出现的error
				if (Agents.ContainsKey(key))
				{
					// Same text rules as damage, without a miss branch or highlight.
					HealEvent evt = (HealEvent)e;
					string text = string.Empty;
					
					if (evt.critical)
					{	
						text += ui_info_manager.instance.stringList[102];
						
					}
					//20150623 改为使用绝对值
					text += Mathf.Abs (evt.value).ToString ();
                    UIAllName.instance.damageText(key,text,enemy,Agents[key].gameObject,0,false,evt.critical);
				}
				break;
			case EventType.DEAD:
				//20150622，出现过Agents里根本没有（怪、自己）
				//为了保险，需要统一添加机关
				if (Agents.ContainsKey(key))
				{
					// An agent with no reincarnations left loses its name bar; one that can still
					// reincarnate only hides its HP bar.
					if (Agents[key].Reincarnate <= 0)
					{
						UIAllName.instance.cleanNamebar(key);
					
					}else				
					{
					    UIAllName.instance.setHpEnable(key,false);
				    }
					//20150902 增加boss死亡判断
					bool boss =(Agents[key].Type==RoleType.BOSS);
					if (enemy)
					{
					
						// Only enemy bosses reach the fight UI, with Total minus Dead and Count
						// minus Dead from the mission's Scourges.
						if(boss)
							UIFight.instance.onMonsterDead(MissionManager.Mission.Scourges.Total-MissionManager.Mission.Scourges.Dead,
						                           boss,Agents[key].dummyGameObject,MissionManager.Mission.Scourges.Count - MissionManager.Mission.Scourges.Dead);
					}
				}
				break;
				default:break;
			}
	}

	/// <summary>
	/// Pushes HP to the name bar, to the fight slot when the agent has one (index 0 or above), and
	/// for MINE or BOSS agents to the boss HP bar.
	/// </summary>
	public static void OnUpdateHP(ulong key, int HP, int MHP)
	{
		//20150622，出现过Agents里根本没有（怪、怪怪进入战斗界面、自己），怀疑是死亡触发的事件
		//为了保险，需要统一添加机关
		if (Agents.ContainsKey(key)){
			UIAllName.instance.setHp(key,Agents[key].gameObject,HP, MHP);
			int index = MissionUtility.UIAgentIndex(key);
			if (index >= 0)
			{
				UIFight.instance.setHp(index, HP, MHP);
			}
            //20151113 增加对自己使用特效判断
            if (Agents[key].Type == RoleType.MINE)
            {
                // For a MINE agent each call also plays hit feedback and sends the agent's own ID
                // to setBossHp.
                UIFight.instance.mine_hitmoney(HP, MHP);
                //20151112 玩家扣血播受击
                OnPlayMineFeedBack(Agents[key]);
                //扣血时更改boss血条显示
                UIFight.instance.setBossHp(Agents[key].ID, HP, MHP);
            }
            //20151113 增加对boss的扣血判断
            else if (Agents[key].Type == RoleType.BOSS)
            {
                UIFight.instance.setBossHp(Agents[key].ID, HP, MHP);
            }
        }
        
    }

	public static void OnUpdateEP(ulong key, int EP, int MEP)
	{
		//20150622，出现过Agents里根本没有（怪、怪怪进入战斗界面、自己），怀疑是死亡触发的事件
		//为了保险，需要统一添加机关
		if (Agents.ContainsKey(key)){
			int index = MissionUtility.UIAgentIndex(key);
			if (index < 0)
			{
				return;
			}
			// Agents without a fight slot (negative index) get no XP update.
			UIFight.instance.setXp(index, EP, MEP);
		}
	}
	/// <summary>
	/// 20151023　击中boss时模型变白高亮
	/// 0.3秒后恢复正常
	/// </summary>
	public static void  OnUpdateHighShader(){
		foreach (highInfo info in highDict.Values) {
			//已恢复正常的跳过
			if(info.flag){
				continue;
			}
			//出现有agent死亡，但但并未同步到这里的设定，牺牲效率保证正确性
			if(info.agent!=null && info.agent.Dead){
				continue;
			}
			Transform body = info.agent.transform.FindChild(info.agent.ModelName);
			if(body!=null){
				SkinnedMeshRenderer smr = body.GetComponent<SkinnedMeshRenderer>();
				if(smr==null){
					return;
				}
				//0.15秒淡入，0.15秒淡出
				if(Time.realtimeSinceStartup-info.sTime>0.3f){
					info.flag=true;
					Color c =new Color(1f,1f,1f,1f);
					// Renderer.material gives this renderer its own material instance, so only
					// this boss is tinted.
					smr.material.SetColor("_Color",c);
				}
				else if(Time.realtimeSinceStartup-info.sTime<0.15f){
					float clear = Mathf.Lerp(0.5f,1f,(Time.realtimeSinceStartup-info.sTime)*3);
					Color c =new Color(clear,clear,clear,clear);
					smr.material.SetColor("_Color",c);
				}
				else{
					float lum = Mathf.Lerp(1f,0.5f,(Time.realtimeSinceStartup-info.sTime-0.15f)*3);
					Color c =new Color(lum,lum,lum,lum);
					smr.material.SetColor("_Color",c);
				}
			}
		}
	}
	/// <summary>
	/// Toggles the HP bar only for registered agents that are still alive, so a dead boss's bar is
	/// not shown again.
	/// </summary>
	public static void OnUpdateNamebar(ulong key,bool show)
	{
		//20151105　boss死亡时显示血条ui是错误的
		if (Agents.ContainsKey(key)){
            if (Agents[key].Dead)
            {
                return;
            }
            UIAllName.instance.setHpEnable(key, show);
        }
	}

	/// <summary>
	/// Same alive check, then toggles the agent's fight slot when it has one.
	/// </summary>
	public static void OnUpdateHeroIcon(ulong key, bool show)
	{
		//20151105　boss死亡时显示血条ui是错误的
		if (Agents.ContainsKey(key)){
            if (Agents[key].Dead)
            {
                return;
            }
            int index = MissionUtility.UIAgentIndex(key);
			if (index < 0)
			{
				return;
			}
			UIFight.instance.setSlotEnable(index, show);
		}
	}
	/// <summary>
	/// An immunity type without a case returns before any text is shown.
	/// </summary>
	public static void OnImmunityText(ulong key,ImmunityType immunityType)
	{
        string text = string.Empty;
		switch (immunityType)
		{
			case ImmunityType.IMMUNITY:
                text += ui_info_manager.instance.stringList[1001];
					break;
			case ImmunityType.PHYSICS:
                text += ui_info_manager.instance.stringList[1002];
					    break;
			case ImmunityType.MAGIC:
                text += ui_info_manager.instance.stringList[1003];
					    break;
			case ImmunityType.STATE:
                text += ui_info_manager.instance.stringList[1004];
					    break;
			case ImmunityType.INVULNERABILITY:
                text += ui_info_manager.instance.stringList[1005];
					    break;
				default:
					    return;
		}
        // Like the other UI handlers, the text is shown only when key is still registered.
        if (Agents.ContainsKey(key))
            UIAllName.instance.damageText(key, text, MissionUtility.IsEnemy(key), Agents[key].gameObject, 0, false, false);
        
    }
    /// <summary>
    /// Cross-fades the hit clip over 0.3 s, stopping other clips on the same layer, and plays the
    /// matching foot effect.
    /// </summary>
    public static void OnPlayMineFeedBack(IAgent agent)
    {
        agent.CrossFade(AnimationName.GetAnimationName("beiji"), 0.3f, PlayMode.StopSameLayer);
        FooteffectManager.PlayMineBeiJi(agent);

    }

}
}
