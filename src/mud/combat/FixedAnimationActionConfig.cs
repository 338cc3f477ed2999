/*
 * Settings for an animation action with the same fields as AnimationActionConfig, plus two more
 * timing values named hide and show.
 */
using UnityEngine;

using mud;
using mud.utility;
using mud.combat;
using mud.combat.action;
using mud.combat.buff;
using mud.combat.missile;
using mud.combat.layout;

namespace mud.combat
{
        public class FixedAnimationActionConfig : IActionConfig
        {
            public bool caster;
		    public bool rotation;
            public float casting;
            public float backswing;
            public float spell;
            public SpellCastingType spellCastingType;
            public string[] clipnames;
			public float speed;
			public float hide;
			public float show;
        }
}
