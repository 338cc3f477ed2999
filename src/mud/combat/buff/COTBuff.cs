/*
 * Changes one attribute of the target agent for a time. After the delay it applies a modifier
 * through the agent's Attributes; when the buff ends, it passes the same modifier type, attribute
 * and value again with the flag set to true to take the change back. The modifier is built at
 * start from modifierID and level, so Level must be set before the first Excute. TRIGGER runs
 * twice: first it applies the change and restarts the wait with duration, then it moves to END.
 * Events end the buff early, and OnEnd reverts only if the change was applied.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.skill;
using mud.combat.modifier;

namespace mud.combat.buff {
	// 随时间变化的buff
	public class COTBuff : IBuff {

		private BuffState							buffState;

		// 配置
		private float								delay;
		private float								duration;
		private int									interruptTypes;
		/// <summary>
		/// Config ID only; the Modifier object is created in OnStart.
		/// </summary>
		private int									modifierID;
		private Modifier							modifier;

		private float								timeout;
		private bool								triggered;
		private IAgent								owner;
		private IAgent								agent;
		private Vector3								position;
		private int									level;

		public COTBuff(IBuffConfig config) {
			COTBuffConfig c							= (COTBuffConfig)config;

			buffType								= BuffType.COT;

			buffState								= BuffState.START;

			buffID									= c.buffID;

			delay									= c.delay;
			duration								= c.duration;
			interruptTypes							= c.interruptTypes;
			modifierID								= c.modifier;
			modifier								= null;

			timeout									= 0.0f;
			triggered								= false;

			owner									= null;
			agent									= null;

			position								= Vector3.zero;
			level									= 0;
		}

		// 拥有者
		public override IAgent						Owner {
			get { return owner; }
			set { owner = value; }
		}
		// buff的中心
		public override IAgent						Agent {
			get { return this.agent; }
			set { this.agent = value; }
		}
		// 目标位置
		public override Vector3					Position {
			get { return position; }
			set { position = value; }
		}
		// 技能等级
		public override int						Level {
			get { return level; }
			set { level = value; }
		}

		public override bool						Excute() {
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

		public override void						OnEvent(IEvent e) {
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
		private void								OnDead(IEvent e) {
			ChangeState(BuffState.END);
		}

		// Debuff
		private void								OnDebuff(IEvent e) {
			ChangeState(BuffState.END);
		}
		// 打断
		private void								OnInterrupt(IEvent e) {
			InterruptEvent o = (InterruptEvent)e;
			if (CombatUtility.CheckInterruptType(interruptTypes, (int)o.interruptType)) {
				ChangeState(BuffState.END);
			}
		}
		// 任务结束
		private void								OnMissionComplete(IEvent e) {
			ChangeState(BuffState.END);
		}

		// 改变buff状态
		private void								ChangeState(BuffState state) {
			buffState = state;
		}

		// 刚开始
		private bool								OnStart() {
			// 加载Modifier
			this.modifier = CombatReflection.Reflect(modifierID, level);
			timeout = delay + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			return false;
		}
		// 更新
		private bool								OnUpdate() {
			if (timeout <= Time.realtimeSinceStartup) {
				ChangeState(BuffState.TRIGGER);
			}
			return false;
		}
		// 触发
		private bool								OnTrigger() {
			if (!triggered) {
				triggered = true;
				// timeout now marks the end of the effect; e.g. duration 4 triggered at t = 20
				// ends on the first tick at or after 24.
				timeout = duration + Time.realtimeSinceStartup;
				ChangeState(BuffState.UPDATE);
				// 作用
				agent.Attributes.ModifyAttribute(modifier.modifierType, modifier.attributeType, modifier.value, false, owner);
			} else {
				ChangeState(BuffState.END);
			}
			return false;
		}
		// 结束
		private bool								OnEnd() {
			// 解除作用
			if (triggered) {
				// Undone only if applied, so ending during the delay leaves attributes unchanged;
				// owner is passed as the source in both calls.
				agent.Attributes.ModifyAttribute(this.modifier.modifierType, this.modifier.attributeType, this.modifier.value, true, owner);
			}
			return true;
		}

	}

}
