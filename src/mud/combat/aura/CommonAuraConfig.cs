/*
 * Aura settings: a radius, a SearchType filter, an int of interrupt types and an int modifier.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.aura;
using mud.combat.buff;
using mud.combat.trigger;

namespace mud.combat.aura
{
    public class CommonAuraConfig : IAuraConfig
    {
        public float radius;
        public SearchType searchType;
        public int interruptTypes;
        public int modifier;
    }
}
