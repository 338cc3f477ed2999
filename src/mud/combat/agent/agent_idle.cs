/*
 * Resting state for an agent. enter snaps dummyTransform to the ADOController position and
 * cross-fades to the clip named in the StateMessageIdle. execute watches the controller and
 * switches to agent_move when it reports ADOState.Move, so movement started outside the FSM still
 * gets the run animation. Free, move, skill, buff and dead messages replace this state; idle and
 * corpse requests are refused.
 */
using UnityEngine;
using System.Collections.Generic;
using mud.combat;
using mud.combat.buff;
using mud.utility.fsm;
using mud.combat.attribute;

namespace mud.combat.agent 
{
	public class agent_idle : FSMState<Agent>
	{
		public agent_idle()
		{
		}
		
		public static agent_idle instance = new agent_idle();

		public override void enter(Agent owner)
		{
            if (null != owner.fsmMessage)
            {
                // Syncing dummyTransform here gives agent_move an up-to-date previous position, so
                // the first direction it computes starts from the right point.
                owner.dummyTransform.position = owner.ADOController.Position;

                StateMessageIdle message = (StateMessageIdle)owner.fsmMessage;
                owner.CrossFade(message.clipname, 0.3f, PlayMode.StopSameLayer);
            }
		}

        public override void execute(Agent owner)
        {
            // 播放移动动作
            if (owner.ADOController.CurrentState == ADOState.Move)
            {
                StateMessageMove message = new StateMessageMove();
                message.id = StateMessageID.move;
                // An empty destination list without path finding makes agent_move.enter keep the
                // controller's current path and apply only the run clip.
                message.destination = new List<Vector3>();
                message.clipname = AnimationName.GetAnimationName("move");
                message.findpath = false;
                owner.fsmMessage = message;
                owner.fsmMachine.change_state(agent_move.instance);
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
