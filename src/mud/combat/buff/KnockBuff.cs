/*
 * Knock-up buff run as a per-tick state machine through Excute, which returns true once the buff
 * is finished. Unlike the timed buffs it has no separate hold phase: after the delay it stops
 * movement and AI, then stays in TRIGGER each tick, raising the model along an arc until time runs
 * out. OnEnd undoes only what was done, keyed on triggered and aiDisabled, so an early end by
 * event leaves the counter and the AI consistent.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.buff {
	/// <summary>
	/// Knock-up: after a delay the agent's model is thrown up at speed and lands time seconds
	/// later; until then the Knock counter holds it and its movement control and AI are off.
	/// Modelled on BeatOffBuff.
	/// </summary>
	public class KnockBuff : IBuff {

		private BuffState							buffState;

		private float								delay;
		private float								speed;
		private float								time;
		private int									interruptTypes;

		private float								timeout;
		private bool								triggered;
		private bool								aiDisabled;

		private IAgent								owner;
		private IAgent								agent;
		private Vector3								position;
		private int									level;

		public KnockBuff(IBuffConfig config) {
			// A direct cast, so a config of any other type throws InvalidCastException here.
			KnockBuffConfig c = (KnockBuffConfig)config;

			buffType						= BuffType.KNOCK;

			buffState						= BuffState.START;

			buffID							= c.buffID;

			delay							= c.delay;
			speed							= c.speed;
			time							= c.time;
			interruptTypes					= c.interruptTypes;

			timeout							= 0.0f;

			owner							= null;
			agent							= null;

			position						= Vector3.zero;
			level							= 0;
		}

		public override IAgent Owner {
			get { return owner; }
			set { owner = value; }
		}
		public override IAgent Agent {
			get { return this.agent; }
			set { this.agent = value; }
		}
		public override Vector3 Position {
			get { return position; }
			set { position = value; }
		}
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

		private void OnDead(IEvent e) {
			ChangeState(BuffState.END);
		}

		private void OnDebuff(IEvent e) {
			ChangeState(BuffState.END);
		}
		private void OnInterrupt(IEvent e) {
			InterruptEvent o = (InterruptEvent)e;
			if (CombatUtility.CheckInterruptType(interruptTypes, (int)o.interruptType)) {
				ChangeState(BuffState.END);
			}
		}
		private void OnMissionComplete(IEvent e) {
			ChangeState(BuffState.END);
		}

		private void ChangeState(BuffState state) {
			buffState = state;
		}

		private bool OnStart() {
			// Without an agent the buff goes INVALID and the next Excute returns true, so it ends
			// without touching anything.
			if (this.agent == null) {
				ChangeState(BuffState.INVALID);
				return false;
			}
			timeout = delay + Time.realtimeSinceStartup;
			ChangeState(BuffState.UPDATE);
			return false;
		}
		private bool OnUpdate() {
			if (timeout <= Time.realtimeSinceStartup) {
				ChangeState(BuffState.TRIGGER);
				// timeout is reused: it now marks the landing, time seconds from this tick.
				timeout = time + Time.realtimeSinceStartup;
				this.agent.ADOController.Stop();
				this.agent.AIController.bEnableAi = false;
				// Kept apart from triggered because AI is turned off one tick before Knock is
				// raised; an END arriving in between restores AI but leaves Knock alone.
				aiDisabled = true;
			}
			return false;
		}
		private bool OnTrigger() {
			if (!triggered) {
				triggered = true;
				this.agent.Knock++;
			}
			// The model rises at speed and lands when time runs out: height speed * t * left / time.
			float left = timeout - Time.realtimeSinceStartup;
			if (left <= 0.0f) {
				ChangeState(BuffState.END);
			} else {
				// Example: speed 8, time 1 and left 0.5 give 8 * 0.5 * 0.5 / 1 = 2, the peak; the
				// height is 0 at both the start and the landing.
				this.agent.transform.localPosition = Vector3.up * (speed * (time - left) * left / time);
			}
			return false;
		}
		private bool OnEnd() {
			if (triggered) {
				this.agent.Knock--;
				// Resets the model to local zero, which assumes that is its resting offset.
				this.agent.transform.localPosition = Vector3.zero;
			}
			if (aiDisabled) {
				this.agent.AIController.bEnableAi = true;
			}
			return true;
		}

	}

}
