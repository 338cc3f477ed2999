/*
 * Action settings that carry a caster flag and a list of missile configurations.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.action;
using mud.combat.missile;

namespace mud.combat
{
    public class MissileActionConfig : IActionConfig
    {
        public bool caster;
        public IMissileConfig[] missiles;
    }
}
