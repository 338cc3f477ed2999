/*
 * Keeps the live agents in a dictionary keyed by Key and defers membership changes: Add and Remove
 * only queue, and Excute applies queued additions, then removals, before running each live agent's
 * Excute. Lookups, OnMessage and events reach only the dictionary, so a newly added agent receives
 * nothing until the next Excute.
 */
using System.Collections.Generic;
using mud.utility.fsm;

namespace mud.combat.agent
{
	public class AgentManager
	{
		private Dictionary<ulong, IAgent> agents;
		public List<ulong> removes = new List<ulong>();
		public List<IAgent> adds = new List<IAgent>();
		
		public AgentManager()
		{
			agents = new Dictionary<ulong, IAgent>();
		}
		
		public IDictionary<ulong, IAgent> Agents
		{
			get{return this.agents;}
		}
		
		public bool ContainsKey(ulong key)
		{
			return agents.ContainsKey(key);
		}
		
		/// <summary>
		/// The setter writes straight into the dictionary, bypassing the queue and replacing any
		/// agent already under that key.
		/// </summary>
		public IAgent this[ulong key]
		{
			get
			{
				return agents.ContainsKey(key)?agents[key]:null;
			}
			set
			{
				if(agents.ContainsKey(key))
					agents[key] = value;
				else
					agents.Add(key, value);
			}
		}
		
		public void Add(IAgent agent)
		{
			if(agent == null) return;
			adds.Add(agent);
		}
		
		public void OnMessage(ulong key, FSMMessage msg)
		{
			if(agents.ContainsKey(key))
				agents[key].OnMessage(msg);
		}
		
		public void OnEvent(ulong key, IEvent e)
		{
			// Events with any other broadcast type are ignored.
			switch(e.broadcastType)
			{
			case BroadcastType.P2P:
				if(agents.ContainsKey(key))
					agents[key].OnEvent(e);
				break;
			case BroadcastType.BROADCAST:
				foreach(IAgent agent in agents.Values)
					agent.OnEvent(e);
				break;
			}
		}
		
		public void Remove(ulong key)
		{
			removes.Add(key);
		}
		
		private void Add()
		{
			int count = adds.Count;
			
			// Walks the queue from its end, so when two queued agents share a key the later-queued
			// one is kept; an agent already live under that key is never replaced.
			for(int i=count-1;i>=0;i--)
			{
				if(!agents.ContainsKey(adds[i].Key))
					agents.Add(adds[i].Key, adds[i]);
			}
			
			adds.Clear();
		}
		
		private void Remove()
		{
			int count = removes.Count;

			for(int i=count-1;i>=0;i--)
			{
				//直接清除
				if(agents.ContainsKey(removes[i]))
				{
					// Clears the agent before dropping it; since additions run first, an agent
					// added and removed before the same Excute is cleared too.
					agents[removes[i]].Clear();
					agents.Remove(removes[i]);
				}
			}
			
			removes.Clear();
		}
		
		public void Excute()
		{
			Add();
			Remove();
			
			foreach(IAgent agent in agents.Values)
				agent.Excute();
		}
		
		public void Clear()
		{
			foreach (Agent agent in agents.Values)
				agent.Clear();
			
			agents.Clear();
			
			if(removes != null)
				removes.Clear();
		}
	}
}
