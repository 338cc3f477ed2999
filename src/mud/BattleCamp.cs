/*
 * Tracks one team's agents. OnSpawn records each agent, adding living ones to Alives and raising
 * Count for all of them, and OnDead removes the agent's entries from Alives while raising Dead.
 * Count is never lowered, so Dead reaching Count means every spawned agent has died. Total is left
 * for the owner to maintain, and Clear resets the lists, the counters and TeamID together.
 */
using System.Collections.Generic;
using mud.combat.agent;

namespace mud
{
    // 当前一队里面的战士
    public class BattleCamp : ICamp
    {
        // 队名
        private int teamID;
        private IList<IAgent> agents;
        private IList<IAgent> alives;
        private int total;
        private int count;
        /// <summary>
        /// Count is the number of agents spawned. Dead counts agents that were dead on spawn plus
        /// every removal from Alives.
        /// </summary>
        private int dead;

        public BattleCamp()
        {
            teamID = 0;
            agents = new List<IAgent>();
            alives = new List<IAgent>();
            total = 0;
            count = 0;
            dead = 0;
        }

        // Public
        public override void OnSpawn(IAgent agent)
        {
            // A dead agent is recorded in Agents, Count and Dead, never in Alives.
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

            // This local hides the field count, so the spawned count kept in the field never goes
            // down.
            int count = alives.Count;
            for (int i = 0; i < count; )
            {
                // Matching is by Key, so every alive entry with that key is removed. Null entries
                // are purged as well, and each removal counts as a death; for example, two null
                // entries plus the agent raise Dead by three.
                if (alives[i] == null || alives[i].Key == agent.Key)
                {
                    alives.RemoveAt(i);
                    --count;
                    // 死亡人数加1
                    ++dead;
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
