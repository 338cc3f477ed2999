/*
 * Turns a fixed animation action config into a skill message for an agent's state machine. It
 * works like AnimationAction but sends the FIXED animation type and also carries the hide and show
 * values from the config.
 */
namespace mud.combat.action
{
    using mud.combat.agent;
    using mud.utility.fsm;
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class FixedAnimationAction : IAction
    {
        private bool caster;
        private bool rotation;
        private float casting;
        private float backswing;
        private float spell;
        private SpellCastingType spellCastingType;
        private string[] clipnames;
        private float speed;
        private float hide;
        private float show;

        public FixedAnimationAction(IActionConfig config)
        {
            // Scalars are copied once here; the clip name array is kept by reference, so later
            // changes to its contents are seen but other config changes are not.
            FixedAnimationActionConfig fixedAnimationActionConfig = (FixedAnimationActionConfig) config;
            base.actionType = ActionType.FIXEDANIMATION;
            this.caster = fixedAnimationActionConfig.caster;
            this.rotation = fixedAnimationActionConfig.rotation;
            this.casting = fixedAnimationActionConfig.casting;
            this.backswing = fixedAnimationActionConfig.backswing;
            this.spell = fixedAnimationActionConfig.spell;
            this.spellCastingType = fixedAnimationActionConfig.spellCastingType;
            this.clipnames = fixedAnimationActionConfig.clipnames;
            this.speed = fixedAnimationActionConfig.speed;
            this.hide = fixedAnimationActionConfig.hide;
            this.show = fixedAnimationActionConfig.show;
        }

        public override bool Execute(int level, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction)
        {
            // With no clip names the action sends nothing and returns false.
            if (this.clipnames == null)
            {
                return false;
            }
            // caster true sends to the attacker; false sends to the target passed to Execute.
            IAgent agent = !this.caster ? target : attacker;
            // Id 4 matches AnimationAction; only the animation type and the hide and show times
            // differ.
            StateMessageSkill holder = new StateMessageSkill {
                id = 4,
                spellAnimationType = SpellAnimationType.FIXED,
                casting = this.casting,
                backswing = this.backswing,
                spell = this.spell,
                spellCastingType = this.spellCastingType,
                clipnames = this.clipnames,
                speed = this.speed,
                hide = this.hide,
                show = this.show
            };
            agent.OnMessage(holder);
            return true;
        }
    }
}
