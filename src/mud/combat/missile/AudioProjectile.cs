/*
 * Projectile that shows a reflected scene object and plays its AudioSource, with mute, volume and
 * pitch shared by every instance through static properties.
 */
using UnityEngine;

namespace mud.combat.missile
{
    public class AudioProjectile : IProjectile
    {
        AudioSource audioSource;
        string clipname;

        /// <summary>
        /// Shared by all audio projectiles; as static fields they start as false and 0, so volume
        /// and pitch are 0 until Volume and Pitch are assigned.
        /// </summary>
        static bool mute;
        static float volume;
        static float pitch;

        public AudioProjectile(IProjectileConfig config)
        {
            AudioProjectileConfig c = (AudioProjectileConfig)config;

            projectileType = ProjectileType.AUDIO;

            transform = CombatReflection.Reflect(c.buffname);
            gameObject = transform.gameObject;
            audioSource = gameObject.audio;
            clipname = c.clipname;

            // Construction pauses the source, which also applies the shared settings and
            // deactivates the object.
            Pause(true);
        }

        static public bool Mute
        {
            get { return mute; }
            set { mute = value; }
        }

        static public float Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        static public float Pitch
        {
            get { return pitch; }
            set { pitch = value; }
        }

        public override void Play(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }

            // The shared settings are copied on each Play and Pause, so a change reaches a source
            // only at its next call; Stop before Play restarts the sound from the beginning.
            if(audioSource != null) {
                audioSource.Stop();
                audioSource.mute = mute;
                audioSource.volume = volume;
                audioSource.pitch = pitch;
                audioSource.Play();
            }
        }

        public override void Pause(bool withChildren)
        {
            if(audioSource != null) {
                audioSource.mute = mute;
                audioSource.volume = volume;
                audioSource.pitch = pitch;
                audioSource.Pause();
            }
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        public override void Destory()
        {
            CombatUtility.Destory(transform);
        }
    }
}
