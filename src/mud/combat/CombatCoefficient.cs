using UnityEngine;

namespace mud.combat
{
    /*系数表*/
    public class CombatCoefficient
    {
        /// <summary>
        /// 终极技恢复的能量值
        /// </summary>
        public static float KUltimateRecoveryEnergy { get { return (CombatManager.Agents.Count - 1) * 71; } }
        /// <summary>
        /// 百分比
        /// </summary>
        public static readonly float KToPercent = 0.01f;
        /// <summary>
        /// 百分比缩放
        /// </summary>
        public static readonly float KToPercentScale = 10000.0f;
        /// <summary>
        /// 浮动系数左区间
        /// </summary>
        public static readonly float KFluctuationFrom = 98.0f / KToPercent;
        /// <summary>
        /// 浮动系数右区间
        /// </summary>
        public static readonly float KFluctuationTo = 100.0f / KToPercent;
        /// <summary>
        /// 浮动系数
        /// </summary>
        public static readonly float KToFluctuation = KToPercent * KToPercent;
        /// <summary>
        /// 暴击倍数
        /// </summary>
        public static readonly float KCriticalMultiply = 2.0f;
        /// <summary>
        /// 暴击等级
        /// </summary>
        public static readonly float KCriticalLevel = 19.0f;
        /// <summary>
        /// 吸血系数
        /// </summary>
        public static readonly float KVampire = 100.0f;
        /// <summary>
        /// 护甲系数
        /// </summary>
        public static readonly float KArmor = 0.1f;
        /// <summary>
        /// 法术系数
        /// </summary>
        public static readonly float KSpell = 1.0f;

        /// <summary>
        /// 轻功速度系数
        /// </summary>
        public static readonly float KSpeed = 0.02f;
        /// <summary>
        /// 轻功速度系数：标准化
        /// </summary>
        public static readonly float KSpeedNormalize = KSpeed * 5.0f;
        /// <summary>
        /// 攻速系统：标准化
        /// </summary>
        public static readonly float KAttackSpeedNormalize = 0.002f;
        /// <summary>
        /// 基础命中(100%)
        /// </summary>
        public static readonly float KBasicHit = 100.0f * KToPercent;
        /// <summary>
        /// 命中系数
        /// </summary>
        public static readonly float KHit = 0.2f;
        /// <summary>
        /// 通用回复能量值
        /// </summary>
        public static readonly float KGeneralRecoveryEnergy = 71;
        /// <summary>
        /// 通用回复能量值
        /// </summary>
        public static readonly float KCommonRecoveryEnergy = 71;
        /// <summary>
        /// 能量上限值
        /// </summary>
        public static readonly float KMaxEnergy = 1000;
        /// <summary>
        /// 杀人回复值
        /// </summary>
        public static readonly float KKillEnergy = 300;
        /// <summary>
        /// 强化系数
        /// </summary>
        public static readonly float KStrengthening = 0.001f;
        /// <summary>
        /// 减免系数
        /// </summary>
        public static readonly float KReduction = 0.001f;
        /// <summary>
        /// 荆棘系数
        /// </summary>
        public static readonly float KThorns = 0.001f;
        /// <summary>
        /// 公式-治疗系数-基础值
        /// </summary>
        public static readonly float KHealBasic = 100;
        /// <summary>
        /// 公式-治疗系数-系数
        /// </summary>
        public static readonly float KHealLevel = 25;
        /// <summary>
        /// 公式-治疗系数-倍数
        /// </summary>
        public static readonly float KHealMultiply = 10;
        /// <summary>
        /// 公式-战力系数-系数
        /// </summary>
        public static readonly float KLevelFightBasic = 2.0f;
        /// <summary>
        /// 公式-竞技初始血量倍数
        /// </summary>
        public static readonly float KArenaHealthMultiply = 2.0f;
    }
}
