/*
 * FSM state an agent sits in while a control effect or a reincarnation holds it. enter reads the
 * StateMessageBuff left in owner.fsmMessage and, by buff type and StateImmunity, halts the
 * ADOController, stops or swaps the animation, or starts the reincarnation clip and records its
 * end in ReincarnateTime. On each execute call the state checks the Freeze and Stun counters and
 * that deadline, and when all allow it returns the agent to agent_idle, clearing reincarnation
 * data and re-enabling AI after a reincarnation. on_message lets free, move, skill, buff and dead
 * messages preempt the state.
 */
using UnityEngine;
using mud.combat;
using mud.combat.buff;
using mud.combat.propertymodifier;
using mud.utility.fsm;
using mud.combat.attribute;

namespace mud.combat.agent 
{
	public class agent_buff : FSMState<Agent>
	{
		public agent_buff()
		{
		}
		
		/// <summary>
		/// One shared instance serves every agent: the class has no fields of its own, and all
		/// per-agent data lives on the Agent.
		/// </summary>
		public static agent_buff instance = new agent_buff();
	
		public override void enter(Agent owner)
		{
            if (null != owner.fsmMessage)
            {
                // Whoever switched to this state must have stored a StateMessageBuff; any other
                // message type makes this cast throw InvalidCastException.
                StateMessageBuff message = (StateMessageBuff)owner.fsmMessage;

                switch (message.buffType)
                {
                //1.眩晕
                case BuffType.STUN:
                    // An immune agent skips the stun visuals but still enters this state, so
                    // execute can release it as soon as the counters and ReincarnateTime allow.
                    if (owner.StateImmunity <= 0)
                    {
                        owner.CrossFade(AnimationName.GetAnimationName("idle"), 0.1f, PlayMode.StopSameLayer);
                        owner.ADOController.Stop();
                    }
                    break;
                //2.冰冻
                case BuffType.FREEZE:
                    if (owner.StateImmunity <= 0)
                    {
                        // Stopping the Animation holds the current pose, whereas stun cross-fades
                        // to idle.
                        owner.animation.Stop();
                        owner.ADOController.Stop();
                    }
                    break;
                //3.击退
                case BuffType.BEATOFF:
                    // Knockback halts path movement whatever the immunity value.
                    owner.ADOController.Stop();
                    break;
                //4.沉默
                case BuffType.SILENCE:
                    // Silence and taunt need no setup on entry; the agent stays here until
                    // execute's exit conditions hold.
                    break;
                //5.嘲讽
                case BuffType.TAUNT:
                    break;
                //6.重生
                case BuffType.REINCARNATION:
                    string name = AnimationName.GetAnimationName("reincarnate");
                    if (!string.IsNullOrEmpty(name) && null != owner.animation && null != owner.animation[name])
                    {
                        // Example: a 2.5 s clip entered at realtime 100 sets ReincarnateTime to
                        // 102.5, and execute keeps the agent here until that time has passed.
                        owner.ReincarnateTime = owner.animation[name].length + Time.realtimeSinceStartup;
                        owner.CrossFade(name, 0.3f, PlayMode.StopSameLayer);
                    }
                    else
                    {
                        // Without a playable clip the agent goes straight to idle rather than
                        // waiting, and the same reincarnation reset that execute performs runs
                        // here.
                        StateMessageIdle stateMessage = new StateMessageIdle();
                        stateMessage.id = StateMessageID.idle;
                        stateMessage.clipname = AnimationName.GetAnimationName("idle");
                        owner.fsmMessage = stateMessage;
                        owner.fsmMachine.change_state(agent_idle.instance);

                        if (owner.Reincarnate > 0)
                        {
                            owner.Reincarnate = 0;
                            owner.ReincarnateHPPercent = 0f;
                            owner.AIController.enabled = true;
                            CombatManager.OnUpdateNamebar(owner.Key, true);
                        }
                    }
                    break;
                }
            }
		}
		
		public override void execute(Agent owner)
		{
			// Freeze and Stun must be exactly zero, so any nonzero counter holds the agent here;
			// for ordinary buffs ReincarnateTime has to be in the past for this exit to fire.
			if (0 == owner.Freeze && 0 == owner.Stun && owner.ReincarnateTime <= Time.realtimeSinceStartup)
            {
                StateMessageIdle message = new StateMessageIdle();
                message.id = StateMessageID.idle;
                message.clipname = AnimationName.GetAnimationName("idle");
                // The message is stored before change_state because agent_idle.enter reads its
                // clip name from owner.fsmMessage.
                owner.fsmMessage = message;
                owner.fsmMachine.change_state(agent_idle.instance);

                //重生(玩家)
                if (owner.Reincarnate > 0)
                {
                    #region 重生后恢复
                    // Zeroing Reincarnate sends a later death down the corpse path in agent_dead
                    // instead of another revival; AI control is then restored and the name bar
                    // refreshed.
                    owner.Reincarnate = 0;
                    owner.ReincarnateHPPercent = 0f;


                    #region 启用AIController代码
                    owner.AIController.enabled = true;
                    #endregion


                    #region 同步玩家(namebar)数据
                    CombatManager.OnUpdateNamebar(owner.Key, true);
                    #endregion
                    #endregion
                }
			}
		}
		
		public override void exit(Agent owner)
		{
		}
		
		/// <summary>
		/// Idle and corpse requests are refused; a new buff message re-targets this same state with
		/// the new payload.
		/// </summary>
		public override  bool on_message(Agent owner,FSMMessage msg)
		{
			switch(msg.id)
            {
            case StateMessageID.idle:
				return false;
			case StateMessageID.free:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_free.instance);
                return true;
			case StateMessageID.move:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_move.instance);
                return true;
			case StateMessageID.skill:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_skill.instance);
                return true;
			case StateMessageID.buff:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_buff.instance);
                return true;
			case StateMessageID.dead:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_dead.instance);
                return true;
			case StateMessageID.corpse:
                return false;
			default:
				return false;
			}
		}
	}

}
