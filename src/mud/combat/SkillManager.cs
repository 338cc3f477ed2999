/*
 * Holds one agent's skills and decides which one it may cast next and when. Add sorts skills by
 * type: the basic attack and active common skills go into a table by id, passives into a list, and
 * one ultimate is kept apart. SetSequence sets a rotation of ids. NextSkill offers the skill at
 * the current rotation position once the next-skill time has passed. Use starts a cast, sets the
 * next-skill and cast-end times and steps the rotation. Excute is called repeatedly and ends basic
 * and common casts when their time passes. Owner must be set before Excute, Ultimate, Use or
 * ProcessPassiveSkill are called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mud.combat
{
    public class SkillManager
    {
        /// <summary>
        /// Rotation of skill ids. The index field points at the entry NextSkill offers, and Count
        /// holds the rotation's length as of the last SetSequence.
        /// </summary>
        private List<int> sequences;
        private int Count;
        private Skill ultimate;
        private Dictionary<int, Skill> initiatives;
        private List<Skill> passives;
        private Skill general;
        /// <summary>
        /// Cooldown of the basic attack when it was added. AttackSpeed scales from this base.
        /// </summary>
        private float basicAttackSpeed;
        /// <summary>
        /// Real time at which the next skill may be offered. Negative infinity means at once.
        /// </summary>
        private float delta;
        /// <summary>
        /// Type of the cast in progress. Together with casting, INVALID and positive infinity mean
        /// no cast is running.
        /// </summary>
        private SkillType skillType;
        private float casting;
        private int index;
        private Skill initiative;
        private int id;
        private mud.combat.agent.IAgent owner;
        public SkillManager()
        {
            this.sequences = new List<int>();
            this.Count = 0;
            this.ultimate = null;
            this.initiatives = new Dictionary<int, Skill>();
            this.passives = new List<Skill>();
            this.general = null;
            this.basicAttackSpeed = 1.0f;
            this.delta = float.NegativeInfinity;
            this.skillType = SkillType.INVALID;
            this.casting = float.PositiveInfinity;
            this.index = 0;
            this.initiative = null;
            this.id = 0;
            this.owner = null;
        }

        public mud.combat.agent.IAgent Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Restores the constructor values, except that the three collections end up null rather
        /// than empty. After this, NextSkill returns null.
        /// </summary>
        public void Clear()
        {
            if (this.sequences != null)
            {
                this.sequences.Clear();
                this.sequences = null;
            }
            this.Count = 0;
            this.ultimate = null;
            if (this.initiatives != null)
            {
                this.initiatives.Clear();
                this.initiatives = null;
            }
            if (this.passives != null)
            {
                this.passives.Clear();
                this.passives = null;
            }
            this.general = null;
            this.basicAttackSpeed = 1.0f;
            this.delta = float.NegativeInfinity;
            this.skillType = SkillType.INVALID;
            this.casting = float.PositiveInfinity;
            this.index = 0;
            this.initiative = null;
            this.id = 0;
            this.owner = null;
        }

        /// <summary>
        /// Ends a basic or common cast once its end time has passed, returns energy to the owner
        /// for that type, and goes back to idle. Ultimate and rune casts are left as they are, so
        /// skillType stays ULTIMATE until the next Use.
        /// </summary>
        public void Excute()
        {
            switch (skillType)
            {
                case SkillType.INVALID:
                    break;
                case SkillType.GENERAL:
                    {
                        if (casting < Time.realtimeSinceStartup)
                        {
                            this.owner.Attributes.RecoveryEnergy(SkillType.GENERAL);
                            skillType = SkillType.INVALID;
                            casting = float.PositiveInfinity;
                        }
                    }
                    break;
                case SkillType.COMMON:
                    {
                        if (casting < Time.realtimeSinceStartup)
                        {
                            this.owner.Attributes.RecoveryEnergy(SkillType.COMMON);
                            skillType = SkillType.INVALID;
                            casting = float.PositiveInfinity;
                        }
                    }
                    break;
                case SkillType.ULTIMATE:
                    break;
                case SkillType.RUNE:
                    break;
                default:
                    break;
            }
        }

        public void OnEvent(IEvent e)
        {
            EventType type = e.eventType;
            switch (type)
            {
                case EventType.INTERRUPT:
                    Interrupt();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Cancels a basic or common cast without the energy recovery that Excute would give.
        /// Ultimate and rune casts are unaffected.
        /// </summary>
        public void Interrupt()
        {
            switch (skillType)
            {
                case SkillType.INVALID:
                    break;
                case SkillType.GENERAL:
                    {
                        skillType = SkillType.INVALID;
                        casting = float.PositiveInfinity;
                    }
                    break;
                case SkillType.COMMON:
                    {
                        skillType = SkillType.INVALID;
                        casting = float.PositiveInfinity;
                    }
                    break;
                case SkillType.ULTIMATE:
                    break;
                case SkillType.RUNE:
                    break;
                default:
                    break;
            }
        }

        public Skill NextSkill
        {
            get
            {
                // Nothing is offered before a rotation is set, while the next-skill time still
                // lies ahead, or when the rotation id is not in the active table, such as a
                // passive or ultimate id. Only Use moves the index.
                if (this.Count == 0 || this.sequences == null)
                    return null;
                if (this.delta <= UnityEngine.Time.realtimeSinceStartup)
                {
                    int id = this.sequences[index];
                    if (this.initiatives.ContainsKey(id))
                        return this.initiatives[id];
                }
                return null;
            }
        }

        public Skill Ultimate
        {
            get
            {
                // The ultimate is offered only when the owner's Energy check with the ultimate's
                // energy cost passes.
                if (this.ultimate != null && this.owner.Attributes.Energy(this.ultimate.energy))
                    return this.ultimate;
                return null;
            }
        }

        /// <summary>
        /// 普攻攻速
        /// </summary>
        public float AttackSpeed
        {
            // The getter gives the ratio of the current cooldown to the base. With a base of 1.5,
            // setting 0.5 gives a cooldown of 0.75, and reading it back gives 0.5. A GENERAL skill
            // must have been added first. The cooldown changes on the same Skill object kept in
            // the active table, so Use picks up the new value.
            get { return this.general.cooldown / this.basicAttackSpeed; }
            set
            {
                this.general.cooldown = this.basicAttackSpeed * value;
            }
        }

        public void ProcessPassiveSkill()
        {
            int count = passives.Count;
            for (int i = 0; i < count; i++)
            {
                // Each passive fires at its own level, with the owner as both caster and target
                // and zero position and direction.
                CombatManager.OnSkill(passives[i].id, passives[i].level, this.owner.Key,this.owner.Key,Vector3.zero,Vector3.zero);
            }
        }

        public bool AIDeadInterrupt
        {
            get
            {
                // True only while a basic or common cast is still running, that is, while its end
                // time has not yet passed.
                switch (skillType)
                {
                    case SkillType.INVALID:
                        return false;
                    case SkillType.GENERAL:
                        return casting >= Time.realtimeSinceStartup;
                    case SkillType.COMMON:
                        return casting >= Time.realtimeSinceStartup;
                    case SkillType.ULTIMATE:
                        return false;
                    case SkillType.RUNE:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public SkillType CurrentSkillType
        {
            get
            {
                return skillType;
            }
        }

        public bool Use(int id)
        {
            // The ultimate is matched first, so an id shared with an active skill goes to the
            // ultimate.
            if (this.ultimate != null && this.ultimate.id == id)
            {
                // Energy is charged by passing the negated cost, unless the owner's
                // RefresherUltimate flag is set.
                if (!owner.Attributes.RefresherUltimate)
                {
                    this.owner.Attributes.UseEnergy(-this.ultimate.energy);
                }
                this.delta = this.ultimate.cooldown + UnityEngine.Time.realtimeSinceStartup;
                this.casting = this.ultimate.casting + UnityEngine.Time.realtimeSinceStartup;
                // The next-skill time is the later of the cooldown end and the cast end, so no
                // skill is offered during a cast. At time 10 with cooldown 1 and casting 2, both
                // become 12. Using the ultimate does not step the rotation.
                this.delta = this.delta < this.casting ? this.casting : this.delta;
                this.skillType = this.ultimate.skillType;
                return true;
            }
            else
            {
                if (this.initiatives.ContainsKey(id))
                {
                    this.initiative = this.initiatives[id];
                    this.delta = this.initiative.cooldown + UnityEngine.Time.realtimeSinceStartup;
                    this.casting = this.initiative.casting + UnityEngine.Time.realtimeSinceStartup;
                    this.delta = this.delta < this.casting ? this.casting : this.delta;
                    this.skillType = this.initiative.skillType;
                    // The rotation steps on any successful active use, whether or not the id
                    // matched the current entry. With Count 3, index 2 wraps to 0.
                    this.index++;
                    if (this.index >= this.Count)
                        this.index -= this.Count;
                    return true;
                }
            }
            // An unknown id changes no state.
            return false;
        }

        public void Add(Skill s)
        {
            if (s == null)
            {
                return;
            }
            // For GENERAL and COMMON skills, the first skill with a given id wins and later
            // duplicates are dropped. A new ULTIMATE replaces the old one. INVALID and RUNE skills
            // are not kept.
            switch (s.skillType)
            {
                case SkillType.INVALID:
                    break;
                case SkillType.GENERAL:
                    {
                        if (!this.initiatives.ContainsKey(s.id))
                        {
                            this.initiatives.Add(s.id, s);
                            this.general = s;
                            // A non-positive cooldown becomes 1 before it is taken as the base, so
                            // AttackSpeed has a positive base to divide by.
                            if (this.general.cooldown <= 0)
                                this.general.cooldown = 1;
                            basicAttackSpeed = this.general.cooldown;
                        }
                    }
                    break;
                case SkillType.COMMON:
                    {
                        if (!s.passive)
                        {
                            if (!this.initiatives.ContainsKey(s.id))
                            {
                                this.initiatives.Add(s.id, s);
                            }
                        }
                        else
                        {
                            this.passives.Add(s);
                        }
                    }
                    break;
                case SkillType.ULTIMATE:
                    this.ultimate = s;
                    break;
                case SkillType.RUNE:
                    break;
                default:
                    break;
            }
        }

        public void SetSequence(List<int> sequences)
        {
            // A null list is ignored. Otherwise the ids are copied, so later changes to the
            // caller's list have no effect here.
            if (sequences == null)
            {
                return;
            }
            this.sequences.Clear();
            int count = sequences.Count;
            for (int i = 0; i < count; i++)
            {
                this.sequences.Add(sequences[i]);
            }
            // The rotation index is kept, unless a shorter sequence would leave it past the end.
            this.Count = this.sequences.Count;
            if (this.index >= this.Count)
                this.index = 0;
        }

        public float NextSkillTime
        {
            // Negative infinity until the first Use.
            get { return delta; }
        }
    }
}
