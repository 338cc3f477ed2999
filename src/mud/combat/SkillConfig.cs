using System.Collections.Generic;
using mud.combat.spell;

namespace mud.combat
{
    /// <summary>
    /// One skill as XMLSpell reads it. index is the running buff counter while it is parsed;
    /// GetSkill copies the plain values into a new Skill for a SkillManager.
    /// </summary>
    public class SkillConfig
    {
        public int id;
        public int index;
        public SkillType skillType;
        public float casting;
        public float cooldown;
        public float energy;
        public int mana;
        public float attackRange;
        public float range;
        public SkillTipsType skillTipsType;
        public string skillTipEffect;
        public SkillTarget skillTarget;
        public bool passive;
        public CastCondition castCondition;
        public string name;
        public string icon;
        public string info;
        public List<string> prefabs;
        public List<int> modifiers;
        public ISpellConfig spell;

        public Skill GetSkill()
        {
            Skill skill = new Skill();
            skill.id = id;
            skill.skillType = skillType;
            skill.casting = casting;
            skill.cooldown = cooldown;
            skill.energy = energy;
            skill.mana = mana;
            skill.attackRange = attackRange;
            skill.skillTipsType = skillTipsType;
            skill.range = range;
            skill.skillTipEffect = skillTipEffect;
            skill.skillTarget = skillTarget;
            skill.passive = passive;
            skill.castCondition = castCondition;
            return skill;
        }
    }
}
