/*
 * Plain data record holding an agent, a float time and a flag.
 */
using UnityEngine;
namespace mud.combat
{
    public class highInfo
    {
        public float sTime;
        public agent.IAgent agent;
        public bool flag;
    }
}
