/*
 * Shakes the camera once after a delay, using cameraShakeID, if the owner's position is visible.
 * The first TRIGGER moves straight to END, so the buff lives for the delay plus two ticks. Debuff,
 * mission complete and matching interrupts end it before the shake, but the owner's death does
 * not, since OnDead changes nothing.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.skill;
using mud.camera;
using mud.utility;

namespace mud.combat.buff {
	public class CameraShakeBuff : IBuff {

		private BuffState						buffState;

		// 配置
		private float							delay;
		private int								cameraShakeID;
		private int								interruptTypes;

		private float							timeout;
		private IAgent							owner;
		private IAgent							agent;
		private Vector3							position;
		private int								level;

		public CameraShakeBuff(IBuffConfig config) {
			CameraShakeBuffConfig c = (CameraShakeBuffConfig)config;

			buffType							= BuffType.CAMERASHAKE;

			buffState							= BuffState.START;

			buffID								= c.buffID;

			delay								= c.delay;
			cameraShakeID						= c.cameraShakeID;
			interruptTypes						= c.interruptTypes;

			timeout								= 0.0f;
			owner								= null;
			agent								= null;

			position							= Vector3.zero;
			level								= 0;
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
			timeout = delay + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			return false;
		}
		// 更新
		private bool OnUpdate() {
			if (timeout <= Time.realtimeSinceStartup) {
				ChangeState(BuffState.TRIGGER);
			}
			return false;
		}
		// 触发
		private bool OnTrigger() {
			// State is set to END first, so the next Excute removes the buff whatever the
			// visibility check decides; a hidden owner gets no shake at all.
			ChangeState(BuffState.END);
			// 抖动
			if (CommonUtility.Visible(owner.Position)) {
				CameraShakeController.CameraShake(cameraShakeID);
			}
			return false;
		}
		// 结束
		private bool OnEnd() {
			// Nothing to undo; returning true lets the manager remove the buff.
			return true;
		}

	}

}
