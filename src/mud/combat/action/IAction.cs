/*
 * Base for combat actions. Each subclass sets actionType in its constructor and implements
 * Execute; false is returned only by the animation actions when they have no clip names.
 */
namespace mud.combat.action
{
    using mud.combat.agent;
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public abstract class IAction
    {
        public ActionType actionType;

        protected IAction()
        {
        }

        public abstract bool Execute(int level, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction);
    }
}
