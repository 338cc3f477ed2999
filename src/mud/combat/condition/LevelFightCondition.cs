/*
 * A level-gap check on a candidate agent. A candidate whose level does not exceed the given level
 * yields false, and a higher-level candidate yields true or false by a random roll whose chance
 * depends on the gap.
 */
using System;

using UnityEngine;

using mud;
using mud.combat.agent;
using mud.combat.condition;
using mud.combat.region;
using mud.combat.layout;

namespace mud.combat.condition
{
    public class LevelFightCondition : ICondition
    {
        public LevelFightCondition(IConditionConfig config)
        {
        }

        public override bool Execute(int level, IAgent attacker, IAgent attackee, Vector3 position, IAgent agent)
        {
            // A missing attacker or candidate passes straight through as true.
            if(attacker == null || agent == null)
            {
                return true;
            }
            // A candidate at or below the given level always returns false.
            if(agent.Level <= level)
            {
                return false;
            }
            // The ratio KLevelFightBasic over KLevelFightBasic plus the level gap is scaled like
            // the hit and critical chances in CombatUtility.
            float rate = (CombatCoefficient.KLevelFightBasic / (CombatCoefficient.KLevelFightBasic + agent.Level - level)) * CombatCoefficient.KToPercentScale;
            if(0 < rate && rate < CombatCoefficient.KToPercentScale)
            {
                // The test is inverted against the roll, so true comes when the roll exceeds the
                // scaled ratio. A ratio at or above full scale gives false, and one at or below
                // zero gives true.
                return rate < UnityEngine.Random.Range(1, CombatCoefficient.KToPercentScale);
            }
            if(rate >= CombatCoefficient.KToPercentScale)
            {
                return false;
            }
            return true;
        }
    }
}
