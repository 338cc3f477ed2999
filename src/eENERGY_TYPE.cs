
/// <summary>
/// energy.genergyinfo.energytype values.
/// </summary>
public enum eENERGY_TYPE
{
    SkillPoint = 0,
    Vitality = 1,
    HardBreadNum = 2,
}
