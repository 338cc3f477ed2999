/*
 * Keeps the buffs on one combat agent. Buff first runs the owner's immunity checks, then picks an
 * add or replace rule from the operator type read out of the buff ID. Excute and OnEvent later
 * walk the list. Owner must be set before any immunity check or Buff call, since those read its
 * immunity values and key. A displaced buff is told through a DEBUFF event, and only the priority
 * rule also removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using mud.combat.agent;

namespace mud.combat.buff {
	public class BuffManager {

		/// <summary>
		/// Buffs in the order they were added; the replace rules search from the end, so the newest
		/// match is the one affected.
		/// </summary>
		private List<IBuff>							buffs;
		private IAgent								owner;

		public BuffManager() {
			buffs = new List<IBuff>();
			owner = null;
		}

		public	IAgent								Owner {
			get { return owner; }
			set { owner = value; }
		}

		public	void								Clear() {
			if (buffs != null) {
				buffs.Clear();
				buffs = null;
			}
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first hit, so each call shows at most one
		/// immunity text.
		/// </summary>
		public	bool								Immunity(IBuff buff) {
			// 无敌判定
			if (Invulnerability(buff)) {
				return true;
			}
			// 物免，魔免判定
			if (PhysicsImmunity(buff) || MagicImmunity(buff)) {
				return true;
			}
			// 状态免疫判定
			if (StateImmunity(buff)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// While Invulnerability is positive, only physical or magical buffs are blocked; other
		/// subtypes go on to the later checks.
		/// </summary>
		public	bool								Invulnerability(IBuff buff) {
			// 无敌判定
			// 无敌物魔都挡怪物技的伤害
			// 忽略沉默的判定
			if (owner.Invulnerability > 0) {
				BuffSubType buffSubType = BuffMaskType.GetBuffSubType(buff.buffID);
				if (buffSubType == BuffSubType.PHYSICS || buffSubType == BuffSubType.MAGIC) {
					ShowTextBuff(buff, ImmunityType.INVULNERABILITY);
					return true;
				}
			}
			return false;
		}
		public	bool								PhysicsImmunity(IBuff buff) {
			// 物免判定
			// 忽略沉默的判定
			if (owner.PhysicalImmunity > 0 && BuffMaskType.GetBuffSubType(buff.buffID) == BuffSubType.PHYSICS) {
				ShowTextBuff(buff, ImmunityType.PHYSICS);
				return true;
			}
			return false;
		}
		public	bool								MagicImmunity(IBuff buff) {
			// 魔免判定
			if (owner.MagicImmunity > 0 && BuffMaskType.GetBuffSubType(buff.buffID) == BuffSubType.MAGIC) {
				ShowTextBuff(buff, ImmunityType.MAGIC);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Blocks only the six control types listed, and only while StateImmunity is positive,
		/// whatever the buff's subtype.
		/// </summary>
		public	bool								StateImmunity(IBuff buff) {
			// 状态免疫
			if (owner.StateImmunity > 0) {
				// 眩晕
				// 冰冻
				// 沉默
				// 定身
				// 禁锢
				// 嘲讽
				BuffType buffType = BuffMaskType.GetBuffType(buff.buffID);
				if (buffType == BuffType.STUN || buffType == BuffType.FREEZE || buffType == BuffType.SILENCE || buffType == BuffType.ENSNARE || buffType == BuffType.IMPRISONMENT || buffType == BuffType.TAUNT) {
					ShowTextBuff(buff, ImmunityType.STATE);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true only when the buff was added; immunity, a losing priority or an operator
		/// type with no case returns false and leaves the list unchanged.
		/// </summary>
		public	bool								Buff(IBuff buff) {
			// 免疫判定
			if (Immunity(buff)) {
				return false;
			}
			// 操作类型
			BuffOperatorType buffOperatorType = BuffMaskType.GetBuffOperatorType(buff.buffID);
			switch (buffOperatorType) {
				case BuffOperatorType.REPLACE_BY_ID:
					return ReplaceByID(buff);
				case BuffOperatorType.REPLACE_BY_SUBTYPE:
					return ReplaceBySubType(buff);
				case BuffOperatorType.REPLACE_BY_SUBTYPE_AND_PRIORITY:
					return ReplaceBySubTypeAndPriority(buff);
				case BuffOperatorType.STACK:
					return Stack(buff);
				case BuffOperatorType.STACK_BY_TIME:
					return StackByTime(buff);
				case BuffOperatorType.STACK_AND_FIGHT:
					return StackAndFight(buff);
				case BuffOperatorType.IMMEDIATE:
					return Immediate(buff);
				default:
					break;
			}
			return false;
		}

		// buff处理类型
		// 替换ID相同
		private	bool								ReplaceByID(IBuff buff) {
			int count = buffs.Count;
			for (int i = count - 1; i >= 0; i--) {
				if (buff.buffID == buffs[i].buffID) {
					OnDebuff(buffs[i]);
					break;
				}
			}
			buffs.Add(buff);
			return true;
		}
		// 替换同类型
		private	bool								ReplaceBySubType(IBuff buff) {
			BuffSubType buffSubType = BuffMaskType.GetBuffSubType(buff.buffID);
			int count = buffs.Count;
			for (int i = count - 1; i >= 0; i--) {
				if (buffSubType == BuffMaskType.GetBuffSubType(buffs[i].buffID)) {
					OnDebuff(buffs[i]);
					break;
				}
			}
			buffs.Add(buff);
			return true;
		}
		// 替换同类型高优先级
		private	bool								ReplaceBySubTypeAndPriority(IBuff buff) {
			BuffSubType buffSubType = BuffMaskType.GetBuffSubType(buff.buffID);
			int priority = BuffMaskType.GetBuffPriority(buff.buffID);
			int count = buffs.Count;
			// Only the newest same-subtype buff is compared: with new priority 2, an old priority
			// 2 or 1 is replaced, while an old priority 3 rejects the new buff.
			for (int i = count - 1; i >= 0; i--) {
				if (buffSubType == BuffMaskType.GetBuffSubType(buffs[i].buffID)) {
					// 判定优先级
					if (priority >= BuffMaskType.GetBuffPriority(buffs[i].buffID)) {
						OnDebuff(buffs[i]);
						// Unlike the other replace rules, the old buff is removed at once, so its
						// END state, where it reverts its effects, runs here first.
						buffs[i].Excute();
						buffs.RemoveAt(i);
						break;
					} else {
						return false;
					}
				}
			}
			buffs.Add(buff);
			return true;
		}
		// 叠加效果
		private	bool								Stack(IBuff buff) {
			buffs.Add(buff);
			return true;
		}
		// 延长时间
		private bool								StackByTime(IBuff buff) {
			buffs.Add(buff);
			return true;
		}
		// 叠加并且刷新战斗计时
		private bool								StackAndFight(IBuff buff) {
			buffs.Add(buff);
			return true;
		}
		// 直接作用
		private	bool								Immediate(IBuff buff) {
			buffs.Add(buff);
			return true;
		}

		// 事件处理
		// Debuff
		private void						OnDebuff(IBuff buff) {
			DebuffEvent e = new DebuffEvent();
			e.eventType = EventType.DEBUFF;
			e.buffType = buff.buffType;
			buff.OnEvent(e);
		}

		// 免疫判定
		private void						ShowTextBuff(IBuff buff, ImmunityType immunityType) {
			if (buff.buffType != BuffType.TEXT) {
				return;
			}
			CombatManager.OnImmunityText(owner.Key, immunityType);
		}

		/// <summary>
		/// Ticks every buff once and drops each one whose Excute returns true; walking backwards
		/// keeps RemoveAt from skipping the next element.
		/// </summary>
		public	void						Excute() {
			int count = buffs.Count;
			for (int i = count - 1; i >= 0; i--) {
				if (buffs[i].Excute()) {
					buffs.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Forwards the event to every buff, newest first.
		/// </summary>
		public	void						OnEvent(IEvent e) {
			int count = buffs.Count;
			for (int i = count - 1; i >= 0; i--) {
				buffs[i].OnEvent(e);
			}
		}

	}

}
