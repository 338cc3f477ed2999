/*
 * Plain data for battle missions: a scene id, a difficulty and a hero list, plus buff records
 * keyed by bufID, one of which can hold a Transform.
 */
using System.Collections.Generic;
using UnityEngine;
using mud;
using mud.utility;
using mud.combat;
using mud.combat.agent;

namespace mud
{
    public class BattleConfig : IMissionConfig
    {
        public int id;
        public int diff;
        public List<hero.heroinfo> heros;
    }

    public class BufInfo
    {
        public int bufID = 0;
    }

    public class BufEffectInfo
    {
        public int bufID = 0;
        public Transform tf = null;
    }
}
