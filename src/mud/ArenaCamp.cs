using System.Collections.Generic;
using mud.combat.agent;

namespace mud
{
    // 当前一队里面的战士
    public class ArenaCamp : ICamp
    {
        // 队名
        private int teamID;
        private IList<IAgent> agents;
        private IList<IAgent> alives;
        private int total;
        private int count;
        private int dead;

        /// <summary>
        /// A fresh camp has team 0; Arena sets the real team ID right after creating it.
        /// </summary>
        public ArenaCamp()
        {
            teamID = 0;
            agents = new List<IAgent>();
            alives = new List<IAgent>();
            total = 0;
            count = 0;
            dead = 0;
        }

        /// <summary>
        /// An agent that is already dead when spawned still goes into Agents and counts toward
        /// Count and Dead, but it is never added to Alives.
        /// </summary>
        public override void OnSpawn(IAgent agent)
        {
            if (agent == null) { return; }

            agents.Add(agent);
            if (!agent.Dead)
            {
                alives.Add(agent);
                // 存活人数记录
                ++count;
            }
            // 死亡人数加1
			else { ++count; ++dead; }
		}

        public override void OnDead(IAgent agent)
        {
            if (agent == null) { return; }

            // This local hides the field count, so only the loop bound shrinks here; the spawned
            // count kept in the field is never lowered.
            int count = alives.Count;
            for (int i = 0; i < count; )
            {
                // Null entries are also swept out, and each removal adds to Dead, so Dead can run
                // past the number of real deaths.
                if (alives[i] == null || alives[i].Key == agent.Key)
                {
                    alives.RemoveAt(i);
                    --count;
                    // 死亡人数加1
                    ++dead;
                    // Skip the index step, because RemoveAt moved the next entry into slot i.
                    continue;
                }
                ++i;
            }
        }

        public override IList<IAgent> Agents
        {
            get { return agents; }
            set { agents = value; }
        }

        public override IList<IAgent> Alives
        {
            get { return alives; }
            set { alives = value; }
        }

        public override int Total
        {
            get { return total; }
            set { total = value; }
        }

        public override int Count
        {
            get { return count; }
            set { count = value; }
        }

        public override int Dead
        {
            get { return dead; }
            set { dead = value; }
        }

        public override int TeamID
        {
            get { return teamID; }
            set { teamID = value; }
		}

		/// <summary>
		/// Team ID goes back to 0 as well, so a reused camp needs TeamID set again.
		/// </summary>
		public override void Clear()
		{
            teamID = 0;
            agents.Clear();
            alives.Clear();
            total = 0;
            count = 0;
            dead = 0;
        }
    }
}
