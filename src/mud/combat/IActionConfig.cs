/*
 * Abstract base for action configurations, holding only the actionType tag that each subclass
 * inherits.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.action;
using mud.combat.aura;
using mud.combat.buff;
using mud.combat.missile;
using mud.combat.layout;

namespace mud.combat
{
    public abstract class IActionConfig
    {
        public ActionType actionType;
    }
}
