/*
 * Spawns each missile in the config, cast to Missile, and adds it to the attacker's missile list.
 * Each missile gets the attacker, target, position and level.
 */
namespace mud.combat.action
{
    using mud.combat;
    using mud.combat.agent;
    using mud.combat.missile;
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class MissileAction : IAction
    {
        private MissileActionConfig config;

        public MissileAction(IActionConfig config)
        {
            this.config = (MissileActionConfig) config;
            base.actionType = ActionType.MISSILE;
        }

        public override bool Execute(int level, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction)
        {
            int length = this.config.missiles.Length;
            for (int i = 0; i < length; i++)
            {
                Missile missile = (Missile) CombatReflection.Reflect(this.config.missiles[i]);
                missile.Attacker = attacker;
                // With caster set, the attacker is also the attackee; otherwise the attackee
                // passed in is used.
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
