/*
 * Holds the global mute, volume and pitch, forwards each change to the other audio holders, and
 * plays one-shot sources with those settings. The static constructor runs on first use of the
 * type, creates a GameObject carrying this component and sets the defaults: unmuted, volume 1 and
 * pitch 1. Those defaults flow out through the setters. Mute and Volume reach BGMManager,
 * AmbienceManager, AudioBuff and AudioProjectile, while Pitch reaches only the first three.
 */
using UnityEngine;
using mud;
using mud.utility;
using mud.combat;
using mud.combat.buff;
using mud.combat.missile;

namespace mud.combat
{
    public class AudioManager : MonoBehaviour
    {
        static AudioManager()
        {
            GameObject gameObject = new GameObject("AudioManager");
            AudioManager audioManager = gameObject.AddComponent<AudioManager>();
            // Assigning through the properties rather than the fields is what pushes these
            // defaults to the other managers.
            Mute = false;
            Volume = 1.0f;
            Pitch = 1.0f;
        }

        private static bool mute;
        public static bool Mute
        {
            get { return mute; }
            set
            {
                mute = value;
                BGMManager.Mute = value;
                AmbienceManager.Mute = value;
                AudioBuff.Mute = value;
                AudioProjectile.Mute = value;
            }
        }

        private static float volume;
        public static float Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                BGMManager.Volume = value;
                AmbienceManager.Volume = value;
                AudioBuff.Volume = value;
                AudioProjectile.Volume = value;
            }
        }

        private static float pitch;
        public static float Pitch
        {
            get { return pitch; }
            set
            {
                pitch = value;
                BGMManager.Pitch = value;
                AmbienceManager.Pitch = value;
                AudioBuff.Pitch = value;
            }
        }

        public static void Play(AudioSource audioSource)
        {
            // The clip check also guards the clip.length read that sets the despawn delay below.
            if (audioSource == null || audioSource.clip == null || audioSource.gameObject == null)
                return;

            audioSource.mute = mute;
            audioSource.volume = volume;
            audioSource.pitch = pitch;
            // Looping is forced off so the source plays its clip once, matching the despawn delay;
            // a 2.5 s clip hands the transform to Despawn with 2.5.
            audioSource.loop = false;
            audioSource.Play();
            ResourceUtility.Despawn(audioSource.gameObject.transform, audioSource.clip.length);
        }

        public static void Pause(AudioSource audioSource)
        {
            // Pause and Stop only guard against null; unlike Play, they apply no global settings
            // and schedule no despawn.
            if (audioSource == null)
                return;

            audioSource.Pause();
        }

        public static void Stop(AudioSource audioSource)
        {
            if (audioSource == null)
                return;

            audioSource.Stop();
        }
    }
}
