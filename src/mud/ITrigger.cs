/*
 * Abstract base for combat triggers. A caller sets the combat context through the properties,
 * polls Execute for a TriggerResult and forwards events to OnEvent; each subclass sets
 * triggerType.
 */
using UnityEngine;
using mud.combat.agent;

namespace mud
{
	namespace combat
	{
		namespace trigger
		{
			// ITrigger
			public abstract class ITrigger
			{
				public TriggerType triggerType;

				public abstract TriggerResult Execute();

				public abstract bool OnEvent(IEvent e);

				public abstract IAgent Attacker
				{
					get;
					set;
				}

				public abstract IAgent Attackee
				{
					get;
					set;
				}

				public abstract Vector3 Position
				{
					get;
					set;
				}

				public abstract Vector3 Direction
				{
					get;
					set;
				}

				public abstract int Level
				{
					get;
					set;
				}
			}
		}
	}
}
