/*
 * Blinds the target agent for a set time after a delay, by raising its Blind counter and lowering
 * it again at the end. TRIGGER is entered twice: the first time it raises the counter and restarts
 * the UPDATE wait with duration, the second time it moves to END. For example, started at t = 10
 * with delay 0.5 and duration 3, the counter rises on the first tick at or after 10.5. The buff
 * reaches END on the first tick at or after 13.5 and is removed one tick later. Death, debuff,
 * mission complete and matching interrupts jump to END at any time.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.skill;

namespace mud.combat.buff {
	public class BlindBuff : IBuff {

		private BuffState						buffState;

		// 配置
		private float							delay;
		private float							duration;
		private int								interruptTypes;

		private IAgent							owner;
		private IAgent							agent;
		private Vector3							position;
		private int								level;
		/// <summary>
		/// Tells the first TRIGGER (start blinding) from the second (finish), and whether OnEnd
		/// must lower the counter.
		/// </summary>
		private bool							triggered;
		private float							timeout;

		public BlindBuff(IBuffConfig config) {
			BlindBuffConfig c = (BlindBuffConfig)config;

			buffType							= BuffType.BLIND;

			buffState							= BuffState.START;

			buffID								= c.buffID;

			delay								= c.delay;
			duration							= c.duration;
			interruptTypes						= c.interruptTypes;

			owner								= null;
			agent								= null;

			position							= Vector3.zero;
			level								= 0;

			triggered							= false;
			timeout								= 0.0f;
		}

		// 拥有者
		public override IAgent Owner {
			get { return owner; }
			set { owner = value; }
		}
		// buff的中心
		public override IAgent Agent {
			get { return this.agent; }
			set { this.agent = value; }
		}
		// 目标位置
		public override Vector3 Position {
			get { return position; }
			set { position = value; }
		}
		// 技能等级
		public override int Level {
			get { return level; }
			set { level = value; }
		}

		public override bool Excute() {
			switch (buffState) {
				case BuffState.INVALID:
					return true;
				case BuffState.START:
					return OnStart();
				case BuffState.UPDATE:
					return OnUpdate();
				case BuffState.TRIGGER:
					return OnTrigger();
				case BuffState.END:
					return OnEnd();
				default:
					break;
			}
			return true;
		}

		public override void OnEvent(IEvent e) {
			EventType eventType = e.eventType;
			switch (eventType) {
				case EventType.DEAD:
					OnDead(e);
					break;
				case EventType.DEBUFF:
					OnDebuff(e);
					break;
				case EventType.INTERRUPT:
					OnInterrupt(e);
					break;
				case EventType.MISSIONCOMPLETE:
					OnMissionComplete(e);
					break;
				default:
					break;
			}
		}

		// 死亡
		private void OnDead(IEvent e) {
			ChangeState(BuffState.END);
		}

		// Debuff
		private void OnDebuff(IEvent e) {
			ChangeState(BuffState.END);
		}
		// 打断
		private void OnInterrupt(IEvent e) {
			InterruptEvent o = (InterruptEvent)e;
			if (CombatUtility.CheckInterruptType(interruptTypes, (int)o.interruptType)) {
				ChangeState(BuffState.END);
			}
		}
		// 任务结束
		private void OnMissionComplete(IEvent e) {
			ChangeState(BuffState.END);
		}

		// 改变buff状态
		private void ChangeState(BuffState state) {
			buffState = state;
		}

		// 刚开始
		private bool OnStart() {
			// timeout is reused: first as the delay deadline, then as the blind deadline.
			timeout = delay + Time.realtimeSinceStartup;
			triggered = false;
			ChangeState(BuffState.UPDATE);
			return false;
		}
		private bool OnUpdate() {
			if (timeout <= Time.realtimeSinceStartup) {
				ChangeState(BuffState.TRIGGER);
			}
			return false;
		}
		private bool OnTrigger() {
			if (!triggered) {
				triggered = true;
				// Back to UPDATE with a new deadline; when it expires, TRIGGER finds triggered set
				// and ends.
				timeout = duration + Time.realtimeSinceStartup;
				ChangeState(BuffState.UPDATE);
				this.agent.Blind++;
			} else {
				ChangeState(BuffState.END);
			}
			return false;
		}
		private bool OnEnd() {
			// Lowered only if raised, so ending during the delay leaves Blind unchanged.
			if (triggered) {
				this.agent.Blind--;
			}
			return true;
		}

	}

}
