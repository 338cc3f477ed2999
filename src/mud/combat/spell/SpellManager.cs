/*
 * Holds active spells. Each Excute call steps every spell and drops the ones that report they are
 * done. Events go to every spell.
 */
using System.Collections.Generic;

namespace mud.combat.spell
{
	public class SpellManager
	{
		private List<ISpell> spells;

		public SpellManager()
		{
			this.spells = new List<ISpell>();
		}

		public void Clear()
		{
            if (this.spells != null)
            {
                this.spells.Clear();
                this.spells = null;
            }
		}

		public void Spell(ISpell spell)
		{
			this.spells.Add(spell);
		}

		public void Excute()
		{
			int count = this.spells.Count;
			// Walking backwards lets RemoveAt drop a finished spell without skipping the one after
			// it.
			for(int i = count-1; i >= 0; i--)
			{
                if (this.spells[i].Excute())
                {
                    this.spells.RemoveAt(i);
                }
			}
		}

        public void OnEvent(IEvent e)
        {
            int count = this.spells.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                this.spells[i].OnEvent(e);
            }
        }
	}
}
