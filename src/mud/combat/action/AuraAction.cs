/*
 * Applies every aura in the config to the attacker. Each aura is created from its config by
 * reflection and gets the attacker as owner, attacker and attackee. It is then given the level,
 * preloaded and added to the attacker's auras. Target, position and direction go unused, and
 * Execute returns true.
 */
namespace mud.combat.action
{
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class AuraAction : IAction
    {
        private AuraActionConfig config;

        public AuraAction(IActionConfig config)
        {
            this.config = (AuraActionConfig) config;
            base.actionType = ActionType.AURA;
        }

        public override bool Execute(int level, mud.combat.agent.IAgent attacker, mud.combat.agent.IAgent attackee, mud.combat.agent.IAgent target, Vector3 position, Vector3 direction)
        {
            int length = this.config.auras.Length;
            for (int i = 0; i < length; i++)
            {
                mud.combat.aura.IAura aura = mud.combat.CombatReflection.Reflect(this.config.auras[i]);
                aura.Owner = attacker;
                aura.Attacker = attacker;
                aura.Attackee = attacker;
                aura.Level = level;
                aura.Preload();
                attacker.Auras.Aura(aura);
            }
            return true;
        }
    }
}
