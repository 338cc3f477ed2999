/*
 * Keeps one shared set of AudioSource components, taken from a registered GameObject, and drives
 * them as a group. The static Mute, Volume and Pitch setters store the value and then push it to
 * each source that is still alive. Values set before Register are kept and are copied onto the
 * sources when Register runs. Register replaces the set and stops every source in it. Play, Pause
 * and Stop then act on that whole set and need Register to have run first.
 */
using UnityEngine;

public class AmbienceManager
{
    private static bool mute;
    public static bool Mute {
        get { return mute; }
        set {
            mute = value; 
            if (audioSources == null)
                return;
            int count = audioSources.Length;

            for (int i = 0; i < count; i++)
            {
                // Unity's overloaded null check is also true for sources destroyed since Register,
                // so those sources are skipped here and in the other loops.
                if(audioSources[i] != null)
                    audioSources[i].mute = mute;
            }
        }
    }

    private static float volume;
    public static float Volume {
        get { return volume; }
        set
        {
            volume = value;
            if (audioSources == null)
                return;
            int count = audioSources.Length;

            for (int i = 0; i < count; i++)
            {
                if (audioSources[i] != null)
                    audioSources[i].volume = volume;
            }
        }
    }

    private static float pitch;
    public static float Pitch {
        get { return pitch; }
        set
        {
            pitch = value;
            if (audioSources == null)
                return;
            int count = audioSources.Length;
            
            for (int i = 0; i < count; i++)
            {
                if (audioSources[i] != null)
                    audioSources[i].pitch = pitch;
            }
        }
    }

    private static AudioSource[] audioSources;

    public static void Register(GameObject gameObject)
    {
        if (gameObject == null)
            return;
        // Passing true also collects sources on inactive children, so they are controlled too; a
        // later call drops the earlier set entirely.
        audioSources = gameObject.GetComponentsInChildren<AudioSource>(true);

        if (audioSources == null)
            return;
        int count = audioSources.Length;
        for (int i = 0; i < count; i++)
        {
            if (audioSources[i] != null)
            {
                audioSources[i].mute = mute;
                audioSources[i].volume = volume;
                audioSources[i].pitch = pitch;
                // Each registered source is left stopped, so nothing sounds until Play is called.
                audioSources[i].Stop();
            }
        }
    }

    public static void Play()
    {
        // audioSources stays null until Register gets a non-null GameObject, so Register must be
        // called before Play, Pause or Stop.
        int count = audioSources.Length;
        
        for (int i = 0; i < count; i++)
        {
            if (audioSources[i] != null)
                audioSources[i].Play();
        }
    }
    public static void Pause()
    {
        int count = audioSources.Length;

        for (int i = 0; i < count; i++)
        {
            if (audioSources[i] != null)
                audioSources[i].Pause();
        }
    }
    public static void Stop()
    {
        int count = audioSources.Length;

        for (int i = 0; i < count; i++)
        {
            if (audioSources[i] != null)
                audioSources[i].Stop();
        }
    }
}
