/*
 * Carries a dead agent's body from death to removal. enter turns the StateMessageCorpse into
 * absolute realtime deadlines: a waiting delay, then a disappearance window. execute waits out the
 * delay; on its first pass after that it raises a CorpseEvent, and for the rest of the window it
 * hides the mesh or sinks the body. When the window ends it removes the agent from CombatManager
 * and parks it in agent_free. Every message is refused, so nothing interrupts this sequence.
 */
using UnityEngine;
using mud.combat;
using mud.utility.fsm;

namespace mud.combat.agent 
{
	public class agent_corpse : FSMState<Agent>
	{
		public agent_corpse()
		{
		}
		
		public static agent_corpse instance = new agent_corpse();
	
		public override void enter(Agent owner)
		{
            if (null != owner.fsmMessage)
            {
                StateMessageCorpse message = (StateMessageCorpse)owner.fsmMessage;
                owner.CorpseType = message.type;
                owner.CorpseDelay = message.delay + Time.realtimeSinceStartup;
                // CorpseTime counts from the end of the delay: the values agent_dead sends (delay
                // 0.5, time 7) entered at realtime 10 give CorpseDelay 10.5 and CorpseTime 17.5.
                owner.CorpseTime = message.time + owner.CorpseDelay;
                owner.CorpseSpeed = message.speed;
            }
		}
		
		public override void execute(Agent owner)
		{
            float curtime = Time.realtimeSinceStartup;

            #region 延迟消失	
            if (owner.CorpseDelay >= curtime)
            {
                return;
            }
            #endregion


            #region 隐藏尸体			
            if (owner.CorpseTime >= curtime)
            {
                //隐藏
                if (!owner.Corpse)
                {
                    owner.Corpse = true;

                    #region 发送尸体事件
                    CorpseEvent _event = new CorpseEvent();
                    _event.eventType = EventType.CORPSE;
                    _event.broadcastType = BroadcastType.P2P;
                    owner.OnEvent(_event);
                    #endregion
                }

                // Type 0 hides the mesh, type 1 moves the body down by CorpseSpeed units per
                // second, and any other value changes nothing visible.
                if (0 == owner.CorpseType)
                {
                    owner.meshRenderer.enabled = false;
                }
                else if (1 == owner.CorpseType)//凋零
                {
                    owner.transform.position += Vector3.down * owner.CorpseSpeed * Time.deltaTime;
                }
            }
            else//清除阶段
            {
                CombatManager.RemoveAgent(owner.Key);

                StateMessageFree stateMessage = new StateMessageFree();
                stateMessage.id = StateMessageID.free;
                // agent_free compares this value directly with realtimeSinceStartup, so the agent
                // stays free until the clock passes 99999 seconds.
                stateMessage.time = 99999f;
                owner.fsmMessage = stateMessage;
                owner.fsmMachine.change_state(agent_free.instance);
            }
            #endregion
		}
		
		public override void exit(Agent owner)
		{
		}
		
		public override  bool on_message(Agent owner,FSMMessage msg)
		{
			switch(msg.id)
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
