/*
 * Runs an agent along a path. enter builds the route from the StateMessageMove: with findpath it
 * chains PathFinder.find calls from the agent's position through every destination; otherwise it
 * takes the first destination as the single waypoint. A non-empty route then goes to
 * ADOController.Path. execute turns the model toward the controller's motion, using dummyTransform
 * as the previous position, and falls back to agent_idle when the controller stops. A new move
 * message re-routes without leaving the state.
 */
using UnityEngine;
using System.Collections.Generic;
using mud.combat;
using mud.combat.buff;
using mud.utility.fsm;
using mud.combat.attribute;

namespace mud.combat.agent 
{
	public class agent_move : FSMState<Agent>
	{
		public agent_move()
		{
		}
		
		public static agent_move instance = new agent_move();
	
		public override void enter(Agent owner)
		{
            if (null != owner.fsmMessage)
            {
                StateMessageMove message = (StateMessageMove)owner.fsmMessage;

                // One list goes to every find call, and it reaches the controller only after all
                // legs succeed.
                List<Vector3> path = new List<Vector3>();
                if (message.findpath)
                {
                    for (int i = 0; i < message.destination.Count; ++i)
                    {
                        if (0 == i)
                        {
                            // A failed leg ends enter before the path or clip is set, so the
                            // controller keeps its previous path and execute decides when to go
                            // idle.
                            if (!owner.PathFinder.find(owner.transform.position, message.destination[i], path))
                            {
                                Debuger.Log("can not find path!");
                                return;
                            }
                        }
                        else
                        {
                            if (!owner.PathFinder.find(message.destination[i - 1], message.destination[i], path))
                            {
                                Debuger.Log("can not find path!");
                                return;
                            }
                        }
                    }
                }
                else if (message.destination.Count > 0)
                {
                    // Without path finding, any destinations after the first are ignored.
                    path.Add(message.destination[0]);
                }

                if (path.Count > 0)
                {
                    owner.ADOController.Path = path;
                }

                if (!string.IsNullOrEmpty(message.clipname))
                {
                    owner.CrossFade(message.clipname, 0.3f, PlayMode.StopSameLayer);
                }
            }
		}
	
		public override void execute(Agent owner)
		{
            // The direction is the controller's displacement since the previous execute; y is
            // zeroed before Normalize so slopes do not tilt the model.
            Vector3 direction = owner.ADOController.Position - owner.dummyTransform.position;
            direction.y = 0f;
            direction.Normalize();
            owner.dummyTransform.position = owner.ADOController.Position;
            // A zero vector means no horizontal motion, and the model keeps its heading.
            if (direction != Vector3.zero)
            {
                // The factor Time.deltaTime * hero_rotate_speed turns the model part of the way on
                // each call; since Lerp clamps it, a factor of 1 or more snaps straight to the
                // target.
                owner.transform.rotation = Quaternion.Lerp(owner.transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * GameDefine.hero_rotate_speed);
            }

            //缓慢移动&Idle
            if (!owner.ADOController.Moving || ADOState.Idle == owner.ADOController.CurrentState)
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
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_idle.instance);
                return true;
			case StateMessageID.free:
                owner.fsmMessage = msg;
                owner.fsmMachine.change_state(agent_free.instance);
                return true;
			case StateMessageID.move:
                // Move is handled in place: the message is stored and the path replaced, but enter
                // does not run again, so the current clip keeps playing.
                owner.fsmMessage = msg;
                if (null != owner.fsmMessage)
                {
                    StateMessageMove message = (StateMessageMove)owner.fsmMessage;

                    List<Vector3> path = new List<Vector3>();
                    if (message.findpath)
                    {
                        for (int i = 0; i < message.destination.Count; ++i)
                        {
                            if (0 == i)
                            {
                                if (!owner.PathFinder.find(owner.transform.position, message.destination[i], path))
                                {
                                    Debuger.Log("can not find path!");
                                    // The message still counts as handled, and the old path stays
                                    // in the controller.
                                    return true;
                                }
                            }
                            else
                            {
                                if (!owner.PathFinder.find(message.destination[i - 1], message.destination[i], path))
                                {
                                    Debuger.Log("can not find path!");
                                    return true;
                                }
                            }
                        }
                    }
                    else if (message.destination.Count > 0 && message.destination[0] != Vector3.zero)
                    {
                        path.Add(message.destination[0]);
                    }

                    if (path.Count > 0)
                    {
                        owner.ADOController.Path = path;
                    }
                }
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
			// Corpse and unknown ids are refused.
			default:
				return false;
			}
		}
	}
}
