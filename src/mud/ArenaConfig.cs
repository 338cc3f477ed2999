/*
 * Carries the input Arena.OnCreate reads: a scene id, a difficulty key and the hero lists of both
 * camps.
 */
using System.Collections.Generic;
using UnityEngine;
using mud;
using mud.utility;
using mud.combat;
using mud.combat.agent;

namespace mud
{
    public class ArenaConfig : IMissionConfig
    {
        public int id;
        public int diff;
        public List<hero.heroinfo> sentinels;   // 哨卫 １P
        public List<hero.heroinfo> scourges;    // 天灾 ２P
    }
}
