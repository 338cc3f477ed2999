/*
 * Keeps one reusable ground-hit effect, created on first use from the FX_hitground resource, and
 * moves it to the destination each time Display is called. Play restarts the effect by turning its
 * object off and on, and Pause only turns it off. Neither method reads its withChildren argument.
 */
using mud;
using mud.action;
using mud.utility;
using UnityEngine;

public class HitGroundEffectManager
{
    private static GameObject effect;

    private static ParticleSystem particleSystem;

    private static float dTime;

    public static void CreateHitEffect()
    {
        Transform transform = ResourceUtility.Spawn(FooteffectManager.FX_hitground);
        if (transform != null)
        {
            HitGroundEffectManager.effect = transform.gameObject;
        }
    }

    public static void Display(Vector3 dest)
    {
        if (HitGroundEffectManager.effect == null)
        {
            HitGroundEffectManager.CreateHitEffect();
        }
        if (HitGroundEffectManager.effect != null)
        {
            // The height is forced to 0.1 whatever y dest had.
            dest.y = 0.1f;
            HitGroundEffectManager.effect.transform.position = dest;
            HitGroundEffectManager.Play(true);
        }
    }

    public static void Play(bool withChildren)
    {
        if (HitGroundEffectManager.effect != null)
        {
            HitGroundEffectManager.effect.SetActive(false);
            HitGroundEffectManager.effect.SetActive(true);
        }
    }

    public static void Pause(bool withChildren)
    {
        if (HitGroundEffectManager.effect != null)
        {
            HitGroundEffectManager.effect.SetActive(false);
        }
    }
}
