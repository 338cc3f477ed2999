/*
 * Buff settings for a particle effect: delay, duration, buff name, interrupt types and the layout
 * that places it.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.buff;
using mud.combat.layout;

namespace mud.combat.buff
{
    public class ParticleBuffConfig : IBuffConfig
    {
        public float delay;
        public float duration;
        public string buffname;
        public int interruptTypes;
        public ILayoutConfig layout;
    }
}
