/*
 * Returns true for a candidate agent that lies outside a configured region. The constructor turns
 * the config's region and layout into runtime objects. Execute anchors the region at the attacker,
 * the attackee or a fixed position, according to conditionSearchType, then tests overlap with the
 * candidate's position. AjustLayoutPosition computes that anchor and writes the resolved slot or
 * position into the shared layout object as it goes.
 */
using System;

using UnityEngine;

using mud;

using mud.combat.agent;
using mud.combat.condition;
using mud.combat.region;
using mud.combat.layout;

namespace mud.combat.condition
{
    public class RegionCondition : ICondition
    {
        private ConditionSearchType conditionSearchType;
        private IRegion region;
        private ILayout layout;
        /// <summary>
        /// Casts the config to RegionConditionConfig and builds the runtime region and layout
        /// through CombatReflection; a null region makes Execute pass every candidate.
        /// </summary>
        public RegionCondition(IConditionConfig config)
        {
            RegionConditionConfig c = (RegionConditionConfig)config;
            this.conditionType = ConditionType.REGION;
            this.conditionSearchType = c.conditionSearchType;
            this.region = CombatReflection.Reflect(c.region);
            this.layout = CombatReflection.Reflect(c.layout);
        }

        public override bool Execute(int level, IAgent attacker, IAgent attackee, Vector3 position, IAgent agent)
        {
            // A missing region, attacker or candidate counts as true.
            if(this.region == null || attacker == null || agent == null)
            {
                return true;
            }
            switch(this.conditionSearchType)
            {
                case ConditionSearchType.INVALID: return true;
                // Each case returns the negated overlap, so true means the candidate's position
                // lies outside the region anchored at the chosen point and facing.
                case ConditionSearchType.ATTACKER: return !this.region.Overlaps(AjustLayoutPosition(attacker, position, this.layout), attacker.Direction, agent.Position);
                case ConditionSearchType.ATTACKEE: 
                // ATTACKEE mode with no attackee passes the candidate.
                if(attackee == null)
                {
                    return true;
                }
                return !this.region.Overlaps(AjustLayoutPosition(attackee, position, this.layout), attackee.Direction, agent.Position);
                // POSITION mode passes no agent and a zero facing, so it needs a WORLD_ORIGIN
                // layout, since the other layout types read slots and facing from the agent.
                case ConditionSearchType.POSITION: return !this.region.Overlaps(AjustLayoutPosition(null, position, this.layout), Vector3.zero, agent.Position);
            }
            return true;
        }

        private Vector3 AjustLayoutPosition(IAgent agent, Vector3 position, ILayout layout)
        {
		    // Writes the resolved slot or position into the layout object, as AdjustBuffLayout
		    // does, and returns a world point without moving any transform.
		    Layout l = (Layout)layout;
            CombatSlot combatSlot;
            switch (l.layoutType)
            {
                case LayoutType.ORIGIN:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.ORIGIN);
                    break;
                case LayoutType.OVERHEAD:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.OVERHEAD);
                    break;
                case LayoutType.CHEST:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.CHEST);
                    break;
                case LayoutType.HEAD:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.HEAD);
                    break;
                case LayoutType.WEAPON:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON);
                    break;
                case LayoutType.WEAPON_1:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON_1);
                    break;
                case LayoutType.WEAPON_2:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.WEAPON_2);
                    break;
                case LayoutType.WORLD_ORIGIN:
					l.position = position;
                    break;
                case LayoutType.DAMAGE:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.DAMAGE);
                    break;
				case LayoutType.SHIFTING:
                    combatSlot = agent.combatSlot;
                    l.parent = combatSlot.Slot(SlotType.SHIFTING);
                    break;
            }
            if (l.reparent)
            {
				// Reparented layouts anchor at the slot plus vectorOffset, with no rotation
				// applied to that offset.
				return l.parent.position + l.vectorOffset;
            }
            else if(l.layoutType == LayoutType.WORLD_ORIGIN)
            {
				// WORLD_ORIGIN returns the position given to Execute.
				return l.position;
            }
            else
            {
	            Vector3 at = agent.Direction;
	            // Y is dropped and the direction normalized again, as in the buff layout, so a
	            // pitched facing keeps the full horizontal offset.
	            at.Normalize();
                at.y = 0;
                at.Normalize();
	            // Otherwise the anchor steps l.offset along the flattened facing, and vectorOffset
	            // is not used on this path. Example: facing (0,0,1) with offset 3 gives the parent
	            // position plus (0,0,3).
	            return l.parent.position + at * l.offset ;
			}
        }
    }
}
