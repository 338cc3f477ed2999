/*
 * Abstract base for aura configurations, carrying an ID and an AuraType tag.
 */
using UnityEngine;

using mud;
using mud.combat.aura;
using mud.combat.buff;

namespace mud.combat.aura
{
    public abstract class IAuraConfig
    {
        public int auraID;
        public AuraType auraType;
    }
}
