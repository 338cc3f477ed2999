/// <summary>
/// Plain data record for one skill: id, type, cast and cooldown times in seconds, energy and mana
/// costs, ranges, targeting, passive flag and level.
/// </summary>
public class Skill
{
    public int id;
    public mud.combat.SkillType skillType;
    public float casting;
    public float cooldown;
    public float energy;
    public int mana;
    public float attackRange;
    public mud.combat.SkillTipsType skillTipsType;
    public float range;
    public string skillTipEffect;
    public mud.combat.SkillTarget skillTarget;
    public bool passive;
    public mud.combat.CastCondition castCondition;
    public int level;

    public Skill()
    {

    }
}
