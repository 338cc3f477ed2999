/*
 * Plays the death clip and decides what follows it. enter stores in DeadTime when the death ends:
 * three seconds after entry for an agent whose Reincarnate is set, otherwise the clip length. Once
 * execute sees that time pass, a reincarnating agent gets HP back and goes to agent_buff with a
 * REINCARNATION message, and any other agent goes to agent_corpse with fixed sinking parameters.
 * All messages are refused while in this state.
 */
using UnityEngine;
using mud.combat;
using mud.combat.buff;
using mud.utility.fsm;
using mud.combat.attribute;

namespace mud.combat.agent 
{
	public class agent_dead : FSMState<Agent>
	{
		public agent_dead()
		{
		}
		
		public static agent_dead instance = new agent_dead();
	
		public override void enter(Agent owner)
		{
            if (null != owner.fsmMessage)
            {
                StateMessageDead message = (StateMessageDead)owner.fsmMessage;

                owner.DeadTime = Time.realtimeSinceStartup;

                //重生
                if (owner.Reincarnate != 0)
                {
                    // Example: a death at realtime 50 with Reincarnate nonzero gives DeadTime 53,
                    // whatever the clip length.
                    owner.DeadTime += 3.0f;
                }
                else if (!string.IsNullOrEmpty(message.clipname) && null != owner.animation && null != owner.animation[message.clipname])
                {
                    // If the clip name is empty or unknown, DeadTime stays at the entry time and
                    // execute moves on as soon as the clock advances.
                    owner.DeadTime += owner.animation[message.clipname].length;
                }

                owner.CrossFade(message.clipname, 0.1f, PlayMode.StopSameLayer);
            }
		}
	
		public override void execute(Agent owner)
		{
            //动画播放完毕
			if (owner.DeadTime < Time.realtimeSinceStartup)
			{
                //重生(玩家)
                if (owner.Reincarnate != 0)
                {
                    // HP returns as a fraction of max HP: ReincarnateHPPercent 0.5 with an MHP
                    // total of 1000 gives 500. The percent is zeroed later, in agent_buff.
                    owner.Attributes.HP = owner.Attributes.MHP.Total * owner.ReincarnateHPPercent;
                    owner.Dead = false;

                    StateMessageBuff buffMessage = new StateMessageBuff();
                    buffMessage.id = StateMessageID.buff;
                    buffMessage.buffType = BuffType.REINCARNATION;
                    owner.fsmMessage = buffMessage;
                    owner.fsmMachine.change_state(agent_buff.instance);
                }
                else
                {
                    StateMessageCorpse corpseMessage = new StateMessageCorpse();
                    corpseMessage.id = StateMessageID.corpse;
                    // Type 1 sinks the body at 1 unit per second for 7 seconds after a 0.5 second
                    // pause; agent_corpse applies these values.
                    corpseMessage.type = 1;
                    corpseMessage.delay = 0.5f;
                    corpseMessage.time = 7.0f;
                    corpseMessage.speed = 1.0f;
                    owner.fsmMessage = corpseMessage;
                    owner.fsmMachine.change_state(agent_corpse.instance);
                }
			}
		}
		
		public override void exit(Agent owner)
		{
		}

		public override  bool on_message(Agent owner,FSMMessage msg)
		{
            switch (msg.id)
			{
			case StateMessageID.idle:
				return false;
			case StateMessageID.free:
                return false;
			case StateMessageID.move:
				return false;
			case StateMessageID.skill:
                return false;
			case StateMessageID.buff:
                return false;
			case StateMessageID.dead:
                return false;
			case StateMessageID.corpse:
				return false;
			default:
				return false;
			}
		}
	}

}
