/*
 * Projectile whose only behaviour is showing or hiding a reflected scene object; it starts hidden,
 * and the owning missile moves it through its transform.
 */
using UnityEngine;

namespace mud.combat.missile
{
    public class MeshProjectile : IProjectile
    {
        public MeshProjectile(IProjectileConfig config)
        {
            // The cast throws unless config is a MeshProjectileConfig; buffname selects the scene
            // object to wrap.
            MeshProjectileConfig c = (MeshProjectileConfig)config;

            projectileType  = ProjectileType.MESH;

            transform       = CombatReflection.Reflect(c.buffname);
            gameObject      = transform.gameObject;

            Pause(true);
        }

        public override void Play(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }
        }

        public override void Pause(bool withChildren)
        {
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
