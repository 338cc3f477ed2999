using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud;
using mud.utility;
using mud.combat;
using mud.combat.agent;
using mud.combat.artificial;
using mud.combat.expression;
using mud.combat.skill;
using mud.combat.effect;
using mud.combat.ai;

namespace mud
{
	public class BattleShowConfig : IMissionConfig
	{
		public int id;
		public int diff;
		public int index;
		public List<int> heros;	
	}
	
	/// <summary>
	/// Camp bookkeeping. count is the number of agents spawned, dead or alive, and is never lowered. The
	/// mission compares Dead with Count to detect a wipe.
	/// </summary>
	public class BattleShowCamp : ICamp
	{
		private int teamID;
		private IList<IAgent> agents;
		private IList<IAgent> alives;
		private int total;
		private int count;
		private int dead;
		
		public BattleShowCamp ()
		{
			this.teamID = 0;
			this.agents = new List<IAgent>();
			this.alives = new List<IAgent>();
			this.total = 0;
			this.count = 0;
			this.dead = 0;
		}
		
		public sealed override void OnSpawn (IAgent agent)
		{
			if (agent == null)
				return;

			this.agents.Add (agent);
			// An agent that is already dead when it spawns counts as dead at once and never enters
			// alives.
			if (!agent.Dead) {
				this.alives.Add (agent);
				count ++;
			} else {
				count ++;
				dead ++;
			}
		}
		
		public sealed override void OnDead (IAgent agent)
		{
			if (agent == null)
				return;
			
			int Count = alives.Count;
			
			for (int i = 0; i < Count;) {
				// Null entries are removed along with the matching key, and each removal adds to
				// dead. Nulls can therefore raise dead above the number of real deaths.
				if (alives [i] == null || (alives [i]).Key == agent.Key) {
					alives.RemoveAt (i);
					Count--;
					dead++;
				} else {
					i++;
				}
			}
		}
		
		public sealed override IList<IAgent> Agents {
			get {
				return this.agents;
			}
			set {
				this.agents = value;
			}
		}
		
		public sealed override IList<IAgent> Alives {
			get {
				return this.alives;
			}
			set {
				this.alives = value;
			}
		}
		
		public sealed override int Total {
			get {
				return this.total;
			}
			set {
				this.total = value;
			}
		}
		
		public sealed override int Count {
			get {
				return this.count;
			}
			set {
				this.count = value;
			}
		}
		
		public sealed override int Dead {
			get {
				return this.dead;
			}
			set {
				this.dead = value;
			}
		}
		
		public sealed override int TeamID {
			get {
				return this.teamID;
			}
			set {
				this.teamID = value;
			}
		}
		
		/// <summary>
		/// The collections are emptied but kept, so the camp can be reused after Clear.
		/// </summary>
		public sealed override void Clear ()
		{
			this.teamID = 0;
			this.agents.Clear ();
			this.alives.Clear ();
			this.total = 0;
			this.count = 0;
			this.dead = 0;
		}
	}
}
