/*
 * Defines the message ids and payload classes that the agent states pass through owner.fsmMessage.
 * Each state casts the stored FSMMessage to the payload it expects, so a message's id must match
 * its class.
 */
using System.Collections.Generic;
using UnityEngine;
using mud.combat;
using mud.combat.buff;
using mud.combat.attribute;

namespace mud.utility.fsm
{
    // 状态机消息ID
    public class StateMessageID
    {
        public const int none = 0;
        public const int idle = 1;
        public const int free = 2; // Only Blink!
        public const int move = 3;
        public const int skill = 4;
        public const int buff = 5;
        public const int dead = 6;
        public const int corpse = 7;
    }

    public class StateMessageIdle : FSMMessage
    {
        public string clipname;
    }

    public class StateMessageFree : FSMMessage
    {
        /// <summary>
        /// An absolute realtimeSinceStartup deadline, not a duration; agent_free compares it
        /// directly with the clock.
        /// </summary>
        public float time;
    }

    public class StateMessageMove : FSMMessage
    {
        public List<Vector3> destination;
        public string clipname;
        public bool findpath;
    }

    //技能
    public class StateMessageSkill : FSMMessage
    {
        public SpellAnimationType spellAnimationType;
        /// <summary>
        /// casting, spell and backswing are seconds after the skill starts; agent_skill adds each
        /// one to the entry time.
        /// </summary>
        public float casting;
        public float spell;
        public float backswing;
        public SpellCastingType spellCastingType;
        /// <summary>
        /// 如果有多个clipnames, 则逐个播放
        /// </summary>
        public string[] clipnames;
        /// <summary>
        /// Playback speed applied to every clip, and the divisor for hide and show.
        /// </summary>
        public float speed;
        /// <summary>
        /// Clip-time seconds at which the weapon disappears and reappears; show below hide, or a
        /// zero speed, cancels the hiding.
        /// </summary>
        public float hide;
        public float show;
    }

    public class StateMessageBuff : FSMMessage
    {
        public BuffType buffType;
    }

    public class StateMessageDead : FSMMessage
    {
        public string clipname;
    }

    public class StateMessageCorpse : FSMMessage
    {
        /// <summary>
        /// 尸体类型
        /// </summary>
        public int type;
        /// <summary>
        /// The body waits delay seconds, then spends time seconds hidden (type 0) or sinking at
        /// speed units per second (type 1).
        /// </summary>
        public float delay;
        public float time;
        public float speed;
    }
}
