/*
 * Moves the owner, not Agent, through a blink. It turns toward Position and plays a cast clip,
 * teleports there, plays the skill clip, turns by backwardAngle, then teleports back to the
 * owner's dummyTransform. Each phase plays a clip, sets a new timeout from its configured time and
 * returns to UPDATE. When that timeout passes, UPDATE switches to TRIGGER and the phase named by
 * blinkState runs. After the last phase sets triggered, the following TRIGGER ends the buff. The
 * owner's Blink counter is raised in the first phase and lowered in OnEnd only if it was raised.
 */
using System;
using UnityEngine;
using mud.combat.agent;
using mud.combat.skill;

namespace mud.combat.buff {
	public class BlinkBuff : IBuff {

		private BuffState						buffState;

		// 配置
		private float							delay;
		private float							forwardCast;
		private float							forwardEnd;
		private float							skill;
		private float							backwardCast;
		private float							backwardEnd;
		private string							forwardCastClip;
		private string							forwardEndClip;
		private string							skillClip;
		private string							backwardCastClip;
		private string							backwardEndClip;
		private float							backwardAngle;
		private int								interruptTypes;

		private IAgent							owner;
		private IAgent							agent;
		private Vector3							position;
		private int								level;

		// 作用对象
		private Transform						transform;
		private Transform						dummyTransform;

		// 作用中数据
		private BlinkState						blinkState;
		private bool							triggered;
		private bool							blinking;
		private float							timeout;
		/// <summary>
		/// Facing shared across phases: set toward the target at forward cast, rotated at backward
		/// cast, and pointed at the dummy at backward end.
		/// </summary>
		private Vector3							direction;

		public BlinkBuff(IBuffConfig config) {
			BlinkBuffConfig c = (BlinkBuffConfig)config;

			buffType							= BuffType.BLINK;

			buffState							= BuffState.START;

			buffID								= c.buffID;

			delay								= c.delay;
			forwardCast							= c.forwardCast;
			forwardEnd							= c.forwardEnd;
			skill								= c.skill;
			backwardCast						= c.backwardCast;
			backwardEnd							= c.backwardEnd;
			forwardCastClip						= c.forwardCastClip;
			forwardEndClip						= c.forwardEndClip;
			skillClip							= c.skillClip;
			backwardCastClip					= c.backwardCastClip;
			backwardEndClip						= c.backwardEndClip;
			backwardAngle						= c.backwardAngle;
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
			// Owner must be set before the first Excute, since its transforms are read here; the
			// first TRIGGER after the delay runs ForwardCast.
			timeout = delay + Time.realtimeSinceStartup;
			triggered = false;
			transform = owner.transform;
			dummyTransform = owner.dummyTransform;
			ChangeState(BuffState.UPDATE);
			ChangeBlinkState(BlinkState.FORWARDCAST);
			return false;
		}
		private bool OnUpdate() {
			// 等待时间过了，进入下一阶段
			if (timeout <= Time.realtimeSinceStartup) {
				ChangeState(BuffState.TRIGGER);
			}
			// 后摇结束阶段平滑转身
			if (blinkState == BlinkState.BACKWARDEND && direction != Vector3.zero) {
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * GameDefine.hero_rotate_speed);
			}
			return false;
		}
		private bool OnTrigger() {
			if (!triggered) {
				// Every phase returns false, so the buff stays; only an INVALID or unknown
				// blinkState makes Excute report it finished.
				return Blink();
			} else {
				ChangeState(BuffState.END);
			}
			return false;
		}
		private bool OnEnd() {
			if (blinking) {
				// Paired with the increment in ForwardCast; an end before that phase has run skips
				// this, as blinking is still false.
				blinking = false;
				owner.Blink --;
			}
			return true;
		}

		// 闪现阶段
		private bool Blink() {
			switch (blinkState) {
				case BlinkState.INVALID:
					return true;
				case BlinkState.FORWARDCAST:
					return ForwardCast();
				case BlinkState.FORWARDEND:
					return ForwardEnd();
				case BlinkState.SKILL:
					return Skill();
				case BlinkState.BACKWARDCAST:
					return BackwardCast();
				case BlinkState.BACKWARDEND:
					return BackwardEnd();
				default:
					break;
			}
			return true;
		}
		// 改变闪现状态
		private void ChangeBlinkState(BlinkState state) {
			blinkState = state;
		}
		// 开始提前摇
		private bool ForwardCast() {
			owner.Blink ++;
			blinking = true;
			// direction is fixed here and reused by ForwardEnd, so the teleport keeps the facing
			// chosen at cast start.
			direction = position - transform.position;
			direction.y = 0.0f;
			direction.Normalize();
			transform.rotation = Quaternion.LookRotation(direction);
			owner.CrossFade(forwardCastClip, 0.1f, PlayMode.StopSameLayer);
			timeout = forwardCast + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			ChangeBlinkState(BlinkState.FORWARDEND);
			return false;
		}
		// 提前位移已经结束
		private bool ForwardEnd() {
			transform.rotation = Quaternion.LookRotation(direction);
			owner.CrossFade(forwardEndClip, 0.1f, PlayMode.StopSameLayer);
			// The teleport to Position happens only after forwardCast seconds of the cast clip.
			transform.position = position;
			timeout = forwardEnd + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			ChangeBlinkState(BlinkState.SKILL);
			return false;
		}
		// 播放技能动作
		private bool Skill() {
			owner.CrossFade(skillClip, 0.1f, PlayMode.StopSameLayer);
			timeout = skill + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			ChangeBlinkState(BlinkState.BACKWARDCAST);
			return false;
		}
		// 开始后摇
		private bool BackwardCast() {
			// Rotates the current forward about the vertical axis; e.g. backwardAngle 180 makes
			// the target facing the reverse of where the owner looks, and OnUpdate turns toward it
			// during the wait.
			direction = Quaternion.Euler(0.0f, backwardAngle, 0.0f) * transform.forward ;
			owner.CrossFade(backwardCastClip, 0.1f, PlayMode.StopSameLayer);
			timeout = backwardCast + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			ChangeBlinkState(BlinkState.BACKWARDEND);
			return false;
		}
		// 后摇位移已经结束
		private bool BackwardEnd() {
			direction = dummyTransform.position - transform.position;
			direction.y = 0.0f;
			direction.Normalize();
			transform.rotation = Quaternion.LookRotation(direction);
			owner.CrossFade(backwardEndClip, 0.1f, PlayMode.StopSameLayer);
			// Returns the owner to dummyTransform's position as it is now, not as it was at start.
			transform.position = dummyTransform.position;
			timeout = backwardEnd + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			// From here the next TRIGGER, after backwardEnd seconds, goes to END. With delay 0.2
			// and all five phase times 0.3, the owner teleports back at about 1.4 s and the buff
			// ends at about 1.7 s, plus one tick per step.
			triggered = true;
			return false;
		}

	}

}
