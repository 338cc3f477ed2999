using UnityEngine;

/// <summary>
/// The battle's speed gear, in thousandths of normal speed: 1000 is x1, 0 holds the game.
/// </summary>
public class GearController
{
    private static float gear = 1f;

    public static void Accelerate(int permille)
    {
        gear = permille / 1000f;
        Time.timeScale = gear;
    }

    public static void OnPause()
    {
        Time.timeScale = 0f;
    }

    public static void OnResume()
    {
        Time.timeScale = gear;
    }
}
