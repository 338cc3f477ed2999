using System.Collections.Generic;

using hero;
using mud.combat.agent;

namespace mud
{
    public class HiddenBattleConfig : IMissionConfig
    {
        public int id;
        public int diff;
        public List<heroinfo> heros;
    }

    /// <summary>
    /// Alive/dead bookkeeping for one side of a hidden battle.
    /// </summary>
    public class HiddenBattleCamp : ICamp
    {
        private int teamID;

        private IList<IAgent> agents;
        private IList<IAgent> alives;

        private int total;
        private int count;
        private int dead;

        public HiddenBattleCamp()
        {
            this.teamID = 0;

            this.agents = new List<IAgent>();
            this.alives = new List<IAgent>();

            this.total = 0;
            this.count = 0;
            this.dead = 0;
        }

        public override void OnSpawn(mud.combat.agent.IAgent agent)
        {
            if (agent == null) {
                return;
            }

            this.agents.Add(agent);

            // An agent that is already dead when it spawns goes straight to dead and count, and
            // never into alives.
            if (!agent.Dead) {
                this.alives.Add(agent);
                this.count++;
            }
            else {
                this.count++;
                this.dead++;
            }
        }

        /// <summary>
        /// Removes every alives entry with a matching Key, plus any null entries; each removal adds
        /// one to dead. count is not reduced.
        /// </summary>
        public override void OnDead(mud.combat.agent.IAgent agent)
        {
            if (agent == null) {
                return;
            }

            int Count = this.alives.Count;
            int i = 0;

            while (i < Count) {
                if ((this.alives[i] == null) || (this.alives[i].Key == agent.Key)) {
                    this.alives.RemoveAt(i);
                    Count--;
                    this.dead++;
                }
                else {
                    i++;
                }
            }
        }

        public override IList<IAgent> Agents
        {
            get { return this.agents; }
            set { this.agents = value; }
        }
        public override IList<IAgent> Alives
        {
            get { return this.alives; }
            set { this.alives = value; }
        }

        public override int Total
        {
            get { return this.total; }
            set { this.total = value; }
        }
        public override int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }
        public override int Dead
        {
            get { return this.dead; }
            set { this.dead = value; }
        }
        public override int TeamID
        {
            get { return this.teamID; }
            set { this.teamID = value; }
        }

        /// <summary>
        /// total is not reset here.
        /// </summary>
        public override void Clear()
        {
            this.teamID = 0;

            this.agents.Clear();
            this.alives.Clear();

            this.count = 0;
            this.dead = 0;
        }
    }
}
