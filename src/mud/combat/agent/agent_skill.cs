/*
 * Plays a spell for an agent and governs what may interrupt it. enter turns the StateMessageSkill
 * durations into absolute realtime deadlines on the Agent, may schedule the weapon to hide, and
 * plays one clip or queues several at the message's speed. execute returns to agent_idle once
 * SpellTime passes, and while the controller moves it keeps dummyTransform in step. OnMove and
 * OnBuff handle move and buff messages, and their results depend on CastingType and on the clock
 * compared with CastingTime and BackswingTime. A new skill message is sent to this same state.
 */
using UnityEngine;
using System.Collections.Generic;
using mud.combat;
using mud.combat.buff;
using mud.utility.fsm;
using mud.combat.attribute;

namespace mud.combat.agent 
{
	public class agent_skill : FSMState<Agent>
	{
		public agent_skill()
		{
		}
		
		public static agent_skill instance = new agent_skill();

        public override void enter(Agent owner)
        {
            if (null != owner.fsmMessage)
            {
                StateMessageSkill message = (StateMessageSkill)owner.fsmMessage;
                // All three deadlines count from the same entry time: casting 0.3, backswing 0.8
                // and spell 1.2 entered at realtime 20 give 20.3, 20.8 and 21.2.
                owner.CastingTime = message.casting + Time.realtimeSinceStartup;
                owner.BackswingTime = message.backswing + Time.realtimeSinceStartup;
                owner.SpellTime = message.spell + Time.realtimeSinceStartup;
                owner.CastingType = message.spellCastingType;

                //播放技能动作之前，隐藏武器
                if (SpellAnimationType.FIXED == message.spellAnimationType)
                {
                    // Hide and show are scaled by speed inside HideWeapon so that the weapon's
                    // timing follows the sped-up clip.
                    HideWeapon(owner, message.hide, message.show, message.speed);
                }


                //1.多个动作按顺序播放
                int len = message.clipnames.Length;
                //1.1.1 单个动作
                if (1 == len)
                {
                    // A single clip gets its speed on the AnimationState looked up by name, then
                    // cross-fades in.
                    FixAnimationSpeed(owner.animation, message.clipnames[0], message.speed);
                    owner.CrossFade(message.clipnames[0], 0.1f, PlayMode.StopSameLayer);
                }
                else
                {
                    //1.1.2 多动作动作衔接
                    int index = 0;
                    // The first clip uses PlayNow to cut in at once, and the rest use
                    // CompleteOthers so each starts when the one before finishes; speed is set on
                    // the state CrossFadeQueued returns, because the queued entry is a separate
                    // AnimationState from the one looked up by name.
                    AnimationState state = owner.CrossFadeQueued(message.clipnames[index], 0.1f, QueueMode.PlayNow, PlayMode.StopSameLayer);
                    FixAnimationSpeed(state, message.speed);
                    ++index;

                    for (; index < len; ++index)
                    {
                        state = owner.CrossFadeQueued(message.clipnames[index], 0.1f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
                        FixAnimationSpeed(state, message.speed);
                    }
                }
            }
        }

	
		public override void execute(Agent owner)
		{
            //1.技能播放完毕
			if (owner.SpellTime <= Time.realtimeSinceStartup)
			{
                owner.CastingType = SpellCastingType.INVALID;

                StateMessageIdle message = new StateMessageIdle();
                message.id = StateMessageID.idle;
                message.clipname = AnimationName.GetAnimationName("idle");
                owner.fsmMessage = message;
                owner.fsmMachine.change_state(agent_idle.instance);
			}

            if (owner.ADOController.Moving && ADOState.Idle != owner.ADOController.CurrentState)
            {
                // Keeps dummyTransform current while the agent moves during a cast, so agent_move
                // computes its direction from a fresh point if it takes over.
                owner.dummyTransform.position = owner.ADOController.Position;
            }
        }
	
		public override void exit(Agent owner)
		{
		}
		
		public override  bool on_message(Agent owner,FSMMessage msg)
		{
			switch(msg.id)
			{
			case StateMessageID.idle:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_idle.instance);
                return true;
			case StateMessageID.free:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_free.instance);
                return true;
			case StateMessageID.move:
                return OnMove(owner, msg);
			case StateMessageID.skill:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(instance);
                return true;
			case StateMessageID.buff:
                return OnBuff(owner, msg);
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

        #region FixAnimationSpeed
        private void FixAnimationSpeed(Animation animation, string clipname, float speed)
        {
            // A missing Animation, an empty name or an unknown clip leaves every speed unchanged.
            if (null != animation && !string.IsNullOrEmpty(clipname) && null != animation[clipname])
            {
                animation[clipname].speed = speed;
            }
        }

        private void FixAnimationSpeed(AnimationState animationState, float speed)
        {
            if (null != animationState)
            {
                animationState.speed = speed;
            }
        } 
        #endregion

        private void HideWeapon(Agent owner, float hide, float show, float speed)
        {
            // A zero speed would divide by zero, and a show time before the hide time would give a
            // negative duration, so both cases skip hiding. Example: hide 0.4, show 1.0 and speed
            // 2 hide the weapon after 0.2 s for 0.3 s.
            if (Mathf.Approximately(speed, 0.0f) || show < hide)
            {
                return;
            }
            owner.Weapon.Hide(hide / speed, ((show - hide) / speed));
        }

        private bool OnMove(Agent owner, FSMMessage msg)
        {
            // The response to movement input depends on how the running spell is cast.
            switch (owner.CastingType)
            {
            case SpellCastingType.INVALID:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_move.instance);
                return true;
            case SpellCastingType.IMMOVABLE:
                // With CastingTime 20.3 and BackswingTime 20.8, a move at 20.1 cancels the cast,
                // one at 20.5 is swallowed but still reported handled, and one at 21.0 leaves for
                // agent_move.
                if (Time.realtimeSinceStartup < owner.CastingTime)
                {
                    owner.CastingTime = float.PositiveInfinity;
                    owner.fsmMessage = msg;
                    owner.fsmMachine.change_state(agent_move.instance);
                }
                else if (owner.BackswingTime < Time.realtimeSinceStartup)
                {
                    owner.BackswingTime = float.NegativeInfinity;
                    owner.fsmMessage = msg;
                    owner.fsmMachine.change_state(agent_move.instance);
                }
                return true;
            case SpellCastingType.REMOVABLE:
                // The agent stays in the skill state with its clip while the controller's path is
                // replaced, so it moves as it casts; a failed leg returns false and keeps the old
                // path.
                if (null != msg)
                {
                    StateMessageMove toMessage = (StateMessageMove)msg;

                    List<Vector3> path = new List<Vector3>();
                    if (toMessage.findpath)
                    {
                        for (int i = 0; i < toMessage.destination.Count; ++i)
                        {
                            if (0 == i)
                            {
                                if (!owner.PathFinder.find(owner.transform.position, toMessage.destination[i], path))
                                {
                                    Debuger.Log("can not find path!");
                                    return false;
                                }
                            }
                            else
                            {
                                if (!owner.PathFinder.find(toMessage.destination[i - 1], toMessage.destination[i], path))
                                {
                                    Debuger.Log("can not find path!");
                                    return false;
                                }
                            }
                        }
                    }
                    else if (toMessage.destination.Count > 0)
                    {
                        path.Add(toMessage.destination[0]);
                    }

                    if (path.Count > 0)
                    {
                        owner.ADOController.Path = path;
                    }
                }
                return true;
            case SpellCastingType.CONTINUOUS:
                owner.fsmMessage = msg;
                // Movement input ends a continuous spell in favour of agent_move.
                owner.fsmMachine.change_state(agent_move.instance);
                return true;
            default:
                return false;
            }
        }

