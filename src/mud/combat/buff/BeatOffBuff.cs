/*
 * Pushes the target agent away from the owner. After a configured delay it stops the agent's
 * ADOController, turns off its AI and moves it each tick toward a point fixed at start, a set
 * distance out along the horizontal line from owner to agent. The manager calls Excute once per
 * tick; it dispatches on buffState and returns true only when the buff should be dropped (INVALID
 * or END). DEAD, DEBUFF, MISSIONCOMPLETE and interrupts matching interruptTypes force END from any
 * state, and OnEnd undoes only what was already done: the BeatOff count and the AI switch.
 */
using System;
using UnityEngine;
using mud.combat.agent;
using mud.combat.skill;

namespace mud.combat.buff {
	public class BeatOffBuff : IBuff {

		private BuffState							buffState;

		// 配置
		private float								delay;
		private float								speed;
		/// <summary>
		/// Push length, speed × time from the config; e.g. speed 6 and time 0.5 give 3. The time
		/// itself isn't kept.
		/// </summary>
		private float								distance;
		private int									interruptTypes;

		// 作用中
		private float								timeout;
		/// <summary>
		/// Also shows whether the push phase began: it stays 0 until the delay ends, and OnEnd uses
		/// that to tell whether the AI was turned off.
		/// </summary>
		private float								lastFrameTime;
		private float								deltaTime;
		private Vector3								destination;
		/// <summary>
		/// Guards the BeatOff increment so it happens once and is undone only if it happened;
		/// starts false by field default.
		/// </summary>
		private bool								triggered;

		private IAgent								owner;
		private IAgent								agent;
		private Vector3								position;
		private int									level;

		public BeatOffBuff(IBuffConfig config) {
			BeatOffBuffConfig c = (BeatOffBuffConfig)config;

			buffType						= BuffType.BEATOFF;

			buffState						= BuffState.START;

			buffID							= c.buffID;

			delay							= c.delay;
			speed							= c.speed;
			distance						= c.speed * c.time;
			interruptTypes					= c.interruptTypes;

			timeout							= 0.0f;
			deltaTime						= 0.0f;
			lastFrameTime					= 0.0f;
			destination						= Vector3.zero;

			owner							= null;
			agent							= null;

			position						= Vector3.zero;
			level							= 0;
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
			// Both agents are needed for the direction; INVALID makes the next Excute return true,
			// so the manager removes the buff with nothing to undo.
			if (owner == null || this.agent == null) {
				ChangeState(BuffState.INVALID);
				return false;
			}
			timeout = delay + Time.realtimeSinceStartup;
			lastFrameTime = 0.0f;
			deltaTime = 0.0f;
			// Direction is taken once and flattened to the horizontal plane, so the push stays
			// level and later owner movement doesn't steer it.
			Vector3 direction = this.agent.Position - owner.Position;
			direction.y = 0.0f;
			direction.Normalize();
			// The end point is resolved once by the agent's PathFinder; every later tick moves
			// toward this same point.
			destination = this.agent.PathFinder.FixedPosition(this.agent.Position, direction, distance);
			ChangeState(BuffState.UPDATE);
			return false;
		}
		private bool OnUpdate() {
			// 延迟时间过了，开始强制位移
			if (timeout <= Time.realtimeSinceStartup) {
				// On entering TRIGGER, lastFrameTime is set so the first push tick measures time
				// from now rather than from startup; it also becomes nonzero just as the AI is
				// turned off.
				ChangeState(BuffState.TRIGGER);
				lastFrameTime = Time.realtimeSinceStartup;
				deltaTime = 0.0f;
				this.agent.ADOController.Stop();
				this.agent.AIController.bEnableAi = false;
			}
			return false;
		}
		private bool OnTrigger() {
			if (!triggered) {
				triggered = true;
				this.agent.BeatOff++;
			}
			// lastFrameTime is advanced every tick, so this is the time per frame.
			deltaTime = (Time.realtimeSinceStartup - lastFrameTime);
			lastFrameTime = Time.realtimeSinceStartup;
			// When Move returns true, the ADOController is synced to where the agent ended up and
			// the buff ends; otherwise the agent moves again next tick at speed over deltaTime.
			if (this.agent.Move(destination, deltaTime, speed, false)) {
				this.agent.ADOController.Position = this.agent.Position;
				ChangeState(BuffState.END);
			}
			return false;
		}
		private bool OnEnd() {
			if (triggered) {
				this.agent.BeatOff--;
			}
			// lastFrameTime is nonzero only after the delay ran out, so ending during the delay
			// leaves the AI as it was.
			if (lastFrameTime > 0.0f) {
				this.agent.AIController.bEnableAi = true;
			}
			return true;
		}

	}

}
