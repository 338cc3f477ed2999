/*
 * Turns an animation action config into a skill message for an agent's state machine. The
 * constructor copies the config's values once, and Execute builds a COMMON-type skill message from
 * them and sends it to either the attacker or the target.
 */
namespace mud.combat.action
{
    using mud.combat.agent;
    using mud.utility.fsm;
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class AnimationAction : IAction
    {
        private bool caster;
        private bool rotation;
        private float casting;
        private float backswing;
        private float spell;
        private SpellCastingType spellCastingType;
        private string[] clipnames;
        private float speed;

        public AnimationAction(IActionConfig config)
        {
            AnimationActionConfig animationActionConfig = (AnimationActionConfig) config;
            base.actionType = ActionType.ANIMATION;
            this.caster = animationActionConfig.caster;
            this.rotation = animationActionConfig.rotation;
            this.casting = animationActionConfig.casting;
            this.backswing = animationActionConfig.backswing;
            this.spell = animationActionConfig.spell;
            this.spellCastingType = animationActionConfig.spellCastingType;
            // The clip name array is kept by reference, so later changes to its contents are seen,
            // unlike the scalar values copied above.
            this.clipnames = animationActionConfig.clipnames;
            this.speed = animationActionConfig.speed;
        }

        public override bool Execute(int level, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction)
        {
            // Without clip names nothing is sent and false is returned.
            if (this.clipnames == null)
            {
                return false;
            }
            // caster true sends the message to the attacker; false sends it to the target passed
            // to Execute.
            IAgent agent = !this.caster ? target : attacker;
            // Id 4 and the COMMON type are the only fixed values here. Hide and show are zero,
            // while FixedAnimationAction takes them from its config.
            StateMessageSkill holder = new StateMessageSkill {
                id = 4,
                spellAnimationType = SpellAnimationType.COMMON,
                casting = this.casting,
                backswing = this.backswing,
                spell = this.spell,
                spellCastingType = this.spellCastingType,
                clipnames = this.clipnames,
                speed = this.speed,
                hide = 0f,
                show = 0f
            };
            agent.OnMessage(holder);
            return true;
        }
    }
}