        private bool OnBuff(Agent owner, FSMMessage msg)
        {
            // The buff message is stored here even when the switch is then refused, so after a
            // refused stun or freeze owner.fsmMessage holds the buff message while the skill goes
            // on.
            owner.fsmMessage = msg;

            StateMessageBuff message = (StateMessageBuff)owner.fsmMessage;
            switch (message.buffType)
            {
            //1.眩晕
            case BuffType.STUN:
                if (owner.StateImmunity <= 0)
                {
                    // A continuous cast is first cross-faded to idle so its clip does not go on in
                    // agent_buff; stun and freeze are refused while StateImmunity is above zero.
                    if (SpellCastingType.CONTINUOUS == owner.CastingType)
                    {
                        owner.CrossFade(AnimationName.GetAnimationName("idle"), 0.1f, PlayMode.StopSameLayer);
                    }
                    owner.fsmMessage = msg;
                    owner.fsmMachine.change_state(agent_buff.instance);
                    return true;
                }
                return false;
            //2.冰冻
            case BuffType.FREEZE:
                if (owner.StateImmunity <= 0)
                {
                    if (SpellCastingType.CONTINUOUS == owner.CastingType)
                    {
                        owner.CrossFade(AnimationName.GetAnimationName("idle"), 0.1f, PlayMode.StopSameLayer);
                    }
                    owner.fsmMessage = msg;
                    owner.fsmMachine.change_state(agent_buff.instance);
                    return true;
                }
                return false;
            //3.击退
            case BuffType.BEATOFF:
                if (SpellCastingType.CONTINUOUS == owner.CastingType)
                {
                    owner.CrossFade(AnimationName.GetAnimationName("idle"), 0.1f, PlayMode.StopSameLayer);
                }
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_buff.instance);
                return true;
            //4.沉默
            case BuffType.SILENCE:
                if (SpellCastingType.CONTINUOUS == owner.CastingType)
                {
                    owner.CrossFade(AnimationName.GetAnimationName("idle"), 0.1f, PlayMode.StopSameLayer);
                }
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_buff.instance);
                return true;
            //5.嘲讽
            case BuffType.TAUNT:
                if (SpellCastingType.CONTINUOUS == owner.CastingType)
                {
                    owner.CrossFade(AnimationName.GetAnimationName("idle"), 0.1f, PlayMode.StopSameLayer);
                }
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_buff.instance);
                return true;
            default:
                return false;
            }
        }
	}
}
