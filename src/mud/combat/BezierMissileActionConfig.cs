/*
 * Action settings pairing a caster flag with a list of missile configurations.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.action;
using mud.combat.missile;

namespace mud.combat
{
    public class BezierMissileActionConfig : IActionConfig
    {
        public bool caster;
        public IMissileConfig[] missiles;
    }
}
