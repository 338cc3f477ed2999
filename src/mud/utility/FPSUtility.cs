/*
 * On the first access, the static constructor creates a host object, keeps the screen from
 * sleeping and targets 30 frames per second. Update counts frames and, once more than 0.5 real
 * seconds have passed, stores frames divided by the elapsed time as FPS; for example, 16 frames in
 * 0.53 s gives about 30.2. Setting Enable to false stops Update, so FPS keeps its last value.
 */
using UnityEngine;

namespace mud.utility{public class FPSUtility : MonoBehaviour
{
    static FPSUtility()
    {
        instance = new GameObject("FPSUtility").AddComponent<FPSUtility>();
        
        lastInterval = Time.realtimeSinceStartup;
        
        frames = 0;
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        Application.targetFrameRate = 30;
    }
    
    private void Update()
    {                
        ++frames;
        
        now = Time.realtimeSinceStartup;

        // Real time since startup is used, so the measurement does not depend on Time.timeScale.
        if (now > lastInterval + updateInterval)
        {            
            FPSUtility.fps = frames / (now - lastInterval);
            
            lastInterval = now;
            
            frames = 0;
        }
    }
    
    public static bool Enable
    {
        get
        {
            return FPSUtility.instance.enabled;
        }
        
        set
        {
            FPSUtility.instance.enabled = value;
        }
    }
    
    public static float FPS
    {
        get
        {
            return FPSUtility.fps;
        }
    }
    
    private static FPSUtility instance = null;
    
    private static float updateInterval = 0.5f;
    private static float lastInterval = 0.0f;
    private static float fps = 0.0f;
    
    private static float now = 0.0f;
    private static int frames = 0;
}}
