/*
 * Abstract bases for the buffs: IBuff declares owner, target agent, position, level, a per-tick
 * Excute and an event entry point, and IEffectBuff adds a scene object with play, pause and
 * destroy control.
 */
using UnityEngine;

using mud.combat.agent;
using mud.combat.attribute;
using mud.combat.modifier;
using mud.resource;
using mud.animation;
using mud.effect;
using mud.navigation.obstacle;
using mud.utility;
using mud.utility.fsm;

namespace mud.combat.buff
{
    public abstract class IBuff
    {
        /// <summary>
        /// Public fields that the concrete buffs assign in their constructors.
        /// </summary>
        public int buffID;
        public BuffType buffType;
        public abstract IAgent Owner { get; set; }
        public abstract IAgent Agent { get; set; }
        public abstract Vector3 Position { get; set; }
        public abstract int Level { get; set; }
        public abstract bool Excute();
        public abstract void OnEvent(IEvent e);
    }

    public abstract class IEffectBuff : IBuff
    {
        public GameObject gameObject;
        public Transform transform;
        public abstract void Play(bool withChildren);

        public abstract void Pause(bool withChildren);

        public abstract void Destory();
    }
}
