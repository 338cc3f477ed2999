using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using mud;
using mud.misc;
using mud.pathfinding;
using mud.network;
using mud.combat;
using mud.combat.attribute;
using mud.combat.agent;
using mud.combat.ai.bt;
using mud.combat.ai.fsm;
using mud.combat.effect;
using mud.network.codec;
using mud.utility;


namespace mud
{
    public class ExpeditionConfig : IMissionConfig
    {
        public int id;
        public int diff;
        public List<hero.heroinfo> sentinels;
        public List<hero.heroinfo> scourges;
        public List<common.gherohp> sentinelsHP;
        public List<common.gherohp> scourgesHP;

    }

    /// <summary>
    /// Keeps track of one team: every spawned agent, the ones still alive, and counters. Count
    /// counts only agents that were alive when spawned, and Dead counts both agents that spawned
    /// dead and later deaths.
    /// </summary>
    public class ExpeditionCamp : ICamp
    {
        // private
        private int teamID;

        private IList<IAgent> agents;
        private IList<IAgent> alives;

        private int total;
        private int count;
        private int dead;

        // construction
        public ExpeditionCamp()
        {
            teamID = 0;
            agents = new List<IAgent>();
            alives = new List<IAgent>();
            total = 0;
            count = 0;
            dead = 0;
        }

        // public implement ICamp

        public override void OnSpawn(IAgent agent)
        {
            if (agent == null)
            {
                return;
            }

            agents.Add(agent);
            // An agent that is already dead when spawned goes straight to dead and is never added
            // to alives, so a later OnDead for it finds nothing to remove.
            if (!agent.Dead)
            {
                alives.Add(agent);
                ++count;
            }
            else
            {
                ++count;
                ++dead;
            }
        }

        public override void OnDead(IAgent agent)
        {
            if (agent == null)
            {
                return;
            }

            // count the number of dead agent
            int count = alives.Count;
            for (int i = 0; i < count; )
            {
                // Null entries are also removed and counted as dead, so one call can raise dead by
                // more than one. Calling again for the same key adds nothing, because the agent is
                // already gone.
                if (alives[i] == null || alives[i].Key == agent.Key)
                {
                    alives.RemoveAt(i);
                    --count;
                    ++dead;
                }
                else
                {
                    ++i;
                }
            }
        }

        // public interface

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
