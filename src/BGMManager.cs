/*
 * Plays one looping background track at a time for the battle, arena and home screens. The Preload
 * coroutines fetch the named resource ahead of time, and the Create calls spawn it through
 * ResourceUtility after despawning the track that was playing. Mute, Volume and Pitch are static
 * and last across track changes. Each setter stores its value and pushes it to the live
 * AudioSource, and Create pushes the stored values again to every new source before it starts.
 */
using System.Collections;
using UnityEngine;
using mud.utility;

/// <summary>
/// The background music: one looping source at a time, spawned from its preloaded prefab and kept
/// to the mute, volume and pitch that AudioManager sets.
/// </summary>
public class BGMManager
{
    private const string battle = "BGM_Battle";
    private const string arena = "BGM_Arena";
    private const string home = "BGM_Home";

    private static Transform current;
    private static AudioSource audioSource;

    private static bool mute;
    public static bool Mute
    {
        get { return mute; }
        set { mute = value; Apply(); }
    }

    private static float volume = 1f;
    public static float Volume
    {
        get { return volume; }
        set { volume = value; Apply(); }
    }

    private static float pitch = 1f;
    public static float Pitch
    {
        get { return pitch; }
        set { pitch = value; Apply(); }
    }

    public static IEnumerator PreloadBattle(int id)
    {
        return ResourceUtility.Preload(battle);
    }

    public static IEnumerator PreloadArena(int id)
    {
        return ResourceUtility.Preload(arena);
    }

    public static IEnumerator PreloadHome()
    {
        return ResourceUtility.Preload(home);
    }

    public static void CreateBattle(int id)
    {
        Create(battle);
    }

    public static void CreateArena(int id)
    {
        Create(arena);
    }

    public static void CreateHome()
    {
        Create(home);
    }

    public static void Pause()
    {
        if (audioSource != null)
            audioSource.Pause();
    }

    private static void Create(string name)
    {
        // Despawning the old copy first keeps a single source alive, so two tracks never overlap.
        if (current != null)
            ResourceUtility.Despawn(current);
        current = ResourceUtility.Spawn(name);
        audioSource = current != null ? current.GetComponent<AudioSource>() : null;
        // A spawn without an AudioSource leaves audioSource null, so Apply and Pause then do
        // nothing.
        if (audioSource == null)
            return;
        audioSource.loop = true;
        // Settings are applied before Play so the track starts at the stored mute, volume and
        // pitch.
        Apply();
        audioSource.Play();
    }

    private static void Apply()
    {
        if (audioSource == null)
            return;
        audioSource.mute = mute;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
    }
}
