/*
 * Spawns each Bezier missile in the config and adds it to the attacker's missile list. Each entry
 * is created by reflection and cast to BezierMissile, so an entry of another type throws
 * InvalidCastException.
 */
namespace mud.combat.action
{
    using mud.combat.missile;
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class BezierMissileAction : IAction
    {
        private BezierMissileActionConfig config;

        public BezierMissileAction(IActionConfig config)
        {
            this.config = (BezierMissileActionConfig) config;
            base.actionType = ActionType.BEZIERMISSILE;
        }

        public override bool Execute(int level, mud.combat.agent.IAgent attacker, mud.combat.agent.IAgent attackee, mud.combat.agent.IAgent target, Vector3 position, Vector3 direction)
        {
            int length = this.config.missiles.Length;
            for (int i = 0; i < length; i++)
            {
                BezierMissile missile = (BezierMissile) mud.combat.CombatReflection.Reflect(this.config.missiles[i]);
                missile.Attacker = attacker;
                // With caster set, the attacker is also the missile's attackee; otherwise the
                // attackee passed in is kept.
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
