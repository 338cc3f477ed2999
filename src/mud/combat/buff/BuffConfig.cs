/*
 * Plain data holders, one per buff kind, each implementing IBuffConfig so a buff constructor can
 * take the common type and cast it back to its own class. None has logic: the buffs read the
 * public fields once in their constructors, and the buffs shown also read buffID through
 * IBuffConfig. Most share delay, the seconds added to Time.realtimeSinceStartup before the effect
 * fires. They also share interruptTypes, which is passed to CombatUtility.CheckInterruptType with
 * each incoming interrupt type; a match ends the buff.
 */
using UnityEngine;
using mud.combat.layout;
using mud.combat.spell;

namespace mud.combat.buff
{
    public class AnimationBuffConfig : IBuffConfig
    {
        /// <summary>
        /// In the buffs shown, a zero or negative delay sets timeout at or before the current time,
        /// so the effect fires on the first update after start.
        /// </summary>
        public float delay;
        public int interruptTypes;
        /// <summary>
        /// In the buffs shown, duration counts from the moment the effect fires, not from when the
        /// buff starts.
        /// </summary>
        public float duration;
        public string buffname;
        public string clipname;
        public ILayoutConfig layout;
    }

    public class MeshBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
        public string buffname;
        public ILayoutConfig layout;
    }

    public class ThunderLineBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
        public string buffname;
        public ILayoutConfig layoutA;
        public ILayoutConfig layoutB;
        public float frequency;
        public float amplitude;
        public int strike;
        public int section;
        public float thickness;
        public Color color;
        public float lightIntensity;
    }

    public class CommonBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int modifier;
    }

    public class COTBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
        public int modifier;
    }

    public class DamageBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int modifier;
    }

    public class DOTBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int modifier1;
        public int modifier2;
        public float repeatRate;
        public int repeatCount;
    }

    public class HealBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int modifier;
    }

    public class HOTBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int modifier1;
        public int modifier2;
        public float repeatRate;
        public int repeatCount;
    }

    public class StunBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class FreezeBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class SilenceBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class DisarmBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class EnsnareBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class EtherealBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class InvulnerabilityBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class PhysicalImmunityBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    /// <summary>
    /// Read by MagicImmunityBuff with the same timing as imprisonment: delay before the counted
    /// immunity starts, then duration while it lasts.
    /// </summary>
    public class MagicImmunityBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class TauntBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class BlindBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    /// <summary>
    /// ImprisonmentBuff waits delay seconds, then holds the Imprisonment counter for duration
    /// seconds. With delay 0.5 and duration 3, the hold ends about 3.5 seconds after the buff
    /// starts ticking.
    /// </summary>
    public class ImprisonmentBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class StateImmunityBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
    }

    public class BeatOffBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float speed;
        public float time;
    }

    /// <summary>
    /// KnockBuff throws the model up at speed and lands it after time seconds. With time left, the
    /// height is speed * (time - left) * left / time, so the peak is speed * time / 4 halfway
    /// through. For example, speed 8 and time 1 give 2 units.
    /// </summary>
    public class KnockBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float speed;
        /// <summary>
        /// Also sets how long the AI stays off, since KnockBuff disables AI when it triggers and
        /// restores it only at END.
        /// </summary>
        public float time;
    }

    /// <summary>
    /// Same speed and time pair as KnockBuffConfig and BeatOffBuffConfig, with no duration.
    /// </summary>
    public class KnockdownBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float speed;
        public float time;
    }

    public class EnchantmentBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
        public int modifier;
    }

    public class SummonBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int summonID;
        public int amount;
        public float radius;
        public int level;
        public float interval1;
        public float interval2;
        public float interval3;
        public string spawnFX;
    }

    public class ReincarnationBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int modifier;
    }

    public class PunctureBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
    }

    public class BlinkBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float forwardCast;
        public float forwardEnd;
        public float skill;
        public float backwardCast;
        public float backwardEnd;
        public string forwardCastClip;
        public string forwardEndClip;
        public string skillClip;
        public string backwardCastClip;
        public string backwardEndClip;
        public float backwardAngle;
    }

    public class CullingBladeBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float percent;
        public ISpellConfig spell;
    }

    public class EssenceShiftBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
        public int modifier;
        public float probability;
    }

    public class AphoticShieldBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
        public int modifier;
        public ISpellConfig spell;
    }

    public class CounterHelixBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float probability;
        public float cooldown;
        public ISpellConfig spell;
    }

    public class FatalBondsBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public float duration;
        public int modifier;
    }

    public class NecromasteryBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int modifier;
    }

    public class CameraShakeBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        public int cameraShakeID;
    }

    public class LevelBuffConfig : IBuffConfig
    {
        public float delay;
        public int interruptTypes;
        /// <summary>
        /// LevelBuff reads levelBuffType to pick which skill level to set; the level value itself
        /// comes from the buff's Level property, not from this config.
        /// </summary>
        public LevelBuffType levelBuffType;
    }

    public class TextBuffConfig : IBuffConfig
    {
        /// <summary>
        /// Carries no delay, unlike every other config here.
        /// </summary>
        public int interruptTypes;
    }
}
