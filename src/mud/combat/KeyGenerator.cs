namespace mud.combat
{
    /// <summary>
    /// Hands out a new key on every read, starting at 1; agents and colliders share the one
    /// sequence, and 0 stays free to mean "no key".
    /// </summary>
    public static class KeyGenerator
    {
        private static ulong key = 0;

        public static ulong Key
        {
            get { return ++key; }
        }
    }
}
