namespace mud.combat.buff
{
    /// <summary>
    /// INVALID is zero; the other members list the blink phases in order.
    /// </summary>
    public enum BlinkState
    {
        INVALID,
        /// <summary>
        /// The cast toward the blink target comes before its end.
        /// </summary>
        FORWARDCAST,
        FORWARDEND,
        /// <summary>
        /// The skill comes between the forward and backward legs.
        /// </summary>
        SKILL,
        /// <summary>
        /// The backward leg mirrors the forward one.
        /// </summary>
        BACKWARDCAST,
        BACKWARDEND
    }

    /// <summary>
    /// buff叠加类型.
    /// </summary>
    public enum BuffOperatorType
    {
        /// <summary>
        /// 替换相同ID的buff.
        /// </summary>
        REPLACE_BY_ID,
        /// <summary>
        /// 替换相同subType的buff.
        /// </summary>
        REPLACE_BY_SUBTYPE,
        /// <summary>
        /// 替换相同subType且优先级大的buff.
        /// </summary>
        REPLACE_BY_SUBTYPE_AND_PRIORITY,
        /// <summary>
        /// 叠加式buff.
        /// </summary>
        STACK,
        /// <summary>
        /// 每次一个buff, 时间重置.
        /// </summary>
        STACK_BY_TIME,
        /// <summary>
        /// 每一次都是一个buff.
        /// </summary>
        STACK_AND_FIGHT,
        /// <summary>
        /// 立即穿透, 走流程.
        /// </summary>
        IMMEDIATE
    }
    /// <summary>
    /// buff状态枚举.
    /// </summary>
    public enum BuffState
    {
        /// <summary>
        /// 无效状态.
        /// </summary>
        INVALID,
        /// <summary>
        /// 开始.
        /// </summary>
        START,
        /// <summary>  
        /// 更新.
        /// </summary>
        UPDATE,
        /// <summary>
        /// 触发.
        /// </summary>
        TRIGGER,
        /// <summary>
        /// 结束.
        /// </summary>
        END
    }
    /// <summary>
    /// buff状态类型: 有益, 有害.
    /// </summary>
    public enum BuffStateType
    {
        /// <summary>
        /// 有益.
        /// </summary>
        BUFF,
        /// <summary>
        /// 有害.
        /// </summary>
        DEBUFF
    }
    /// <summary>
    /// buff表现类型 - 用于区分子类型.
    /// </summary>
    public enum BuffSubType
    {
        /// <summary>
        /// 物理伤害.
        /// </summary>
        PHYSICS,
        /// <summary>
        /// 魔法伤害.
        /// </summary>
        MAGIC,
        /// <summary>
        /// 纯粹伤害.
        /// </summary>
        PURE,
        /// <summary>
        /// 被动技能.
        /// </summary>
        PASSIVE,
        /// <summary>
        /// 其他.
        /// </summary>
        OTHER
    }
    /// <summary>
    /// buff表现类型枚举.
    /// </summary>
    public enum BuffType
    {
        /// <summary>
        /// 无效类型.
        /// </summary>
        INVALID,
        /// <summary>
        /// 音效表现.
        /// </summary>
        AUDIO,
        /// <summary>
        /// 粒子表现.
        /// </summary>
        PARTICLE,
        /// <summary>
        /// 动画表现.
        /// </summary>
        ANIMATION,
        /// <summary>
        /// 网格表现.
        /// </summary>
        MESH,
        /// <summary>
        /// 闪电链.
        /// </summary>
        THUNDERLINE,
        /// <summary>
        /// 通用buff.
        /// </summary>
        COMMON,
        /// <summary>
        /// 持续属性Buff.
        /// </summary>
        COT,
        /// <summary>
        /// 伤害表现.
        /// </summary>
        DAMAGE,
        /// <summary>
        /// 持续伤害表现.
        /// </summary>
        DOT,
        /// <summary>
        /// 治疗表现.
        /// </summary>
        HEAL,
        /// <summary>
        /// 持续治疗表现.
        /// </summary>
        HOT,
        /// <summary>
        /// 眩晕状态.
        /// </summary>
        STUN,
        /// <summary>
        /// 冻结状态.
        /// </summary>
        FREEZE,
        /// <summary>
        /// 打断状态.
        /// </summary>
        BEATOFF,
        /// <summary>
        /// 击飞状态.
        /// </summary>
        KNOCK,
        /// <summary>
        /// 击倒状态.
        /// </summary>
        KNOCKDOWN,
        /// <summary>
        /// 沉默状态.
        /// </summary>
        SILENCE,
        /// <summary>
        /// 缴械状态.
        /// </summary>
        DISARM,
        /// <summary>
        /// 缠绕状态.
        /// </summary>
        ENSNARE,
        /// <summary>
        /// 虚无状态.
        /// </summary>
        ETHEREAL,
        /// <summary>
        /// 无敌状态.
        /// </summary>
        INVULNERABILITY,
        /// <summary>
        /// 物理免疫.
        /// </summary>
        PHYSICALIMMUNITY,
        /// <summary>
        /// 法术免疫.
        /// </summary>
        MAGICIMMUNITY,
        /// <summary>
        /// 嘲讽状态.
        /// </summary>
        TAUNT,
        /// <summary>
        /// 致盲状态.
        /// </summary>
        BLIND,
        /// <summary>
        /// 附魔状态.
        /// </summary>
        ENCHANTMENT,
        /// <summary>
        /// 召唤物.
        /// </summary>
        SUMMON,
        /// <summary>
        /// 轮回状态.
        /// </summary>
        REINCARNATION,
        /// <summary>
        /// 穿刺状态
        /// </summary>
        PUNCTURE,
        /// <summary>
        /// 闪现状态.
        /// </summary>
        BLINK,
        /// <summary>
        /// 禁锢状态.
        /// </summary>
        IMPRISONMENT,
        /// <summary>
        /// 状态免疫.
        /// </summary>
        STATEIMMUNITY,
        /// <summary>
        /// 灭杀之刃.
        /// </summary>
        CULLINGBLADE,
        /// <summary>
        /// 精髓转移.
        /// </summary>
        ESSENCESHIFT,
        /// <summary>
        /// 暗夜领域.
        /// </summary>
        APHOTICSHIELD,
        /// <summary>
        /// 反击螺旋.
        /// </summary>
        COUNTERHELIX,
        /// <summary>
        /// 束缚之拳.
        /// </summary>
        FATALBONDS,
        /// <summary>
        /// 亡者大军.
        /// </summary>
        NECROMASTERY,
        /// <summary>
        /// 震动buff.
        /// </summary>
        CAMERASHAKE,
        /// <summary>
        /// 通知玩家升级.
        /// </summary>
        LEVEL,
        /// <summary>
        /// 精英怪文本传递.
        /// </summary>
        TEXT,
        /// <summary>
        /// MAX follows TEXT and equals the number of members before it; new buff kinds go above it
        /// so it stays a count.
        /// </summary>
        MAX
    }
    /// <summary>
    /// INVALID is zero here, so PHYSICS is 1, MAGIC 2 and PURE 3. BuffSubType has no invalid
    /// member, so its PHYSICS is 0; casting between the two by number shifts the meaning by one.
    /// ImmunityType.PHYSICS is 1 and lines up with this one only by its position.
    /// </summary>
    public enum DamageType
    {
        /// <summary>
        /// 无效.
        /// </summary>
        INVALID,
        /// <summary>
        /// 物理伤害.
        /// </summary>
        PHYSICS,
        /// <summary>
        /// 魔法伤害.
        /// </summary>
        MAGIC,
        /// <summary>
        /// 纯粹伤害.
        /// </summary>
        PURE
    }
    /// <summary>
    /// 免疫特效类型.
    /// </summary>
    public enum ImmunityType
    {
        /// <summary>
        /// 免疫类型.
        /// </summary>
        IMMUNITY,
        /// <summary>
        /// 物理免疫类型.
        /// </summary>
        PHYSICS,
        /// <summary>
        /// 法术免疫类型.
        /// </summary>
        MAGIC,
        /// <summary>
        /// 状态免疫.
        /// </summary>
        STATE,
        /// <summary>
        /// 无敌免疫.
        /// </summary>
        INVULNERABILITY
    }
    /// <summary>
    /// FLAMEBLAST is zero and there is no invalid member, so an unset level buff reads as
    /// FLAMEBLAST.
    /// </summary>
    public enum LevelBuffType
    {
        /// <summary>
        /// 爆炎诅咒.
        /// </summary>
        FLAMEBLAST,
        /// <summary>
        /// 精髓转移.
        /// </summary>
        ESSENCESHIFT
    }
}
