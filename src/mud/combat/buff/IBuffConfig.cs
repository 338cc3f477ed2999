/*
 * Abstract base for buff configurations, carrying a buff ID and a BuffType tag.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.buff;
using mud.combat.layout;

namespace mud.combat.buff
{
    public abstract class IBuffConfig
    {
        public int buffID;
        public BuffType buffType;
    }
}
