/*
 * Base for missiles driven by repeated Excute calls; BezierMissile returns true once done and
 * reads these agents, position and level when it starts and when it hits.
 */
using mud.combat.agent;
using UnityEngine;

namespace mud.combat.missile
{
    public abstract class IMissile
    {
        public MissileType              missileType;

        public abstract bool            Excute();
        public abstract void            OnEvent(IEvent e);

        public abstract IAgent          Attacker { get; set; }
        public abstract IAgent          Attackee { get; set; }
        public abstract IAgent          Target { get; set; }
        public abstract Vector3         Position { get; set; }
        public abstract int             Level { get; set; }
    }
}
