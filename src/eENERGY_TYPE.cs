/// <summary>
/// energy.genergyinfo.energytype values: 0 skill points, 1 vitality, 2 bread (UIHeroOp asks 0, UIMine asks 2).
/// </summary>
public enum eENERGY_TYPE
{
	SkillPoint = 0,
	Vitality = 1,
	HardBreadNum = 2,
}
