/*
 * Settings for an animation action: a caster flag, a rotation flag, three timing values, a casting
 * type, the clip names to play and a playback speed.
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
        public class AnimationActionConfig : IActionConfig
        {
            public bool caster;
		    public bool rotation;
            public float casting;
            public float backswing;
            public float spell;
            public SpellCastingType spellCastingType;
            public string[] clipnames;
			public float speed;
        }
}
