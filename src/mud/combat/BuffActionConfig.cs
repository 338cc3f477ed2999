/*
 * Action settings that carry a caster flag and the list of buff configurations.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.action;
using mud.combat.buff;
using mud.combat.layout;

namespace mud.combat
{
    public class BuffActionConfig : IActionConfig
    {
        public bool caster;
        public IBuffConfig[] buffs;
    }
}
