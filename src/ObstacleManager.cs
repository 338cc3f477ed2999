/*
 * Holds every avoidance agent in one static dictionary keyed by Key, which ADOAgent walks each
 * frame to find its neighbours.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ObstacleManager 
{
    private static Dictionary<ulong, ADOAgent> agents = new Dictionary<ulong, ADOAgent>();

    public static IDictionary<ulong, ADOAgent> ADOAgents
    {
        get { return agents; }
    }

    public static void Register(ADOAgent agent)
    {
        // An agent's Key must be set first; registering a key already taken is ignored, so the
        // earlier agent stays.
        if (agents.ContainsKey(agent.Key))
        {
            return;
        }
        agents.Add(agent.Key, agent);
    }

    public static ADOAgent getAgent(ulong key)
    {
        if (agents.ContainsKey(key))
        {
            return agents[key];
        }
        return null;
    }

    public static void Remove(ulong key)
    {
        if (agents.ContainsKey(key))
        {
            agents.Remove(key);
        }
    }

    public static void Clear()
    {
        agents.Clear();
    }
}
