namespace mud.combat
{
    /// <summary>
    /// COMMON is zero, so an unset cast condition defaults to COMMON rather than to an invalid
    /// value.
    /// </summary>
    public enum CastCondition
    {
        COMMON,
        INJURED,
        HASENEMY
    }
    /// <summary>
    /// INVALID is zero, so a default-initialized entity type reads as invalid.
    /// </summary>
    public enum EntityType
    {
        INVALID,
        ENTITY,
        MISSILE,
        TRAP
    }
    /// <summary>
    /// MAX follows MISSIONCOMPLETE and equals the count of members before it, 14; new events go
    /// above MAX so the count stays right.
    /// </summary>
    public enum EventType
    {
        INVALID,
        DEBUFF,
        BUFF,
        MOVESPEED,
        ATTACKSPEED,
        INTERRUPT,
        DAMAGE,
        HEAL,
        ENERGY,
        DEAURE,
        DEAD,
        CORPSE,
        USESKILL,
        MISSIONCOMPLETE,
        MAX,
        ET_CHANGE_MOVE_SPEED = MOVESPEED,
        ET_CHANGE_ATTACK_SPEED = ATTACKSPEED,
        ET_DEAD = DEAD,
        ET_USE_SKILL = USESKILL,
        ET_MISSION_COMPLETE = MISSIONCOMPLETE,
        ET_INTERRUPET = INTERRUPT
    }
    /// <summary>
    /// Each value is a single bit, so interrupts combine with | and are tested with &amp;, and
    /// INVALID as zero means no interrupt. Example: MOVE | STUN is 2 | 4 = 6. The next kind would
    /// need 1 &lt;&lt; 10.
    /// </summary>
    public enum InterruptType
    {
        INVALID = 0,
        TARGETDEAD = 1 << 0,
        MOVE = 1 << 1,
        STUN = 1 << 2,
        FREEZE = 1 << 3,
        BEATOFF = 1 << 4,
        KNOCK = 1 << 5,
        KNOCKDOWN = 1 << 6,
        SILENCE = 1 << 7,
        TAUNT = 1 << 8,
        IMPRISONMENT = 1 << 9
    }
    public enum ModifierProperty
    {
        INVALID,
        BASIC,
        ATTACK,
        SINGLE,
        DOT,
        AOE,
        HEAL
    }
    /// <summary>
    /// Explicit values split this enum into ranges: base stats from 1 up to MAX, percent modifiers
    /// from 101, coefficients from 1001, generic values from 2001 and damage kinds from 2101.
    /// Members after an explicit one count on from it, e.g. SINGLESTRENGTHEN is 102 and AOEWEAKEN
    /// is 108. MAX closes only the base range, not the whole enum.
    /// </summary>
    public enum ModifierType
    {
        /// <summary>
        /// invalid type.
        /// </summary>
        INVALID,
        /// <summary>
        /// strength.
        /// </summary>
        STRENGTH,
        /// <summary>
        /// agility.
        /// </summary>
        AGILITY,
        /// <summary>
        /// intelligence.
        /// </summary>
        INTELLIGENCE,
        /// <summary>
        /// 当前生命值.
        /// </summary>
        HP,
        /// <summary>
        /// 最大生命值.
        /// </summary>
        MHP,
        /// <summary>
        /// 当前法力值.
        /// </summary>
        MP,
        /// <summary>
        /// 最大法力值.
        /// </summary>
        MMP,
        /// <summary>
        /// 当前怒气值.
        /// </summary>
        EP,
        /// <summary>
        /// 最大怒气值.
        /// </summary>
        MEP,
        /// <summary>
        /// 物理攻击力.
        /// </summary>
        PHYSICS,
        /// <summary>
        /// 物理护甲值.
        /// </summary>
        PHYSICSARMOR,
        /// <summary>
        /// 穿甲值.
        /// </summary>
        PHYSICSPENETRATE,
        /// <summary>
        /// 躲闪值.
        /// </summary>
        PHYSICSDODGE,
        /// <summary>
        /// 命中值.
        /// </summary>
        PHYSICSHIT,
        /// <summary>
        /// 暴击值.
        /// </summary>
        PHYSICSCRITICAL,
        /// <summary>
        /// 吸血值.
        /// </summary>
        PHYSICSVAMPIRE,
        /// <summary>
        /// 法术攻击力.
        /// </summary>
        MAGIC,
        /// <summary>
        /// 魔抗.
        /// </summary>
        MAGICARMOR,
        /// <summary>
        /// 法术穿透.
        /// </summary>
        MAGICPENETRATE,
        /// <summary>
        /// 法术闪避.
        /// </summary>
        MAGICDODGE,
        /// <summary>
        /// 法术命中.
        /// </summary>
        MAGICHIT,
        /// <summary>
        /// 法术暴击.
        /// </summary>
        MAGICCRITICAL,
        /// <summary>
        /// 法术吸血.
        /// </summary>
        MAGICVAMPIRE,
        /// <summary>
        /// 移动速度.
        /// </summary>
        SPEED,
        /// <summary>
        /// 攻击速度.
        /// </summary>
        ATTACKSPEED,
        /// <summary>
        /// 物理攻击提升N点.
        /// </summary>
        PHYSICSINCREASE,
        /// <summary>
        /// 法术攻击提升N点.
        /// </summary>
        MAGICINCREASE,
        /// <summary>
        /// 纯粹攻击提升N点.
        /// </summary>
        PUREINCREASE,
        /// <summary>
        /// 物理攻击降低N点.
        /// </summary>
        PHYSICSDECREASE,
        /// <summary>
        /// 法术攻击降低N点.
        /// </summary>
        MAGICDECREASE,
        /// <summary>
        /// 纯粹攻击降低N点.
        /// </summary>
        PUREDECREASE,
        /// <summary>
        /// 降低目标的物理攻击受到的伤害, 其中if N{}中为伤害公式, if N<0, 则改为增加伤害.
        /// </summary>
        PHYSICSSTRENGTHEN,
        /// <summary>
        /// 降低目标的法术攻击受到的伤害, 其中if N{}中为伤害公式, if N<0, 则改为增加伤害.
        /// </summary>
        MAGICSTRENGTHEN,
        /// <summary>
        /// 降低目标的纯粹攻击受到的伤害, 其中if N{}中为伤害公式, if N<0, 则改为增加伤害.
        /// </summary>
        PURESTRENGTHEN,
        /// <summary>
        /// 增加目标的物理攻击受到的伤害, 其中if N{}中为伤害公式, if N<0, 则改为降低伤害.
        /// </summary>
        PHYSICSWEAKEN,
        /// <summary>
        /// 增加目标的法术攻击受到的伤害, 其中if N{}中为伤害公式, if N<0, 则改为降低伤害.
        /// </summary>
        MAGICWEAKEN,
        /// <summary>
        /// 增加目标的纯粹攻击受到的伤害, 其中if N{}中为伤害公式, if N<0, 则改为降低伤害.
        /// </summary>
        PUREWEAKEN,
        /// <summary>
        /// 反伤物理伤害, 其中if N{}中为伤害公式.
        /// </summary>
        PHYSICSTHORNS,
        /// <summary>
        /// 反伤魔法伤害, 其中if N{}中为伤害公式.
        /// </summary>
        MAGICTHORNS,
        /// <summary>
        /// 反伤纯粹伤害, 其中if N{}中为伤害公式.
        /// </summary>
        PURETHORNS,
        /// <summary>
        /// 逆转治疗, 其中if N{}中为伤害公式, 如果N小于0, 则逆转为增加治疗.
        /// </summary>
        HEALSTRENGTHEN,
        /// <summary>
        /// EPARMOR and THREAT take the values after HEALSTRENGTHEN and stay below MAX, so they
        /// count as base stats.
        /// </summary>
        EPARMOR,
        THREAT,
        MAX,
        /// <summary>
        /// 攻击力提升N%.
        /// </summary>
        ATTACKSTRENGTHEN = 101,
        /// <summary>
        /// 单体法术攻击力提升N%.
        /// </summary>
        SINGLESTRENGTHEN,
        /// <summary>
        /// 持续法术攻击力提升N%.
        /// </summary>
        DOTSTRENGTHEN,
        /// <summary>
        /// 范围法术攻击力提升N%.
        /// </summary>
        AOESTRENGTHEN,
        /// <summary>
        /// 攻击力降低N%.
        /// </summary>
        ATTACKWEAKEN,
        /// <summary>
        /// 单体法术攻击力降低N%.
        /// </summary>
        SINGLEWEAKEN,
        /// <summary>
        /// 持续法术攻击力降低N%.
        /// </summary>
        DOTWEAKEN,
        /// <summary>
        /// 范围法术攻击力降低N%.
        /// </summary>
        AOEWEAKEN,
        /// <summary>
        /// 冷却系数.
        /// </summary>
        REFRESHER = 1001,
        /// <summary>
        /// 反弹伤害减少系数.
        /// </summary>
        BRISTLEREDUCTION,
        /// <summary>
        /// BRISTLE and NECROMASTERY continue from BRISTLEREDUCTION as 1003 and 1004; members added
        /// here must stay below 2001.
        /// </summary>
        BRISTLE,
        NECROMASTERY,
        /// <summary>
        /// 通用值.
        /// </summary>
        COMMON = 2001,
        /// <summary>
        /// 触发概率.
        /// </summary>
        PROBABILITY,
        /// <summary>
        /// 百分比.
        /// </summary>
        PERCENT,
        /// <summary>
        /// 物理伤害.
        /// </summary>
        PHYSICSDAMAGE = 2101,
        /// <summary>
        /// 魔法伤害.
        /// </summary>
        MAGICDAMAGE,
        /// <summary>
        /// 纯粹伤害.
        /// </summary>
        PUREDAMAGE,
        /// <summary>
        /// 攻击伤害.
        /// </summary>
        ATTACKDAMAGE
    }
    /// <summary>
    /// Handler called with a raised combat event.
    /// </summary>
    public delegate void OnEventCallback(IEvent e);
}
