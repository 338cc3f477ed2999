/*
 * Abstract base for conditions; subclasses implement Execute to judge one candidate agent against
 * a level, attacker, attackee and position.
 */
using UnityEngine;

using mud;
using mud.combat.agent;
using mud.combat.condition;

namespace mud.combat.condition
{
    public abstract class ICondition
    {
        public ConditionType conditionType;

        public abstract bool Execute(int level, IAgent attacker, IAgent attackee, Vector3 position, IAgent agent);
    }
}
