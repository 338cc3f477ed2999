/*
 * Projectile that shows a reflected scene object and plays one named clip of its legacy Animation
 * component; it stays stopped and hidden until Play.
 */
using UnityEngine;

namespace mud.combat.missile
{
    public class AnimationProjectile : IProjectile
    {
        Animation animation;
        string clipname;

        public AnimationProjectile(IProjectileConfig config)
        {
            AnimationProjectileConfig c = (AnimationProjectileConfig)config;

            projectileType = ProjectileType.ANIMATION;

            transform       = CombatReflection.Reflect(c.buffname);
            gameObject      = transform.gameObject;
            animation       = gameObject.animation;
            clipname        = c.clipname;

            // New instances start inactive, so nothing shows before the owning missile calls Play.
            Pause(true);
        }

        public override void Play(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }

            // Stop rewinds first, so CrossFade replays the clip from its start on each Play;
            // without a clip name, Play only makes the object visible.
            if(animation != null && !string.IsNullOrEmpty(clipname)) {
                animation.Stop();
                animation.CrossFade(clipname);
            }
        }

        public override void Pause(bool withChildren)
        {
            if(animation != null) {
                animation.Stop();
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
