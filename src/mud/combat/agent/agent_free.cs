/*
 * Holds an agent inactive until a stored realtime deadline, then returns it to idle. enter copies
 * StateMessageFree.time into FreeTime as an absolute realtimeSinceStartup value, not a duration,
 * and execute compares the clock against it. Move, skill, buff and dead messages end the wait
 * early.
 */
using UnityEngine;
using mud.combat;
using mud.utility.fsm;

namespace mud.combat.agent 
{
	public class agent_free : FSMState<Agent>
	{
		public agent_free()
		{
		}
		
		public static agent_free instance = new agent_free();

		public override void enter(Agent owner)
		{
            if (null != owner.fsmMessage)
            {
                StateMessageFree message = (StateMessageFree)owner.fsmMessage;

                // Callers must pass an absolute time; agent_corpse passes 99999 to keep the agent
                // here for a very long time.
                owner.FreeTime = message.time;
            }
		}
		
		public override void execute(Agent owner)
		{
            if (owner.FreeTime < Time.realtimeSinceStartup)
            {
                StateMessageIdle message = new StateMessageIdle();
                message.id = StateMessageID.idle;
                message.clipname = AnimationName.GetAnimationName("idle");
                owner.fsmMessage = message;
                owner.fsmMachine.change_state(agent_idle.instance);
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
				// Idle is reported as handled but causes no state change, so the agent keeps
				// waiting for FreeTime.
				return true;
			case StateMessageID.free:
				return false;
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
