
/// <summary>
/// The game's systems and tutorial steps. The int value is the guide id (guide_c) and the id kept in
/// ui_info_manager.sys_openList once the system's guide has run.
/// </summary>
public enum sys_type
{
    none = 0,
    altar = 1,
    fuben = 2,
    name = 3,
    equip = 4,
    stage = 5,
    lvlstar = 6,
    lvlskill = 7,
    arena = 8,
    elitefuben = 9,
    pub = 10,
    summon = 11,
    expedition = 12,
    fuwen = 13,
    lvlupfuwen = 14,
    mine = 15,
    chengjiu = 16,
    chengjiu2 = 17,
    guild = 18,
    chengbao = 19,
    autoattack = 20,
    speedup = 21,
    fight = 22,
    herofight = 23,
    noobs1 = 24,
    noobs2 = 25,
    noobs3 = 26,
    noobs4 = 27,
    chengjiu3 = 29,
    summon1 = 30,
    noobs2_start = 31,
    noobs3_start = 32,
    noobs4_start = 33,
}
