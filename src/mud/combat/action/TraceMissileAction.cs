/*
 * Spawns each trace missile in the config and adds it to the attacker's missile list. Each entry
 * is created by reflection and cast to TraceMissile, so an entry of another type throws
 * InvalidCastException.
 */
namespace mud.combat.action
{
    using mud.combat;
    using mud.combat.missile;
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class TraceMissileAction : IAction
    {
        private TraceMissileActionConfig config;

        public TraceMissileAction(IActionConfig config)
        {
            this.config = (TraceMissileActionConfig) config;
            base.actionType = ActionType.TRACEMISSILE;
        }

        public override bool Execute(int level, mud.combat.agent.IAgent attacker, mud.combat.agent.IAgent attackee, mud.combat.agent.IAgent target, Vector3 position, Vector3 direction)
        {
            int length = this.config.missiles.Length;
            for (int i = 0; i < length; i++)
            {
                TraceMissile missile = (TraceMissile) CombatReflection.Reflect(this.config.missiles[i]);
                missile.Attacker = attacker;
                // caster true makes the attacker the missile's attackee; false keeps the attackee
                // passed to Execute.
                missile.Attackee = !this.config.caster ? attackee : attacker;
                missile.Target = target;
                missile.Position = position;
                missile.Level = level;
                attacker.Missiles.Missile(missile);
            }
            return true;
        }
    }
}
