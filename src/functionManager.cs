/*
 * Offers target lookup for combat code through one shared static instance. getMinDistTarget finds
 * the camp opposing self in the current mission, scans that camp's Alives and keeps the closest
 * match, ignoring height.
 */
using UnityEngine;
using mud;
using mud.combat;
using mud.combat.agent;

public class functionManager
{
    public static functionManager instance = new functionManager();

    /// <summary>
    /// The living enemy of selfKey nearest to pos on the ground plane, within sqrRange (squared),
    /// skipping excludeKey; minDisKey gets its key. Null when there is none.
    /// </summary>
    public IAgent getMinDistTarget(ulong selfKey, Vector3 pos, float sqrRange, ref ulong minDisKey, ulong excludeKey)
    {
        IMission mission = MissionManager.Mission;
        IAgent self = CombatManager.GetAgent(selfKey);
        if (mission == null || self == null)
            return null;

        ICamp camp = null;
        // Sentinels and Scourges are each other's enemies; an agent whose team is in neither camp
        // gets null.
        if (self.TeamID == mission.Sentinels.TeamID)
            camp = mission.Scourges;
        else if (self.TeamID == mission.Scourges.TeamID)
            camp = mission.Sentinels;
        if (camp == null)
            return null;

        IAgent target = null;
        // Starting at sqrRange makes the range the limit, and <= lets a later agent at an equal
        // distance replace an earlier one: with sqrRange 25 and squared distances 30, 16 and 16,
        // the third agent wins.
        float targetMag = sqrRange;
        System.Collections.Generic.IList<IAgent> agents = camp.Alives;
        for (int i = 0, len = agents.Count; i < len; i++)
        {
            if (agents[i].Dead || agents[i].Key == excludeKey)
                continue;
            Vector3 temp = pos - agents[i].Position;
            temp.y = 0;
            float distance = temp.sqrMagnitude;
            if (distance <= targetMag)
            {
                targetMag = distance;
                target = agents[i];
            }
        }
        // minDisKey is left unchanged when nothing is found, so callers have to preset it.
        if (target != null)
            minDisKey = target.Key;
        return target;
    }
}
