/*
 * Data-only configuration for missiles and the visual or audio projectiles they carry. Each
 * abstract base holds a type tag that selects the concrete class. Each missile config holds an
 * array of projectile configs, so one missile can combine several effects alongside its layout,
 * shape and spell configs.
 */
using mud.combat.layout;
using mud.combat.physics;
using mud.combat.spell;

namespace mud.combat.missile
{
    /// <summary>
    /// Base for missile configs; missileType selects the concrete class.
    /// </summary>
    public abstract class IMissileConfig
    {
        public MissileType missileType;
    }

    /// <summary>
    /// Base for projectile configs; projectileType selects the concrete class.
    /// </summary>
    public abstract class IProjectileConfig
    {
        public ProjectileType projectileType;
    }

    public class MissileConfig : IMissileConfig
    {
        public float delay;
        public float duration;
        public float speed;
        public int penetrateCount;
        public float angle;
        /// <summary>
        /// Elements may be any IProjectileConfig subclass; each element's projectileType tells
        /// which.
        /// </summary>
        public IProjectileConfig[] projectiles;
        public ILayoutConfig layout;
        public IShapeConfig shape;
        public ISpellConfig spell;
    }

    public class TraceMissileConfig : IMissileConfig
    {
        public float delay;
        public float speed;
        public IProjectileConfig[] projectiles;
        /// <summary>
        /// The trace and Bezier configs take two layouts, where the plain missile takes one.
        /// </summary>
        public ILayoutConfig layoutA;
        public ILayoutConfig layoutB;
        public IShapeConfig shape;
        public ISpellConfig spell;
    }

    public class BezierMissileConfig : IMissileConfig
    {
        public float delay;
        public float height;
        public float knot;
        public float scale;
        public float sampling;
        public float speed;
        public IProjectileConfig[] projectiles;
        public ILayoutConfig layoutA;
        public ILayoutConfig layoutB;
        public IShapeConfig shape;
        public ISpellConfig spell;
    }

    /// <summary>
    /// Audio and animation projectiles name a clip as well as the buff object; the other projectile
    /// kinds name only the buff object.
    /// </summary>
    public class AudioProjectileConfig : IProjectileConfig
    {
        public string buffname;
        public string clipname;
    }

    public class AnimationProjectileConfig : IProjectileConfig
    {
        public string buffname;
        public string clipname;
    }

    public class ParticleProjectileConfig : IProjectileConfig
    {
        public string buffname;
    }

    public class MeshProjectileConfig : IProjectileConfig
    {
        public string buffname;
    }

    public class TrailProjectileConfig : IProjectileConfig
    {
        public string buffname;
    }

    public class SmokeTrailProjectileConfig : IProjectileConfig
    {
        public string buffname;
    }

    public class SmokePlumeProjectileConfig : IProjectileConfig
    {
        public string buffname;
    }

    public class SmoothTrailProjectileConfig : IProjectileConfig
    {
        public string buffname;
    }
}
