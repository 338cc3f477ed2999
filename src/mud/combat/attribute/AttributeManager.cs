/*
 * Holds one combat agent's stats and applies every buff, damage, heal and energy change to them.
 * Compound stats are Attribute objects whose Basic, Percent and Numerical parts are changed in
 * place. Current pools and damage factors are plain floats. Buffs come in through ModifyAttribute,
 * which sends each ModifierType to its own handler. The handlers clamp results, keep current pools
 * in proportion when a maximum changes, and report HP, EP, death and speed changes to
 * CombatManager or the owning agent. Damage and heal events come in through OnEvent, and Owner
 * must be set before any handler that reports or raises events runs.
 */
using System;
using UnityEngine;
using mud.combat.agent;
using mud.combat.buff;
using mud.game.entity;

namespace mud.combat.attribute
{
    /// <summary>
    /// There is one instance per agent. A kill reaches the killer's own instance through
    /// caster.Attributes, so rewards pass through that instance's clamps and reports.
    /// </summary>
    public class AttributeManager
    {
        /// <summary>
        /// This is null after construction. The HP, EP, speed and event paths read Key, OnEvent and
        /// DamageToEnergy from it, so Owner must be assigned before any of them run.
        /// </summary>
        IAgent owner;

        #region Attributes

        public Attribute Strength = new Attribute(true);                //Primary Attribute. Strength.
        public Attribute Agility = new Attribute(true);                 //Primary Attribute. Agility.
        public Attribute Intelligence = new Attribute(true);            //Primary Attribute. Intelligence.

        /// <summary>
        /// Current HP is kept within 0 and MHP.Total by the HP handlers. A value at or below zero
        /// marks the agent as dead, and after that every HP handler returns without changing
        /// anything.
        /// </summary>
        public float HP = 0;                                                       //Current HP.
        public Attribute MHP = new Attribute(false);                     //Attribute. Normal Hp converted from strength.
        /// <summary>
        /// ModifyMP only caps current MP at MMP.Total. ModifyMMP only floors it at zero.
        /// </summary>
        public float MP = 0;                                                       //Current MP.
        public Attribute MMP = new Attribute(false);                     //Attribute. Normal Mp converted from intelligence.
        /// <summary>
        /// Spending, recovery, kill rewards and damage energy all go through ModifyEP. That method
        /// caps EP at MEP.Total and reports it to CombatManager.
        /// </summary>
        public float EP = 0;                                                       //Current EP.
        public Attribute MEP = new Attribute(false);                             //Attribute. Max Ep.

        public Attribute Physics = new Attribute(false);                                   //Physics Attack.
        public Attribute PhysicsArmor = new Attribute(false);                         //Physics Attack Armor.
        public Attribute PhysicsPenetrate = new Attribute(false);                //Physics Attack Penetrate.
        public Attribute PhysicsDodge = new Attribute(false);                      //Physics Attack Dodge.
        public Attribute PhysicsHit = new Attribute(false);                           //Physics Attack Hit.
        public Attribute PhysicsCritical = new Attribute(false);                   //Physics Attack Critical.
        public Attribute PhysicsVampire = new Attribute(false);                   //Physics Attack Vampire.

        public Attribute Magic = new Attribute(false);                                        //Magic Attack.
        public Attribute MagicArmor = new Attribute(false);                              //Magic Attack Armor.
        public Attribute MagicPenetrate = new Attribute(false);                     //Magic Attack Penetrate.
        public Attribute MagicDodge = new Attribute(false);                           //Magic Attack Dodge.
        public Attribute MagicHit = new Attribute(false);                                //Magic Attack Hit.
        public Attribute MagicCritical = new Attribute(false);                        //Magic Attack Critical.
        public Attribute MagicVampire = new Attribute(false);                       //Magic Attack Vampire.

        public Attribute Speed = new Attribute(false);                                       //Move Speed.
        public Attribute AttackSpeed = new Attribute(false);                             //Attack Speed.

        /// <summary>
        /// Increase, Strengthen and Thorns factors are floored at zero by their handlers, so they
        /// are never negative. Decrease and Weaken factors are capped at zero, so they are never
        /// positive.
        /// </summary>
        public float PhysicsIncrease = 0f;                                                   //Physics Damage increase related to caster.
        public float MagicIncrease = 0f;
        public float PureIncrease = 0f;
        public float PhysicsDecrease = 0f;                                                    //Physics Damage decrease related to target.
        public float MagicDecrease = 0f;
        public float PureDecrease = 0f;
        public float PhysicsStrengthen = 0f;                                                 //Physics Damage strength related to caster.
        public float MagicStrengthen = 0f;
        public float PureStrengthen = 0f;
        public float PhysicsWeaken = 0f;                                                     //Physics Damage weaken related to target.
        public float MagicWeaken = 0f;
        public float PureWeaken = 0f;
        public float PhysicsThorns = 0f;                                                   //Physics Damage thorns related to caster.
        public float MagicThorns = 0f;
        public float PureThorns = 0f;
        public float HealStrengthen = 0f;                                                              //Heal strengthen related to caster;
        public float EPArmor = 0f;                                                                           //Attack cost extra energy;
        public Attribute Threat = new Attribute(false);                                                //Threat

