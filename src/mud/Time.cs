namespace mud
{
    /// <summary>
    /// The clock the game code in namespace mud reads; it is the engine's clock.
    /// </summary>
    public class Time
    {
        public static float deltaTime
        {
            get { return UnityEngine.Time.deltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return UnityEngine.Time.realtimeSinceStartup; }
        }
    }
}
