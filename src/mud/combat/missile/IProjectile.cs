/*
 * Base for one visual or audio part of a missile, wrapping a scene object that Play shows, Pause
 * hides and Destory hands to CombatUtility.
 */
using UnityEngine;

namespace mud.combat.missile
{
    public abstract class IProjectile
    {
        //子物体类型
        public ProjectileType           projectileType;

        public GameObject               gameObject;
        public Transform                transform;

        public abstract void            Play(bool withChildren);
        public abstract void            Pause(bool withChildren);
        public abstract void            Destory();
    }
}