        /// <summary>
        /// The range factors follow the same sign rule: the Strengthen values stay at or above zero
        /// and the Weaken values stay at or below zero.
        /// </summary>
        public float AttackStrengthen = 0f;                                                            //Attack Range strengthen.
        public float SingleStrengthen = 0f;                                                              //Single Attack Range strengthen.
        public float DOTStrengthen = 0f;                                                                  //DOT Attack Range strengthen.
        public float AOEStrengthen = 0f;                                                                 //AOE Attack Range strengthen.
        public float AttackWeaken = 0f;                                                                     //Attack Range weeken.
        public float SingleWeaken = 0f;                                                                       //Single Attack Range weeken.
        public float DOTWeaken = 0f;                                                                            //DOT Attack Range weeken.
        public float AOEWeaken = 0f;                                                                             //AOE Attack Range weeken.

        /// <summary>
        /// ModifyRefresher stores this already multiplied by KToPercent. RefresherUltimate
        /// multiplies it by KToPercentScale before its roll.
        /// </summary>
        public float Refresher = 0f;                                                                            //ventilation power, decrease cold down.
        public float BristleReduction = 0f;                                                                //Reduction of bristle applied by attacks.
        public float Bristle = 0f;                                                                                  //Bristle. Special attribute of warrior.

        public float Necromastery = 0f;                                                                        //Necromastery. Special attribute of shaman.

        /// <summary>
        /// ModifySkillLevel sets this directly, so a new level replaces the old one instead of
        /// adding to it.
        /// </summary>
        public int FlameblastLevel = 0;                                                      //Level of 地爆天星

        public int EssenceShiftLevel = 0;                                                    //Level of Essence shift

        /// <summary>
        /// A negative value turns soul gain off, because ModifyNecromastery returns early while
        /// Soul is below zero. The -1 default stays in force until something sets Soul to zero or
        /// more.
        /// </summary>
        public int Soul = -1;                                                                                         //Soul elements.
        #endregion

        #region public functions
        public AttributeManager()
        {
            owner = null;
        }

        /// <summary>
        /// Assign this before routing any event or modifier here, because most handlers dereference
        /// the owner.
        /// </summary>
        public IAgent Owner { set { owner = value; } get { return owner; } }

        public void Clear()
        {
        }

