/*
 * Holds a fixed 42 by 42 table of flags for pairs of buff types. The static constructor fills it
 * once, the public Debuff reads it, and only one pair is set to true.
 */
using mud.combat;

namespace mud.combat.buff
{
    public static class DebuffTable
    {
        private static bool[,] debuffTable;

        static DebuffTable()
        {
            debuffTable = new bool[42, 42];

            for (int i = 0; i < 42; ++i)
            {
                for (int j = 0; j < 42; ++j)
                {
                    debuffTable[i, j] = false;
                }
            }

            Debuff(BuffType.INVALID, BuffType.STUN, true);
        }

        private static void Debuff(BuffType a, BuffType b, bool immunity)
        {
            debuffTable[(int)a, (int)b] = true;
        }

        /// <summary>
        /// Both buff type values must be 0 to 41, or the lookup throws IndexOutOfRangeException.
        /// </summary>
        public static bool Debuff(BuffType a, BuffType b)
        {
            return debuffTable[(int)a, (int)b];
        }
    }
}
