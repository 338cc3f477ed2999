/*
 * Shared combat math and placement helpers. CheckSearchType filters agents by team relation, and
 * the AdjustBuffLayout overloads resolve an anchor slot from an agent's CombatSlot through a
 * Layout, then place an effect transform there. The physics, magic and common damage methods run a
 * fixed pipeline: armor, a bristle roll, a critical roll, fluctuation, strengthen and flat
 * modifiers, DamageAddition, then vampire and thorns. Every outcome is reported as a HealEvent or
 * DamageEvent through CombatManager.OnEvent. Chance checks scale a rate by KToPercentScale and
 * compare it with a random roll.
 */
using System;

using UnityEngine;

using mud.utility;
using mud.combat.agent;
using mud.combat.layout;
using mud.combat.trigger;
using mud.combat.buff;
using mud.combat.buff.log;
using mud.combat.result;

namespace mud.combat
{
    public static class CombatUtility 
    {
        /// <summary>
        /// Tests whether the candidate agent fits searchType relative to the attacker. When target
        /// is false and an attackee is given, ENEMY and TEAMMATE leave out the attackee itself;
        /// when target is true, the attackee may match.
        /// </summary>
        public static bool CheckSearchType(SearchType searchType, IAgent attacker, IAgent attackee, IAgent agent, bool target)
        {
            // A dead candidate is rejected before the search type is looked at, so even SELF and
            // ALL fail for it.
            if(agent.Dead == true)
            {
                return false;
            }

            switch(searchType)
            {
                case SearchType.INVALID: return false;
                // SELF accepts only the candidate that is the attacker itself.
                case SearchType.SELF: return attacker != null && agent != null && attacker.Key == agent.Key;
                case SearchType.ENEMY: 
                    if(target == false && attackee != null)
                    {
                        return attacker != null && agent != null && attacker.TeamID != agent.TeamID && attackee.Key != agent.Key;
                    }
                    return attacker != null && agent != null &&  attacker.TeamID != agent.TeamID;
                case SearchType.TEAMMATE:
                    if(target  == false && attackee != null)
                    {
                        return attacker != null && agent != null &&  attacker.TeamID == agent.TeamID && attackee.Key != agent.Key;
                    }
                    return attacker != null && agent != null &&  attacker.TeamID == agent.TeamID;
                // ALL accepts any live candidate of either team, including the attacker itself.
                case SearchType.ALL: return attacker != null && agent != null;
                    
            }

            // Search types not listed above give false.
            return false;
        }

        /// <summary>
        /// Pairwise form with no candidate: it checks the attackee against the attacker directly
        /// and performs no Dead check.
        /// </summary>
        public static bool CheckSearchType(SearchType searchType, IAgent attacker, IAgent attackee)
        {
            switch(searchType)
            {
                case SearchType.INVALID: return false;
                // SELF does not look at the attackee, so it holds even when the attackee is null.
                case SearchType.SELF: return attacker != null;
                case SearchType.ENEMY: return attacker != null && attackee != null && attacker.TeamID != attackee.TeamID;
                case SearchType.TEAMMATE: return attacker != null && attackee != null && attacker.TeamID == attackee.TeamID;
                case SearchType.ALL: return attacker != null && attackee != null; 
            }
            return false;
        }
		