        /// <summary>
        /// Changes one part of an Attribute in place, picked by attributeType. When resume is set,
        /// value is negated first, so resuming with the same arguments cancels the change. For
        /// example, BASIC 10 adds 10 to Basic and resuming it subtracts 10. INVALID and unknown
        /// types change nothing.
        /// </summary>
        public void Modify(Attribute attribute, AttributeType attributeType, float value, bool resume)
        {
            if (resume)
            {
                value = -value;
            }
            switch (attributeType)
            {
                case AttributeType.INVALID:
                    break;
                case AttributeType.BASIC:
                    attribute.Basic += value;
                    break;
                case AttributeType.PERCENT:
                    attribute.Percent += value;
                    break;
                case AttributeType.NUMERICAL:
                    attribute.Numerical += value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Float version used for the current pools. BASIC and NUMERICAL both add, and PERCENT
        /// scales: 200 with PERCENT 0.25 gives 200 * 1.25 = 250. When resume is set, value is
        /// negated first, so PERCENT multiplies by 1 - value instead. The float is passed by value,
        /// so the caller must store the returned result.
        /// </summary>
        public float Modify(float attribute, AttributeType attributeType, float value, bool resume)
        {
            if (resume)
            {
                value = -value;
            }
            switch (attributeType)
            {
                case AttributeType.INVALID:
                    break;
                case AttributeType.BASIC:
                    attribute = attribute + value;
                    break;
                case AttributeType.PERCENT:
                    attribute = attribute * (1 + value);
                    break;
                case AttributeType.NUMERICAL:
                    attribute = attribute + value;
                    break;
                default:
                    break;
            }
            return attribute;
        }

        /// <summary>
        /// Version with no type, used by the flat factor fields. The value is added, or subtracted
        /// when resume is set. This is why those handlers ignore their attributeType argument.
        /// </summary>
        public float Modify(float attribute, float value, bool resume)
        {
            if (resume)
            {
                value = -value;
            }
            attribute = attribute + value;
            return attribute;
        }

        /// <summary>
        /// Single entry point for modifiers. It forwards the arguments to the handler for
        /// modifierType. caster is the agent credited with the change, and the HP handlers use it
        /// for kill rewards. INVALID and unlisted types are ignored.
        /// </summary>
        public void ModifyAttribute(ModifierType modifierType, AttributeType attributeType, float value, bool resume = false, IAgent caster = null)
        {
            switch (modifierType)
            {
                case ModifierType.INVALID:
                    break;
                case ModifierType.STRENGTH:
                    ModifyStrength(attributeType, value, resume, caster);
                    break;
                case ModifierType.AGILITY:
                    ModifyAgility(attributeType, value, resume, caster);
                    break;
                case ModifierType.INTELLIGENCE:
                    ModifyIntelligence(attributeType, value, resume, caster);
                    break;
                case ModifierType.HP:
                    ModifyHP(attributeType, value, resume, caster);
                    break;
                case ModifierType.MHP:
                    ModifyMHP(attributeType, value, resume, caster);
                    break;
                case ModifierType.MP:
                    ModifyMP(attributeType, value, resume, caster);
                    break;
                case ModifierType.MMP:
                    ModifyMMP(attributeType, value, resume, caster);
                    break;
                case ModifierType.EP:
                    ModifyEP(attributeType, value, resume, caster);
                    break;
                case ModifierType.MEP:
                    ModifyMEP(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICS:
                    ModifyPhysics(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSARMOR:
                    ModifyPhysicsArmor(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSPENETRATE:
                    ModifyPhysicsPenetrate(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSDODGE:
                    ModifyPhysicsDodge(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSHIT:
                    ModifyPhysicsHit(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSCRITICAL:
                    ModifyPhysicsCritical(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSVAMPIRE:
                    ModifyPhysicsVampire(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGIC:
                    ModifyMagic(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICARMOR:
                    ModifyMagicArmor(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICPENETRATE:
                    ModifyMagicPenetrate(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICDODGE:
                    ModifyMagicDodge(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICHIT:
                    ModifyMagicHit(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICCRITICAL:
                    ModifyMagicCritical(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICVAMPIRE:
                    ModifyMagicVampire(attributeType, value, resume, caster);
                    break;
                case ModifierType.SPEED:
                    ModifySpeed(attributeType, value, resume, caster);
                    break;
                case ModifierType.ATTACKSPEED:
                    ModifyAttackSpeed(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSINCREASE:
                    ModifyPhysicsIncrease(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICINCREASE:
                    ModifyMagicIncrease(attributeType, value, resume, caster);
                    break;
                case ModifierType.PUREINCREASE:
                    ModifyPureIncrease(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSDECREASE:
                    ModifyPhysicsDecrease(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICDECREASE:
                    ModifyMagicDecrease(attributeType, value, resume, caster);
                    break;
                case ModifierType.PUREDECREASE:
                    ModifyPureDecrease(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSSTRENGTHEN:
                    ModifyPhysicsStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICSTRENGTHEN:
                    ModifyMagicStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.PURESTRENGTHEN:
                    ModifyPureStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSWEAKEN:
                    ModifyPhysicsWeaken(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICWEAKEN:
                    ModifyMagicWeaken(attributeType, value, resume, caster);
                    break;
                case ModifierType.PUREWEAKEN:
                    ModifyPureWeaken(attributeType, value, resume, caster);
                    break;
                case ModifierType.PHYSICSTHORNS:
                    ModifyPhysicsThorns(attributeType, value, resume, caster);
                    break;
                case ModifierType.MAGICTHORNS:
                    ModifyMagicThorns(attributeType, value, resume, caster);
                    break;
                case ModifierType.PURETHORNS:
                    ModifyPureThorns(attributeType, value, resume, caster);
                    break;
                case ModifierType.HEALSTRENGTHEN:
                    ModifyHealStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.EPARMOR:
                    ModifyEPArmor(attributeType, value, resume, caster);
                    break;
                case ModifierType.THREAT:
                    ModifyThreat(attributeType, value, resume, caster);
                    break;
                case ModifierType.ATTACKSTRENGTHEN:
                    ModifyAttackStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.SINGLESTRENGTHEN:
                    ModifySingleStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.DOTSTRENGTHEN:
                    ModifyDOTStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.AOESTRENGTHEN:
                    ModifyAOEStrengthen(attributeType, value, resume, caster);
                    break;
                case ModifierType.ATTACKWEAKEN:
                    ModifyAttackWeaken(attributeType, value, resume, caster);
                    break;
                case ModifierType.SINGLEWEAKEN:
                    ModifySingleWeaken(attributeType, value, resume, caster);
                    break;
                case ModifierType.DOTWEAKEN:
                    ModifyDOTWeaken(attributeType, value, resume, caster);
                    break;
                case ModifierType.AOEWEAKEN:
                    ModifyAOEWeaken(attributeType, value, resume, caster);
                    break;
                case ModifierType.REFRESHER:
                    ModifyRefresher(attributeType, value, resume, caster);
                    break;
                case ModifierType.BRISTLEREDUCTION:
                    ModifyBristleReduction(attributeType, value, resume ,caster);
                    break;
                case ModifierType.BRISTLE:
                    ModifyBristle(attributeType, value, resume, caster);
                    break;
                case ModifierType.NECROMASTERY:
                    // Necromastery goes to a handler that takes no attributeType. That handler
                    // changes Soul and Physics, not the Necromastery field.
                    ModifyNecromastery(value, resume, caster);
                    break;
                default:
                    break;
            }
        }

        public bool RefresherUltimate
        {
            // A new chance is rolled on every read, so two reads can disagree.
            // UnityEngine.Random.Range returns a float from 1 to KToPercentScale with both ends
            // included. A scaled Refresher at or above KToPercentScale therefore always succeeds,
            // and one below 1 never does.
            get { return Refresher * CombatCoefficient.KToPercentScale >= UnityEngine.Random.Range(1f, CombatCoefficient.KToPercentScale);}
        }
        #endregion

        #region Energy
        /// <summary>
        /// Adds EPArmor to the requested amount, truncates the sum toward zero and passes it to
        /// ModifyEP as a NUMERICAL change. For example, 30.7 with EPArmor 5 passes 35. The sign of
        /// the change is left to the caller, and the result is capped at MEP.Total.
        /// </summary>
        public void UseEnergy(float value)
        {
            value += EPArmor;
            ModifyEP(AttributeType.NUMERICAL, (int)value, false, owner);
        }

        /// <summary>
        /// A check with no side effects: an exact match between EP and value counts as enough.
        /// </summary>
        public bool Energy(float value)
        {
            return EP >= value;
        }

        /// <summary>
        /// Adds a fixed amount of EP for each skill type, truncated to an int, then capped and
        /// reported by ModifyEP. Skill types without a case add nothing.
        /// </summary>
        public void RecoveryEnergy(SkillType skillType)
        {
            switch (skillType)
            {
                case SkillType.GENERAL:
                    ModifyEP(AttributeType.NUMERICAL, (int)CombatCoefficient.KGeneralRecoveryEnergy, false, owner);
                    break;
                case SkillType.COMMON:
                    ModifyEP(AttributeType.NUMERICAL, (int)CombatCoefficient.KCommonRecoveryEnergy, false, owner);
                    break;
                case SkillType.ULTIMATE:
                    ModifyEP(AttributeType.NUMERICAL, (int)CombatCoefficient.KUltimateRecoveryEnergy, false, owner);
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Only DAMAGE and HEAL events change anything here, and both go through their own HP path
        /// with the event's attacker as caster.
        /// </summary>
        public void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DAMAGE:
                    {
                        // A DAMAGE event must be a DamageEvent at runtime; any other type throws
                        // InvalidCastException at this cast.
                        DamageEvent damage = (DamageEvent)(object)e;
                        // A missed attack changes no HP, grants no energy and sends no UI event.
                        if (!damage.miss)
                        {
                            // The attacker agent is looked up so the HP path can reward it on a
                            // kill and check whether it is alive.
                            IAgent source = CombatManager.GetAgent(damage.attacker);
                            // The value is made positive here and negated in the next call, so
                            // damage of either sign lowers HP. For example, both -120 and 120
                            // become a -120 change.
                            int damageValue = Mathf.Abs(damage.value);
                            ModifyHPDamage(AttributeType.NUMERICAL, -damageValue, false, source);
                            // The HP path still runs for zero damage and sends an HP update, but
                            // the floating UI event is only sent for a positive amount.
                            if (damageValue > 0)
                            {
                                CombatManager.OnUIEvent(owner.Key, damage);
                            }
                        }
                        break;
                    }

                case EventType.HEAL:
                    {
                        // A HEAL event must be a HealEvent at runtime, and heals have no miss
                        // check.
                        HealEvent heal = (HealEvent)(object)e;
                        IAgent source = CombatManager.GetAgent(heal.attacker);
                        // The absolute value is added, so a negative heal value still raises HP.
                        int healValue = Mathf.Abs(heal.value);
                        ModifyHPHeal(AttributeType.NUMERICAL, healValue, false, source);
                        if (healValue > 0)
                        {
                            CombatManager.OnUIEvent(owner.Key, heal);
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the level for the matching skill and ignores unknown buff types.
        /// </summary>
        public void ModifySkillLevel(LevelBuffType levelBuffType, int level)
        {
            switch (levelBuffType)
            {
                case LevelBuffType.FLAMEBLAST:
                    {
                        FlameblastLevel = level;
                        break;
                    }
                case LevelBuffType.ESSENCESHIFT:
                    {
                        EssenceShiftLevel = level;
                        break;
                    }
                default:
                    break;
            }
        }

        #region private functions
        void ModifyStrength(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
        }

        void ModifyAgility(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
        }

        void ModifyIntelligence(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
        }

        /// <summary>
        /// Damage path for HP. A dead agent is left as it is, which also prevents a second death
        /// event. After the change, HP is clamped to the range from 0 to MHP.Total. Reaching zero
        /// raises a P2P DeadEvent on the owner and on the UI. It also gives a living caster
        /// KKillEnergy EP and one Necromastery step, and reports the owner's EP as 0.
        /// </summary>
        void ModifyHPDamage(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            if (HP <= 0)
            {
                return;
            }
            // For the NUMERICAL damage that OnEvent sends, this simply adds the negative value.
            HP = Modify(HP, attributeType, value, resume);
            if (HP <= 0)
            {
                HP = 0;
                DeadEvent dead = new DeadEvent();
                dead.eventType = EventType.DEAD;
                dead.broadcastType = BroadcastType.P2P;
                owner.OnEvent(dead);
                CombatManager.OnUIEvent(owner.Key, dead);
                // The dead attacker check stops a caster who died in the same exchange from
                // collecting the reward.
                if (null != caster && !caster.Dead)
                {
                    // The reward goes through the caster's own manager and ModifyAttribute, so the
                    // caster's EP cap and its UI report apply.
                    caster.Attributes.ModifyAttribute(ModifierType.EP, AttributeType.NUMERICAL, (int)CombatCoefficient.KKillEnergy, false, caster);
                    caster.Attributes.ModifyAttribute(ModifierType.NECROMASTERY, AttributeType.NUMERICAL, 1, false, caster);
                }
                // Only the reported EP is zero. The EP field keeps its value.
                CombatManager.OnUpdateEP(owner.Key, 0, (int)MEP.Total);
            }
            else if (HP > MHP.Total)
            {
                HP = MHP.Total;
            }
            // This runs whether or not the hit killed, and it needs a living caster even though
            // the energy goes to this agent. The lost share of MHP.Total becomes EP. For example,
            // value -200, MHP.Total 1000 and DamageToEnergy 50 give -10, which is flipped to 10
            // EP.
            if (null != caster && !caster.Dead && !resume)
            {
                int energy = (int)(value / MHP.Total * owner.DamageToEnergy);
                // A positive value, meaning HP went up, grants no energy.
                energy = energy > 0f ? 0 : -energy;
                // ModifyEP reports EP again, so after a kill this update arrives after the zero
                // report.
                ModifyEP(AttributeType.NUMERICAL, energy, false, caster);
            }
            // HP is reported last so the UI sees the clamped value.
            CombatManager.OnUpdateHP(owner.Key, (int)HP, (int)MHP.Total);
        }

        /// <summary>
        /// Heal path. It has the same early return for dead agents and the same clamp to MHP.Total
        /// as the damage path, but no kill reward and no energy gain. The death branch is reached
        /// only when the change is negative, for example when resume negates it.
        /// </summary>
        void ModifyHPHeal(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            if (HP <= 0)
            {
                return;
            }
            HP = Modify(HP, attributeType, value, resume);
            if (HP <= 0)
            {
                HP = 0;
                DeadEvent dead = new DeadEvent();
                dead.eventType = EventType.DEAD;
                dead.broadcastType = BroadcastType.P2P;
                owner.OnEvent(dead);
                CombatManager.OnUIEvent(owner.Key, dead);
                CombatManager.OnUpdateEP(owner.Key, 0, (int)MEP.Total);
            }
            else if (HP > MHP.Total)
            {
                HP = MHP.Total;
            }
            CombatManager.OnUpdateHP(owner.Key, (int)HP, (int)MHP.Total);
        }

        /// <summary>
        /// Generic HP change used by ModifierType.HP. It credits a living caster with a kill like
        /// the damage path, but grants no energy for HP lost. Here PERCENT scales current HP, so
        /// 400 HP with PERCENT -0.25 becomes 300.
        /// </summary>
        void ModifyHP(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            if (HP <= 0)
            {
                return;
            }
            HP = Modify(HP, attributeType, value, resume);
            if (HP <= 0)
            {
                HP = 0;
                DeadEvent dead = new DeadEvent();
                dead.eventType = EventType.DEAD;
                dead.broadcastType = BroadcastType.P2P;
                owner.OnEvent(dead);
                CombatManager.OnUIEvent(owner.Key, dead);
                if (caster != null && !caster.Dead)
                {
                    caster.Attributes.ModifyAttribute(ModifierType.EP, AttributeType.NUMERICAL, (int)CombatCoefficient.KKillEnergy, false, caster);
                    caster.Attributes.ModifyAttribute(ModifierType.NECROMASTERY, AttributeType.NUMERICAL, 1, false, caster);
                }
                CombatManager.OnUpdateEP(owner.Key, 0, (int)MEP.Total);
            }
            else if (HP > MHP.Total)
            {
                HP = MHP.Total;
            }
            CombatManager.OnUpdateHP(owner.Key, (int)HP, (int)MHP.Total);
        }

        /// <summary>
        /// Changes maximum HP and moves current HP by the share ScaleUtility computes, so a
        /// NUMERICAL change keeps the same fill ratio. For example, HP 500, MHP.Total 1000 and +200
        /// give a share of 200 * 500 / 1000 = 100, so HP becomes 600. Resuming later gives a share
        /// of 200 * 600 / 1200 = 100, which is taken back off.
        /// </summary>
        void ModifyMHP(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            // The share is computed before MHP changes, so it uses the old MHP.Total.
            float percent = ScaleUtility(attributeType, value, HP, MHP);
            Modify(MHP, attributeType, value, resume);
            HP = Modify(HP, attributeType, percent, resume);
            // HP is only floored here. It is not capped at the new maximum, and a drop to zero
            // raises no death event.
            if (HP <= 0)
            {
                HP = 0;
            }
        }

        /// <summary>
        /// A negative change can leave MP below zero, because only the upper cap is applied.
        /// </summary>
        void ModifyMP(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            MP = Modify(MP, attributeType, value, resume);
            if (MP >= MMP.Total)
            {
                MP = MMP.Total;
            }
        }

        /// <summary>
        /// Works like ModifyMHP for mana: the share comes from the old MMP, and MP is floored at
        /// zero but not capped.
        /// </summary>
        void ModifyMMP(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            float percent = ScaleUtility(attributeType, value, MP, MMP);
            Modify(MMP, attributeType, value, resume);
            MP = Modify(MP, attributeType, percent, resume);
            if (MP <= 0)
            {
                MP = 0;
            }
        }

        /// <summary>
        /// Only the upper cap is applied here. Every EP change ends with a report of EP and
        /// MEP.Total to CombatManager.
        /// </summary>
        void ModifyEP(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            EP = Modify(EP, attributeType, value, resume);
            if (EP >= MEP.Total)
            {
                EP = MEP.Total;
            }

            CombatManager.OnUpdateEP(owner.Key, (int)EP, (int)MEP.Total);
        }

        /// <summary>
        /// Works like ModifyMHP for energy and keeps the EP fill ratio for NUMERICAL changes.
        /// Unlike ModifyEP, it sends no UI report.
        /// </summary>
        void ModifyMEP(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            float percent = ScaleUtility(attributeType, value, EP, MEP);
            Modify(MEP, attributeType, value, resume);
            EP = Modify(EP, attributeType, percent, resume);
            if (EP <= 0)
            {
                EP = 0;
            }
        }

        /// <summary>
        /// Plain stat handlers like this one only change the Attribute. Unlike ModifySpeed and
        /// ModifyAttackSpeed, they raise no event.
        /// </summary>
        void ModifyPhysics(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(Physics, attributeType, value, resume);
        }

        void ModifyPhysicsArmor(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(PhysicsArmor, attributeType, value, resume);
        }

        void ModifyPhysicsPenetrate(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(PhysicsPenetrate, attributeType, value, resume);
        }

        void ModifyPhysicsDodge(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(PhysicsDodge, attributeType, value, resume);
        }

        void ModifyPhysicsHit(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(PhysicsHit, attributeType, value, resume);
        }

        void ModifyPhysicsCritical(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(PhysicsCritical, attributeType, value, resume);
        }

        void ModifyPhysicsVampire(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(PhysicsVampire, attributeType, value, resume);
        }

        void ModifyMagic(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(Magic, attributeType, value, resume);
        }

        void ModifyMagicArmor(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(MagicArmor, attributeType, value, resume);
        }

        void ModifyMagicPenetrate(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(MagicPenetrate, attributeType, value, resume);
        }

        void ModifyMagicDodge(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(MagicDodge, attributeType, value, resume);
        }

        void ModifyMagicHit(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(MagicHit, attributeType, value, resume);
        }

        void ModifyMagicCritical(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(MagicCritical, attributeType, value, resume);
        }

        void ModifyMagicVampire(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(MagicVampire, attributeType, value, resume);
        }

        /// <summary>
        /// After the Attribute changes, the owner receives a MOVESPEED event carrying Speed.Total
        /// scaled by KSpeed. This happens both when a buff is applied and when it is resumed.
        /// </summary>
        void ModifySpeed(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(Speed, attributeType, value, resume);
            ChangeMoveSpeedEvent move = new ChangeMoveSpeedEvent();
            move.eventType = EventType.MOVESPEED;
            move.speed = Speed.Total * CombatCoefficient.KSpeed;
            owner.OnEvent(move);
        }
        /// <summary>
        /// Works the same way for attack speed: the owner gets an ATTACKSPEED event with
        /// AttackSpeed.Total scaled by KAttackSpeedNormalize.
        /// </summary>
        void ModifyAttackSpeed(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(AttackSpeed, attributeType, value, resume);
            ChangeAttackSpeedEvent attackSpeed = new ChangeAttackSpeedEvent();
            attackSpeed.eventType = EventType.ATTACKSPEED;
            attackSpeed.speed = AttackSpeed.Total * CombatCoefficient.KAttackSpeedNormalize;
            owner.OnEvent(attackSpeed);
        }

        /// <summary>
        /// attributeType is ignored. The value is added, or subtracted on resume, and the result is
        /// floored at zero. For example, 0.1 with a -0.3 change ends at 0 instead of -0.2.
        /// </summary>
        void ModifyPhysicsIncrease(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PhysicsIncrease = Modify(PhysicsIncrease, value, resume);
            if (PhysicsIncrease <= 0f)
            {
                PhysicsIncrease = 0f;
            }
        }

        void ModifyMagicIncrease(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            MagicIncrease = Modify(MagicIncrease, value, resume);
            if (MagicIncrease <= 0f)
            {
                MagicIncrease = 0f;
            }
        }

        void ModifyPureIncrease(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PureIncrease = Modify(PureIncrease, value, resume);
            if (PureIncrease <= 0f)
            {
                PureIncrease = 0f;
            }
        }

        /// <summary>
        /// The result is kept at or below zero. From 0, a positive change is dropped, while -0.2
        /// with -0.1 gives -0.3.
        /// </summary>
        void ModifyPhysicsDecrease(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PhysicsDecrease = Modify(PhysicsDecrease, value, resume);
            if (PhysicsDecrease >= 0f)
            {
                PhysicsDecrease = 0f;
            }
        }

        void ModifyMagicDecrease(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            MagicDecrease = Modify(MagicDecrease, value, resume);
            if (MagicDecrease >= 0f)
            {
                MagicDecrease = 0f;
            }
        }

        void ModifyPureDecrease(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PureDecrease = Modify(PureDecrease, value, resume);
            if (PureDecrease >= 0f)
            {
                PureDecrease = 0f;
            }
        }

        /// <summary>
        /// Same rule as the Increase factors: the value is added and floored at zero.
        /// </summary>
        void ModifyPhysicsStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PhysicsStrengthen = Modify(PhysicsStrengthen, value, resume);
            if (PhysicsStrengthen <= 0f)
            {
                PhysicsStrengthen = 0f;
            }
        }

        void ModifyMagicStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            MagicStrengthen = Modify(MagicStrengthen, value, resume);
            if (MagicStrengthen <= 0f)
            {
                MagicStrengthen = 0f;
            }
        }

        void ModifyPureStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PureStrengthen = Modify(PureStrengthen, value, resume);
            if (PureStrengthen <= 0f)
            {
                PureStrengthen = 0f;
            }
        }

        /// <summary>
        /// Same rule as the Decrease factors: any result above zero becomes 0.
        /// </summary>
        void ModifyPhysicsWeaken(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PhysicsWeaken = Modify(PhysicsWeaken, value, resume);
            if (PhysicsWeaken >= 0f)
            {
                PhysicsWeaken = 0f;
            }
        }

        void ModifyMagicWeaken(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            MagicWeaken = Modify(MagicWeaken, value, resume);
            if (MagicWeaken >= 0f)
            {
                MagicWeaken = 0f;
            }
        }

        void ModifyPureWeaken(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PureWeaken = Modify(PureWeaken, value, resume);
            if (PureWeaken >= 0f)
            {
                PureWeaken = 0f;
            }
        }

        /// <summary>
        /// The value is floored at zero after each change.
        /// </summary>
        void ModifyPhysicsThorns(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PhysicsThorns = Modify(PhysicsThorns, value, resume);

            if (PhysicsThorns <= 0f)
            {
                PhysicsThorns = 0f;
            }
        }

        void ModifyMagicThorns(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            MagicThorns = Modify(MagicThorns, value, resume);
            if (MagicThorns <= 0f)
            {
                MagicThorns = 0f;
            }
        }

        void ModifyPureThorns(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            PureThorns = Modify(PureThorns, value, resume);
            if (PureThorns <= 0f)
            {
                PureThorns = 0f;
            }
        }

        /// <summary>
        /// attributeType is ignored and the value is floored at zero.
        /// </summary>
        void ModifyHealStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            HealStrengthen = Modify(HealStrengthen, value, resume);
            if (HealStrengthen <= 0f)
            {
                HealStrengthen = 0f;
            }
        }

        /// <summary>
        /// The value is floored at zero, so UseEnergy never adds a negative EPArmor.
        /// </summary>
        void ModifyEPArmor(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            EPArmor = Modify(EPArmor, value, resume);
            if (EPArmor <= 0f)
            {
                EPArmor = 0f;
            }
        }

        /// <summary>
        /// Threat is an Attribute, so unlike the flat factors it honors attributeType.
        /// </summary>
        void ModifyThreat(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Modify(Threat, attributeType, value, resume);
        }

        /// <summary>
        /// The range Strengthen factors are added and floored at zero.
        /// </summary>
        void ModifyAttackStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            AttackStrengthen = Modify(AttackStrengthen, value, resume);
            if (AttackStrengthen <= 0f)
            {
                AttackStrengthen = 0f;
            }
        }

        void ModifySingleStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            SingleStrengthen = Modify(SingleStrengthen, value, resume);
            if (SingleStrengthen <= 0f)
            {
                SingleStrengthen = 0f;
            }
        }

        void ModifyDOTStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            DOTStrengthen = Modify(DOTStrengthen, value, resume);
            if (DOTStrengthen <= 0f)
            {
                DOTStrengthen = 0f;
            }
        }

        void ModifyAOEStrengthen(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            AOEStrengthen = Modify(AOEStrengthen, value, resume);
            if (AOEStrengthen <= 0f)
            {
                AOEStrengthen = 0f;
            }
        }

        /// <summary>
        /// The range Weaken factors are added and capped at zero.
        /// </summary>
        void ModifyAttackWeaken(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            AttackWeaken = Modify(AttackWeaken, value, resume);
            if (AttackWeaken >= 0f)
            {
                AttackWeaken = 0f;
            }
        }

        void ModifySingleWeaken(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            SingleWeaken = Modify(SingleWeaken, value, resume);
            if (SingleWeaken >= 0f)
            {
                SingleWeaken = 0f;
            }
        }

        void ModifyDOTWeaken(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            DOTWeaken = Modify(DOTWeaken, value, resume);
            if (DOTWeaken >= 0f)
            {
                DOTWeaken = 0f;
            }
        }

        void ModifyAOEWeaken(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            AOEWeaken = Modify(AOEWeaken, value, resume);
            if (AOEWeaken >= 0f)
            {
                AOEWeaken = 0f;
            }
        }

        void ModifyRefresher(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            // The value is multiplied by KToPercent before it is added, so Refresher is stored in
            // that scaled unit. It is then floored at zero.
            Refresher = Modify(Refresher, value * CombatCoefficient.KToPercent, resume);
            if (Refresher <= 0f)
            {
                Refresher = 0f;
            }
        }

        /// <summary>
        /// The value is floored at zero after each change.
        /// </summary>
        void ModifyBristleReduction(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            BristleReduction = Modify(BristleReduction, value, resume);
            if (BristleReduction <= 0f)
            {
                BristleReduction = 0f;
            }
        }

        /// <summary>
        /// The value is floored at zero after each change.
        /// </summary>
        void ModifyBristle(AttributeType attributeType, float value, bool resume, IAgent caster)
        {
            Bristle = Modify(Bristle, value, resume);
            if (Bristle <= 0f)
            {
                Bristle = 0f;
            }
        }
        /// <summary>
        /// Does nothing while Soul is negative. Otherwise Soul grows by value truncated to an int,
        /// and Physics gains value * Necromastery as a NUMERICAL change. A kill passes 1, which
        /// adds the current Necromastery once to Physics.
        /// </summary>
        void ModifyNecromastery(float value, bool resume, IAgent caster)
        {
            if (Soul < 0)
            {
                return;
            }
            Soul += (int)value;
            ModifyPhysics(AttributeType.NUMERICAL, value * Necromastery, false, caster);
        }

        /// <summary>
        /// Returns how far the current pool should move when its maximum changes, computed from the
        /// maximum's values before the change. NUMERICAL gives value * current / max.Total, which
        /// is the change scaled by how full the pool is: 200 * 300 / 600 = 100. BASIC also
        /// multiplies by max.Percent, and PERCENT uses max.Basic * value. INVALID and unknown types
        /// return 0, so current stays where it is.
        /// </summary>
        float ScaleUtility(AttributeType attributeType, float value, float current, Attribute max)
        {
            switch (attributeType)
            {
                case AttributeType.INVALID:
                    return 0;
                case AttributeType.BASIC:
                    return value * max.Percent * current / max.Total;
                case AttributeType.PERCENT:
                    return max.Basic * value * current / max.Total;
                case AttributeType.NUMERICAL:
                    return value * current / max.Total;
                default:
                    return 0;
            }
        }
        #endregion
    }
}
