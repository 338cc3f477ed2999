/*
 * Keeps the auras on one agent. Aura adds a new aura or replaces a weaker one of the same kind,
 * Remove signals matching auras, Excute ticks each aura and drops those that report themselves
 * finished, and OnEvent forwards events to every aura. Entries leave the list only through Excute,
 * so a removal takes effect on a later tick.
 */
using System.Collections.Generic;
using mud.combat.agent;
using mud.combat.modifier;
using mud.combat.trigger;
using mud.combat.utility;

namespace mud.combat.aura
{
    public class AuraManager
    {
        private List<IAura> auras;

        public AuraManager()
        {
            auras = new List<IAura>();
        }

        private IAgent owner;
        public IAgent Owner {
            get { return owner; }
            set { owner = value; }
        }

        public void Clear()
        {
            auras.Clear();
        }

        /// <summary>
        /// Two auras count as the same kind when their type, ID and modifier type all match, and
        /// the first match decides. A stronger newcomer takes the old one's slot after the old one
        /// is told Remove(false). For example, a stored value of 5 and a new value of 8 give a
        /// replacement and true, while a new value of 5 gives false and changes nothing. With no
        /// match the aura is appended and true is returned.
        /// </summary>
        public bool Aura(IAura aura)
        {
            int count = auras.Count;
            for (int i = 0; i < count; i++)
            {
                if (auras[i] != null && aura != null && auras[i].auraType == aura.auraType && auras[i].auraID == aura.auraID && auras[i].modifier != null && aura.modifier != null && auras[i].modifier.modifierType == aura.modifier.modifierType)
                {
                    if (auras[i].modifier.value < aura.modifier.value)
                    {
                        auras[i].Remove(false);
                        auras[i] = aura;
                        return true;
                    }
                    else
                        return false;
                }
            }

            auras.Add(aura);
            return true;
        }

        /// <summary>
        /// Does not take the aura out of the list; it only signals it, and the list entry goes away
        /// once Excute reports it finished. A spread aura is a copy, so it is found by type, ID and
        /// owner.
        /// </summary>
        public void Remove(IAura aura, bool soft)
        {
            int count = auras.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                if (auras[i].auraType == aura.auraType && auras[i].auraID == aura.auraID && auras[i].Owner == aura.Owner)
                {
                    auras[i].Remove(soft);
                }
            }
        }

        public void Excute()
        {
            // Walks backwards so RemoveAt does not shift entries that are still to be visited.
            for (int i = auras.Count - 1; i >= 0; i--)
            {
                if (auras[i].Excute())
                {
                    auras.RemoveAt(i);
                }
            }
        }

        public void OnEvent(IEvent e)
        {
            for (int i = auras.Count - 1; i >= 0; i--)
            {
                auras[i].OnEvent(e);
            }
        }
    }
}