        #region 布局调整
        // 布局调整
		public static void AdjustBuffLayout(Transform transform, IAgent agent, Vector3 position, Vector3 direction, ILayout layout)
        {
		    // The cast means only Layout instances are accepted. The switch writes the resolved
		    // slot into l.parent, or the position into l.position, so the layout object keeps the
		    // anchor from its last call.
		    Layout l = (Layout)layout;
            CombatSlot combatSlot = null;
            // Each slot type reads the matching slot from the agent's CombatSlot. combatSlot stays
            // null for WORLD_ORIGIN, which takes no slot, so l.parent then holds whatever an
            // earlier call set.
            switch (l.layoutType)
            {
                case LayoutType.ORIGIN:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.ORIGIN);
                    break;
                case LayoutType.OVERHEAD:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.OVERHEAD);
                    break;
                case LayoutType.CHEST:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.CHEST);
                    break;
                case LayoutType.HEAD:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.HEAD);
                    break;
                case LayoutType.WEAPON:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON);
                    break;
                case LayoutType.WEAPON_1:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON_1);
                    break;
                case LayoutType.WEAPON_2:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON_2);
                    break;
                // WORLD_ORIGIN stores the passed-in world position instead of a slot and leaves
                // l.parent unchanged.
                case LayoutType.WORLD_ORIGIN:
					l.position = position;
                    break;
                case LayoutType.DAMAGE:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.DAMAGE);
                    break;
				case LayoutType.SHIFTING:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.SHIFTING);
                    break;
            }
		
		    if (l.reparent)
            {
				// Once reparented, the effect moves with the slot, and the offsets below are local
				// to it.
				transform.parent = l.parent;
				if(l.layoutType == LayoutType.DAMAGE && combatSlot != null)
				{
					// Rotation uses the full direction before it is flattened, while position uses
					// only its horizontal part. Example: direction (0,1,1) with a DamageOffset of
					// 2 tilts the effect upward but places it at the parent position plus (0,0,2).
					transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
					direction.y = 0f;
					direction.Normalize();
					transform.position = l.parent.position + combatSlot.DamageOffset * direction;
					transform.localScale = l.localScale;
				}
				else
				{
					// Assigning eulerAngles replaces the whole rotation, so the copied
					// localRotation only serves as a holder; the result is exactly l.eulerAngles
					// in parent space.
					transform.localPosition = l.vectorOffset;
					Quaternion rotation = transform.localRotation;
			        rotation.eulerAngles = l.eulerAngles;
					transform.localRotation = rotation;
					transform.localScale = l.localScale;
				}
                
            }
            else if(l.layoutType == LayoutType.WORLD_ORIGIN)
            {
			   // Unparented world placement at the position the switch stored, with absolute euler
			   // angles.
			   transform.position = l.position;
		       Quaternion rotation = transform.rotation;
		       rotation.eulerAngles = l.eulerAngles;
			   transform.rotation = rotation;
			   transform.localScale = l.localScale;
            }
			else if(l.layoutType == LayoutType.DAMAGE && combatSlot != null && direction != Vector3.zero)
			{
				// Same as the reparented DAMAGE case but without parenting, and l.offset is added
				// to DamageOffset along the flattened direction. A zero direction skips this
				// branch and falls to the generic case.
				transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
				direction.y = 0f;
				direction.Normalize();
				transform.position = l.parent.position + (combatSlot.DamageOffset + l.offset) * direction;
				transform.localScale = l.localScale;
			}
			else
			{
	            // Generic case: step l.offset along the agent's horizontal facing, then add
	            // l.vectorOffset in world axes. Example: facing (1,0,0), offset 2 and vectorOffset
	            // (0,1,0) give the parent position plus (2,1,0). A facing straight up flattens to
	            // zero, which leaves only vectorOffset.
	            Vector3 at = agent.Direction;
	            at.y = 0;
	            at.Normalize();
			
				transform.position = l.parent.position + at * l.offset + l.vectorOffset;
                if(l.syncRotation)
                {
					// syncRotation copies the agent's world rotation instead of the configured
					// euler angles.
					transform.rotation = agent.transform.rotation;
                }
                else
                {
					Quaternion rotation = transform.rotation;
                    rotation.eulerAngles = l.eulerAngles;
					transform.rotation = rotation;
                }
                
                transform.localScale = l.localScale;
			}
        }
		
		/// <summary>
		/// Resolves and returns only the anchor transform and moves nothing. WORLD_ORIGIN clears
		/// l.parent and so returns null; unlisted types return whatever l.parent already held.
		/// </summary>
		public static Transform AdjustBuffLayout(IAgent agent, ILayout layout)
        {
		    Layout l = (Layout)layout;
            CombatSlot combatSlot;
            switch (l.layoutType)
            {
                case LayoutType.ORIGIN:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.ORIGIN);
                    break;
                case LayoutType.OVERHEAD:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.OVERHEAD);
                    break;
                case LayoutType.CHEST:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.CHEST);
                    break;
                case LayoutType.HEAD:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.HEAD);
                    break;
                case LayoutType.WEAPON:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON);
                    break;
				case LayoutType.WEAPON_1:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON_1);
                    break;
                case LayoutType.WEAPON_2:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON_2);
                    break;
                case LayoutType.WORLD_ORIGIN:
                    l.parent = null;
                    break;
                case LayoutType.DAMAGE:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.DAMAGE);
                    break;
				case LayoutType.SHIFTING:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.SHIFTING);
                    break;
            }
            return l.parent;
        }

        /// <summary>
        /// Both overloads only forward to ResourceUtility.Despawn; the second also passes the delay
        /// t.
        /// </summary>
        public static void Destory(Transform transform)
        {
            ResourceUtility.Despawn(transform);
        }

        public static void Destory(Transform transform, float t)
        {
            ResourceUtility.Despawn(transform, t);
        }

        public static bool CheckInterruptType(int interruptTypes, int interruptType)
        {
            // True when any bit of interruptType is set in the interruptTypes mask. Example: mask
            // 5 (binary 101) matches 4 but not 2.
            return (interruptTypes & interruptType) != 0;
        }
        #endregion
		
        #region 伤害计算,命中，闪躲，暴击，吸血，反伤，波动，附加值
        /// <summary>
        /// Picks the hit and dodge attributes for the damage type. ATTACKDAMAGE uses the physical
        /// pair, PUREDAMAGE compares zero with zero, and INVALID or unlisted types count as a miss.
        /// </summary>
        public static bool CalculateHit(ModifierType modifierType, IAgent a, IAgent b)
        {
            switch (modifierType)
            {
                case ModifierType.INVALID: break;
                case ModifierType.PHYSICSDAMAGE: return CalculateHit(a.Attributes.PhysicsHit.Total, b.Attributes.PhysicsDodge.Total);
                case ModifierType.MAGICDAMAGE: return CalculateHit(a.Attributes.MagicHit.Total, b.Attributes.MagicDodge.Total);
                case ModifierType.PUREDAMAGE: return CalculateHit(0, 0);
                case ModifierType.ATTACKDAMAGE: return CalculateHit(a.Attributes.PhysicsHit.Total, b.Attributes.PhysicsDodge.Total);
            }
            return false;
        }
		
		// 返回hit则是命中,返回dodge则是miss
        public static bool CalculateHit(float hit, float dodge)
		{
			// The rate is moved onto the roll scale. A value strictly inside (0, scale) is rolled
			// against Random.Range(1, scale), whose float form includes both ends.
			float r = CalculateHitRate(hit, dodge) * CombatCoefficient.KToPercentScale;
			if(0f < r && r < CombatCoefficient.KToPercentScale)
			{
				return r >= UnityEngine.Random.Range(1f, CombatCoefficient.KToPercentScale);
			}
			// Rates at or above the full scale always hit; zero, negative or NaN rates always
			// miss.
			if(r >= CombatCoefficient.KToPercentScale)
			{
				return true;
			}
			return false;
		}
		
        public static float CalculateHitRate(float hit, float dodge)
        {
            // Equals KBasicHit * (1 + (hit - dodge) * KToPercent). Equal hit and dodge give
            // exactly KBasicHit, and each point of advantage adds KToPercent of it.
            return CombatCoefficient.KBasicHit + (hit - dodge) * CombatCoefficient.KBasicHit * CombatCoefficient.KToPercent;
        }

        /// <summary>
        /// Maps the damage type to the attacker's critical attribute and the target's level;
        /// INVALID and unlisted types never crit.
        /// </summary>
        public static bool CalculateCritical(ModifierType modifierType, IAgent a, IAgent b)
        {
            switch (modifierType)
            {
                case ModifierType.INVALID: break;
                case ModifierType.PHYSICSDAMAGE: return CalculateCritical(a.Attributes.PhysicsCritical.Total, b.Level);
                case ModifierType.MAGICDAMAGE: return CalculateCritical(a.Attributes.MagicCritical.Total, b.Level);
                // PUREDAMAGE has zero critical, so its rate is zero and it never crits. A target
                // at level 0 makes that 0/0, a NaN that also fails.
                case ModifierType.PUREDAMAGE: return CalculateCritical(0, b.Level);
                case ModifierType.ATTACKDAMAGE: return CalculateCritical(a.Attributes.PhysicsCritical.Total, b.Level);
            }
            return false;
        }

        public static bool CalculateCritical(float critical, int level)
        {
			// Same roll scheme as CalculateHit: partial rates roll, and full-scale rates always
			// crit.
			float r = CalculateCriticalRate(critical, level) * CombatCoefficient.KToPercentScale;
			if(0f < r && r < CombatCoefficient.KToPercentScale)
			{
				return r >= UnityEngine.Random.Range(1f, CombatCoefficient.KToPercentScale);
			}
			if(r >= CombatCoefficient.KToPercentScale)
			{
				return true;
			}
			return false;
        }

        public static float CalculateCriticalRate(float critical, int level)
        {
            // The critical chance falls as the target's level rises. Example: a critical of 50
            // against a level * KCriticalLevel of 50 gives 0.5; doubling the level term to 100
            // gives about 0.33.
            return critical / (critical + level * CombatCoefficient.KCriticalLevel);
        }
		
        /// <summary>
        /// Returns the vampire heal truncated to an int. ATTACKDAMAGE is not listed, so it yields
        /// 0, as INVALID does.
        /// </summary>
        public static int CalculateVampire(ModifierType modifierType, IAgent a, IAgent b, float value)
        {
            switch (modifierType)
            {
                case ModifierType.INVALID: break;
                case ModifierType.PHYSICSDAMAGE: return (int)(CalculateVampire(a.Attributes.PhysicsVampire.Total, b.Level, value));
                case ModifierType.MAGICDAMAGE: return (int)(CalculateVampire(a.Attributes.MagicVampire.Total, b.Level, value));
                case ModifierType.PUREDAMAGE: return (int)(CalculateVampire(0, b.Level, value));
            }
            return 0;
        }
		
        public static float CalculateVampire(float vampire, int level, float value)
        {
            return CalculateVampireRate(vampire, level) * value;
        }
		
        public static float CalculateVampireRate(float vampire, int level)
        {
            // The target's level and KVampire both add to the denominator. Example: if level plus
            // KVampire is 80, a vampire of 20 gives a rate of 0.2, and a hit of 500 heals 100.
            return vampire / (vampire + level + CombatCoefficient.KVampire);
        }

        /// <summary>
        /// The reflect uses agent a's own thorns attribute for the damage type; the damage methods
        /// pass the struck agent here. The int cast truncates.
        /// </summary>
        public static int CalculateThorns(ModifierType modifierType, IAgent a, float value)
        {
            switch (modifierType)
            {
                case ModifierType.INVALID: break;
                case ModifierType.PHYSICSDAMAGE: return (int)(CalculateThorns(a.Attributes.PhysicsThorns, value));
                case ModifierType.MAGICDAMAGE: return (int)(CalculateThorns(a.Attributes.MagicThorns, value));
                case ModifierType.PUREDAMAGE: return (int)(CalculateThorns(a.Attributes.PureThorns, value));
            }
            return 0;
        }

        public static float CalculateThorns(float thorns, float value)
        {
            // Example: a hit of 200 with thorns of 10 reflects 2000 * KThorns.
            return value * thorns * CombatCoefficient.KThorns;
        }

        public static float DamageFluctuation(float value)
        {
            // The result is the whole new value, not a delta, and callers assign it back.
            return UnityEngine.Random.Range(CombatCoefficient.KFluctuationFrom, CombatCoefficient.KFluctuationTo) * value * CombatCoefficient.KToFluctuation;
        }
		
		/// <summary>
		/// ATTACK, SINGLE and AOE add the attacker's strengthen and the target's weaken as flat
		/// amounts, and DOT applies them as a percentage. BASIC, HEAL, INVALID and unlisted
		/// properties leave the value as it is.
		/// </summary>
		public static float DamageAddition(IAgent a, IAgent b, ModifierProperty modifierProperty, float value)
		{
			switch(modifierProperty)
			{
			case ModifierProperty.INVALID:break;
			case ModifierProperty.BASIC:return value;
			case ModifierProperty.ATTACK:
				{
					float attackStrengthen = a.Attributes.AttackStrengthen;
            		float attackWeaken = b.Attributes.AttackWeaken;
					return value + attackStrengthen + attackWeaken;
				}
			case ModifierProperty.SINGLE:
				{
					float singleStrengthen = a.Attributes.SingleStrengthen;
            		float singleWeaken = b.Attributes.SingleWeaken;
					return value + singleStrengthen + singleWeaken;
				}
			case ModifierProperty.DOT:
				{
					float dotStrengthen = a.Attributes.DOTStrengthen;
            		float dotWeaken = b.Attributes.DOTWeaken;
					// Example: strengthen 10 and weaken 5 on a value of 100 give 100 * (1 + 15 *
					// KStrengthening).
					return value * ( 1f + (dotStrengthen + dotWeaken) * CombatCoefficient.KStrengthening);
				}
			case ModifierProperty.AOE:
				{
					float aoeStrengthen = a.Attributes.AOEStrengthen;
            		float aoeWeaken = b.Attributes.AOEWeaken;
					return value + aoeStrengthen + aoeWeaken;
				}
			case ModifierProperty.HEAL:return value;
			}
			return value;
		}
        #endregion

        #region 处理伤害
		/// <summary>
		/// Physical hit from a on b. The steps run in this order: armor reduction, bristle roll,
		/// critical, fluctuation, strengthen and flat modifiers, and DamageAddition. Then come the
		/// vampire heal and thorns reflect, both derived from that final float, and last the main
		/// damage event. No hit or dodge roll happens here.
		/// </summary>
		public static void CalculatePhysicsDamage(IAgent a, IAgent b, ModifierProperty modifierProperty, float value)
		{
			// Negative input is made positive, so the caller's sign never turns damage into
			// healing.
			value = Mathf.Abs(value); 
			
			float physics = a.Attributes.Physics.Total;
            float physicsPenetrate = a.Attributes.PhysicsPenetrate.Total;
            float physicsArmor = b.Attributes.PhysicsArmor.Total;
            float physicsArmorTrue = physicsArmor - physicsPenetrate;
            float pav = physicsArmor * CombatCoefficient.KArmor;
            // Effective armor is the smaller of armor minus penetration and armor * KArmor.
            // Example: armor 100 with penetration 30 gives 70, unless 100 * KArmor is lower.
            physicsArmorTrue = physicsArmorTrue < pav ? physicsArmorTrue : pav;

            // The +1 keeps a zero effective armor from dividing by zero; at zero armor the result
            // is physics * value * KSpell.
            value = (physics * value * CombatCoefficient.KSpell) / (physicsArmorTrue + 1);

            float bristleReduction = 0;
            float bristle = b.Attributes.Bristle * CombatCoefficient.KToPercentScale;
            // Bristle procs with chance b.Bristle on the KToPercentScale scale. Only then is
            // BristleReduction applied as a percent multiplier; otherwise the factor is 1.
            if (bristle >= UnityEngine.Random.Range(1, CombatCoefficient.KToPercentScale))
            {
                bristleReduction = b.Attributes.BristleReduction;
            }

            value *= (1 + bristleReduction * CombatCoefficient.KStrengthening);
			
			// 暴击
			bool critical = CalculateCritical(ModifierType.PHYSICSDAMAGE, a, b);
			if (critical == true)
			{
				value *= CombatCoefficient.KCriticalMultiply;
			}

			// 波动
			value = DamageFluctuation(value);
			
			// 额外增减伤
            float physicsIncrease = a.Attributes.PhysicsIncrease;
            float physicsDecrease = b.Attributes.PhysicsDecrease;
            float physicsStrengthen = a.Attributes.PhysicsStrengthen;
            float physicsWeaken = b.Attributes.PhysicsWeaken;
			// Strengthen and weaken scale the value as percentages; increase and decrease are
			// added flat afterwards.
			value = value * ( 1f + (physicsStrengthen + physicsWeaken) * CombatCoefficient.KStrengthening) + physicsIncrease + physicsDecrease;

            // 附加值
            value = DamageAddition(a, b, modifierProperty, value);
			
			// 吸血
            int vampire = CalculateVampire(ModifierType.PHYSICSDAMAGE, a, b, value);
            if (vampire > 0)
            {
                // The vampire heal targets the attacker itself, so attacker and attackee both hold
                // a.Key.
                HealEvent healEvent = new HealEvent();
                healEvent.eventType = EventType.HEAL;
				healEvent.critical = false;
                healEvent.value = vampire;
                healEvent.attacker = a.Key;
                healEvent.attackee = a.Key;

                CombatManager.OnEvent(a.Key, healEvent);
            }

			// 反伤
            int thorns = CalculateThorns(ModifierType.PHYSICSDAMAGE, b, value);
            if (thorns > 0)
            {
                // The reflected damage swaps roles: b is the attacker, a is the attackee, and the
                // event goes to a.
                DamageEvent damageEvent = new DamageEvent();
                damageEvent.eventType = EventType.DAMAGE;
                damageEvent.critical = false;
                damageEvent.miss = false;
                damageEvent.value = thorns;
                damageEvent.attacker = b.Key;
                damageEvent.attackee = a.Key;
                damageEvent.damageType = DamageType.PHYSICS;

                CombatManager.OnEvent(a.Key, damageEvent);
            }
			
			// The cast truncates toward zero, and a result of 0 is raised to 1, so a hit of 0.7
			// still deals 1.
			int val = (int)value;
            if (val == 0)
            {
                val = 1;
            }

            DamageEvent event1 = new DamageEvent();
            event1.eventType = EventType.DAMAGE;
            event1.critical = critical;
            event1.miss = false;
            event1.value = val;
            event1.attacker = a.Key;
            event1.attackee = b.Key;
            event1.damageType = DamageType.PHYSICS;
            // The main damage event is sent last, after any heal and reflect events.
            CombatManager.OnEvent(b.Key, event1);
		}
		
		/// <summary>
		/// Magic counterpart of CalculatePhysicsDamage. It uses the magic power, penetration,
		/// armor, critical, vampire and thorns attributes in the same order.
		/// </summary>
		public static void CalculateMagicDamage(IAgent a, IAgent b, ModifierProperty modifierProperty, float value)
		{
			value = Mathf.Abs(value); 
			
			float magic = a.Attributes.Magic.Total;
            float magicPenetrate = a.Attributes.MagicPenetrate.Total;
            float magicArmor = b.Attributes.MagicArmor.Total;
            float magicArmorTrue = magicArmor - magicPenetrate;
            float pav = magicArmor * CombatCoefficient.KArmor;
            magicArmorTrue = magicArmorTrue < pav ? magicArmorTrue : pav;

            value = (magic * value * CombatCoefficient.KSpell) / (magicArmorTrue + 1);

            // Unlike the physical path, the bristle factor starts at 1. With no proc the
            // multiplier is 1 + KStrengthening, and a proc lowers it to 1 + (1 - BristleReduction)
            // * KStrengthening.
            float bristleReduction = 1;
            float bristle = b.Attributes.Bristle * CombatCoefficient.KToPercentScale;
            if (bristle >= UnityEngine.Random.Range(1, CombatCoefficient.KToPercentScale))
            {
                bristleReduction -= b.Attributes.BristleReduction;
            }

            value *= (1 + bristleReduction * CombatCoefficient.KStrengthening);
			
			// 暴击
            bool critical = CalculateCritical(ModifierType.MAGICDAMAGE, a, b);
			if (critical == true)
			{
				value *= CombatCoefficient.KCriticalMultiply;
			}

			// 波动
			value = DamageFluctuation(value);
			
			// 额外增减伤
            float magicIncrease = a.Attributes.MagicIncrease;
            float magicDecrease = b.Attributes.MagicDecrease;
            float magicStrengthen = a.Attributes.MagicStrengthen;
            float magicWeaken = b.Attributes.MagicWeaken;
			value = value * ( 1f + (magicStrengthen + magicWeaken) * CombatCoefficient.KStrengthening) + magicIncrease + magicDecrease;

            // 附加值
            value = DamageAddition(a, b, modifierProperty, value);
			// 吸血
            int vampire = CalculateVampire(ModifierType.MAGICDAMAGE, a, b, value);
            if (vampire > 0)
            {
                HealEvent healEvent = new HealEvent();
                healEvent.eventType = EventType.HEAL;
				// Here the vampire heal carries the hit's critical flag.
				healEvent.critical = critical;
                healEvent.value = vampire;
                healEvent.attacker = a.Key;
                healEvent.attackee = a.Key;

                CombatManager.OnEvent(a.Key, healEvent);
            }

			// 反伤
            int thorns = CalculateThorns(ModifierType.MAGICDAMAGE, b, value);
            if (thorns > 0)
            {
                DamageEvent damageEvent = new DamageEvent();
                damageEvent.eventType = EventType.DAMAGE;
                damageEvent.critical = false;
                damageEvent.miss = false;
                damageEvent.value = thorns;
                damageEvent.attacker = b.Key;
                damageEvent.attackee = a.Key;
                damageEvent.damageType = DamageType.MAGIC;

                CombatManager.OnEvent(a.Key, damageEvent);
            }
			
			int val = (int)value;
            if (val == 0)
            {
                val = 1;
            }

            DamageEvent event1 = new DamageEvent();
            event1.eventType = EventType.DAMAGE;
            event1.critical = critical;
            event1.miss = false;
            event1.value = val;
            event1.attacker = a.Key;
            event1.attackee = b.Key;
            event1.damageType = DamageType.MAGIC;
            CombatManager.OnEvent(b.Key, event1);
		}
		
		/// <summary>
		/// Pure damage skips armor, bristle, critical, fluctuation, DamageAddition and vampire.
		/// Only the pure strengthen and flat modifiers and a thorns reflect apply, and the damage
		/// event is never critical.
		/// </summary>
		public static void CalculatePureDamage(IAgent a, IAgent b, ModifierProperty modifierProperty, float value)
		{
			value = Mathf.Abs(value); 
			
			// 额外增减伤
            float pureIncrease = a.Attributes.PureIncrease;
            float pureDecrease = b.Attributes.PureDecrease;
            float pureStrengthen = a.Attributes.PureStrengthen;
            float pureWeaken = b.Attributes.PureWeaken;
			// Same percent-then-flat modifier order as the other damage types, using the pure
			// attributes.
			value = value * ( 1f + (pureStrengthen + pureWeaken) * CombatCoefficient.KStrengthening) + pureIncrease + pureDecrease;
			
			// 反伤
            int thorns = CalculateThorns(ModifierType.PUREDAMAGE, b, value);
            if (thorns > 0)
            {
                DamageEvent damageEvent = new DamageEvent();
                damageEvent.eventType = EventType.DAMAGE;
                damageEvent.critical = false;
                damageEvent.miss = false;
                damageEvent.value = thorns;
                damageEvent.attacker = b.Key;
                damageEvent.attackee = a.Key;
                damageEvent.damageType = DamageType.PURE;

                CombatManager.OnEvent(a.Key, damageEvent);
            }
			
			int val = (int)value;
            if (val == 0)
            {
                val = 1;
            }

            DamageEvent event1 = new DamageEvent();
            event1.eventType = EventType.DAMAGE;
            event1.critical = false;
            event1.miss = false;
            event1.value = val;
            event1.attacker = a.Key;
            event1.attackee = b.Key;
            event1.damageType = DamageType.PURE;
            CombatManager.OnEvent(b.Key, event1);
		}
		
		/// <summary>
		/// Basic attack from a on b with no incoming value. The ATTACK property is fixed for
		/// DamageAddition, and the rest follows the physics pipeline, with the bristle factor of
		/// the magic path.
		/// </summary>
		public static void CalculateCommonDamage(IAgent a, IAgent b)
		{
			ModifierProperty modifierProperty = ModifierProperty.ATTACK;
			
			float value = 0;
			
			float physics = a.Attributes.Physics.Total;
            float physicsPenetrate = a.Attributes.PhysicsPenetrate.Total;
            float physicsArmor = b.Attributes.PhysicsArmor.Total;
            float physicsArmorTrue = physicsArmor - physicsPenetrate;
            float pav = physicsArmor * CombatCoefficient.KArmor;
            physicsArmorTrue = physicsArmorTrue < pav ? physicsArmorTrue : pav;

            // With no value argument, physics takes its place, so the base is physics squared *
            // KSpell over effective armor plus 1.
            value = (physics * physics * CombatCoefficient.KSpell) / (physicsArmorTrue + 1);

            float bristleReduction = 1;
            float bristle = b.Attributes.Bristle * CombatCoefficient.KToPercentScale;
            if (bristle >= UnityEngine.Random.Range(1, CombatCoefficient.KToPercentScale))
            {
                bristleReduction -= b.Attributes.BristleReduction;
            }

            value *= (1 + bristleReduction * CombatCoefficient.KStrengthening);
			
			// 暴击
            bool critical = CalculateCritical(ModifierType.PHYSICSDAMAGE, a, b);
			if (critical == true)
			{
				value *= CombatCoefficient.KCriticalMultiply;
			}

			// 波动
			value = DamageFluctuation(value);
			
			// 额外增减伤
            float physicsIncrease = a.Attributes.PhysicsIncrease;
            float physicsDecrease = b.Attributes.PhysicsDecrease;
            float physicsStrengthen = a.Attributes.PhysicsStrengthen;
            float physicsWeaken = b.Attributes.PhysicsWeaken;
			value = value * ( 1f + (physicsStrengthen + physicsWeaken) * CombatCoefficient.KStrengthening) + physicsIncrease + physicsDecrease;

            // 附加值
            value = DamageAddition(a, b, modifierProperty, value);
			
			// 吸血
            int vampire = CalculateVampire(ModifierType.PHYSICSDAMAGE, a, b, value);
            if (vampire > 0)
            {
                HealEvent healEvent = new HealEvent();
                healEvent.eventType = EventType.HEAL;
				healEvent.critical = false;
                healEvent.value = vampire;
                healEvent.attacker = a.Key;
                healEvent.attackee = a.Key;

                CombatManager.OnEvent(a.Key, healEvent);
            }

			// 反伤
            int thorns = CalculateThorns(ModifierType.PHYSICSDAMAGE, b, value);
            if (thorns > 0)
            {
                DamageEvent damageEvent = new DamageEvent();
                damageEvent.eventType = EventType.DAMAGE;
                damageEvent.critical = false;
                damageEvent.miss = false;
                damageEvent.value = thorns;
                damageEvent.attacker = b.Key;
                damageEvent.attackee = a.Key;
                damageEvent.damageType = DamageType.PHYSICS;

                CombatManager.OnEvent(a.Key, damageEvent);
            }
			
			int val = (int)value;
            if (val == 0)
            {
                val = 1;
            }

            DamageEvent event1 = new DamageEvent();
            event1.eventType = EventType.DAMAGE;
            event1.critical = critical;
            event1.miss = false;
            event1.value = val;
            event1.attacker = a.Key;
            event1.attackee = b.Key;
            event1.damageType = DamageType.PHYSICS;
            CombatManager.OnEvent(b.Key, event1);
		}
		
		/// <summary>
		/// Heal from a on b, scaled by a's magic and heal strengthen and reduced as a's level
		/// rises; only a positive result sends an event.
		/// </summary>
		public static void CalculateHeal(IAgent a, IAgent b, float value)
        {
            float magic = a.Attributes.Magic.Total;
            float strengthen = a.Attributes.HealStrengthen * CombatCoefficient.KStrengthening;
            // Example: value 10, magic 100 and HealStrengthen 0 give 1000 * KHealMultiply over
            // (KHealBasic + level * KHealLevel).
            value = value * magic * (1 + strengthen) / (CombatCoefficient.KHealBasic + a.Level * CombatCoefficient.KHealLevel) * CombatCoefficient.KHealMultiply;
			
			if(value > 0)
			{
	            HealEvent healEvent = new HealEvent();
	            healEvent.eventType = EventType.HEAL;
				healEvent.critical = false;
	            // Because of truncation, a result between 0 and 1 still sends an event, with a
	            // value of 0.
	            healEvent.value = (int)value;
	            healEvent.attacker = a.Key;
	            healEvent.attackee = b.Key;

	            CombatManager.OnEvent(b.Key, healEvent);
			}
        }
        #endregion
		
		#region 百分比加血
		/// <summary>
		/// Heals b by a percentage of a's max HP, not b's.
		/// </summary>
		public static void CalculateHealOverPercent(IAgent a, IAgent b, float value)
		{
			float mhp = a.Attributes.MHP.Total;
			// Example: an MHP of 2000 and a value of 10 give 20000 * KToPercent before truncation.
			value = mhp * value * CombatCoefficient.KToPercent;
			if(value > 0)
			{
				HealEvent healEvent = new HealEvent();
				healEvent.eventType = EventType.HEAL;
				healEvent.critical = false;
				healEvent.value = (int)value;
				healEvent.attacker = a.Key;
				healEvent.attackee = b.Key;
				
				CombatManager.OnEvent(b.Key, healEvent);
			}
		}
		#endregion
    }
}
