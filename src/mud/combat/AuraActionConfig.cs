/*
 * Action settings that carry a caster flag and a list of aura configurations.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat.action;
using mud.combat.aura;
using mud.combat.buff;

namespace mud.combat
{
    public class AuraActionConfig : IActionConfig
    {
        public bool caster;
        public IAuraConfig[] auras;
    }
}
