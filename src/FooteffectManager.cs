/*
 * Manages ground rings, an arrow, fire-area rings and outline highlights for combat agents, all
 * through static state shared by every caller. Preload loads the effect and sound resources one
 * after another, and it adds the mine hit effect only in Mine missions. Each agent's green ring is
 * spawned hidden and kept in footeffectDict under the agent's key, then shown or hidden with
 * SetActive(key, ...). A single red ring is moved from monster to monster by BindMonsterFootRing.
 * The two fire rings, the arrow and the chosen monster and hero are each held as one reused
 * instance, and Clear forgets the rings and selections but not the arrow.
 */
using mud;
using mud.action;
using mud.combat;
using mud.combat.agent;
using mud.combat.role;
using mud.utility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FooteffectManager
{
    public static readonly string FX_ground = "UI_ground";

    public static readonly string FX_arrow = "JianTou_002a";

    public static readonly string FX_hitground = "UI_diandi";

    public static readonly string FX_spawn = "TY_chuchangtexiao";

    public static readonly string FX_victory = "TY_shenglitexiao";

    public static readonly string FX_failure = "TY_shibaitexiao";

    public static readonly string FX_goldcoin = "UI_jinbidiaoluo";

    public static readonly string FX_allfire = "UI_jihuo";

    public static readonly string FX_redbottle = "TY_yaoshui1";

    public static readonly string FX_minebeiji = "kuangchebaodian";

    public static readonly string SFX_victory = "SFX_victory";

    public static readonly string SFX_failure = "SFX_failure";

    public static readonly string S_goldcoin = "coins";

    public static readonly string S_energyfull = "energyfull";

    /// <summary>
    /// Maps an agent's Key to its ring object. CreateFootRing is the only method that fills it, and
    /// SetActive(key, bActive) reads it. Only the first ring for a key is stored.
    /// </summary>
    public static Dictionary<ulong, GameObject> footeffectDict = new Dictionary<ulong, GameObject>();

    static Camera C = Camera.main;

    /// <summary>
    /// The one red ring shared by all monsters. BindMonsterFootRing moves it to a new parent
    /// instead of spawning another.
    /// </summary>
    public static Transform bindMonsterEffect;

    public static Transform arrowTransform = null;

    public static Transform allFireEffect;

    public static Transform allFireEffect1;

    /// <summary>
    /// The agent ChooseMonster last highlighted, kept so that the next choice can switch its
    /// highlight off first.
    /// </summary>
    public static IAgent curChooseMonster = null;

    public static IAgent curChooseHero = null;

    public static void Clear()
    {
        // Only the references are dropped here; the spawned objects are neither despawned nor
        // destroyed.
        footeffectDict.Clear();
        bindMonsterEffect = null;
        curChooseMonster = null;
        curChooseHero = null;
        allFireEffect = null;
        allFireEffect1 = null;
    }

    public static IEnumerator Preload()
    {
        // Each preload is awaited before the next one starts, so the loads run in sequence.
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FX_ground));
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FX_hitground));
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FX_allfire));
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FX_goldcoin));
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(S_goldcoin));
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(S_energyfull));
        // The mine hit effect is loaded only for Mine missions, and it is skipped when Mission is
        // null.
        if (MissionManager.Mission != null && MissionManager.Mission.missionType == MissionType.Mine)
        {
            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(FX_minebeiji));
        }
    }

    public static void CreateFootRing(IAgent agent)
    {
        if (agent == null)
        {
            return;
        }
        Transform transform = ResourceUtility.Spawn(FooteffectManager.FX_ground);
        if (transform != null)
        {
            transform.parent = agent.transform;
            transform.localPosition = new Vector3(0f, 0.35f, 0f);
            // The ring's size follows the agent's radius divided by 0.65. A radius of 1.3 gives 2,
            // and a radius of 0.65 gives 1. A zero radius would give 0, so 0.65 is used instead.
            float num = agent.Radius / 0.65f;
            if (Mathf.Approximately(num, 0f))
            {
                num = 0.65f;
            }
            GroundController component = transform.gameObject.GetComponent<GroundController>();
            if (component != null)
            {
                component.color = new Color(0.065f, 0.902f, 0.065f, 1f);
                component.size = new Vector3(num, num, num);
                component.Play();
            }
            // If the key is already present, its first ring is kept. The ring spawned in this call
            // is still parented and played, but it stays visible and is not tracked.
            if (!footeffectDict.ContainsKey(agent.Key))
            {
                footeffectDict.Add(agent.Key, transform.gameObject);
                // Stored rings start hidden and are shown later through SetActive(key, true).
                transform.gameObject.SetActive(false);
            }
        }
    }

    public static void CreateMonsterFootRing()
    {
        // The ring stays hidden until BindMonsterFootRing places it on a monster.
        bindMonsterEffect = ResourceUtility.Spawn(FX_ground);
        SetActive(false);
    }

    public static void BindMonsterFootRing(IAgent parent)
    {
        // Creates the shared ring on first use, or again after Clear has nulled it.
        if (bindMonsterEffect == null)
        {
            CreateMonsterFootRing();
        }
        if (bindMonsterEffect != null && parent != null)
        {
            bindMonsterEffect.parent = parent.transform;
            bindMonsterEffect.localPosition = new Vector3(0f, 0.35f, 0f);
            float num = parent.Radius / 0.65f;
            if (Mathf.Approximately(num, 0f))
            {
                num = 0.65f;
            }
            GroundController component = bindMonsterEffect.gameObject.GetComponent<GroundController>();
            if (component != null)
            {
                // The ring is red, while CreateFootRing's rings are green. Its size uses the same
                // radius/0.65 rule.
                component.color = new Color(1f, 0f, 0f, 1f);
                component.size = new Vector3(num, num, num);
                component.Play();
            }
            // Turning the ring off and then on makes its enable logic run again under the new
            // parent.
            SetActive(true);
        }
    }

    public static void CreateAllFireRing(Vector3 position)
    {
        if (allFireEffect == null)
        {
            allFireEffect = ResourceUtility.Spawn(FX_allfire);
        }
        else
        {
            allFireEffect.gameObject.SetActive(true);
        }
        if (allFireEffect != null)
        {
            // The ring is placed at height 0.1 whatever y was passed in. On later calls the
            // existing ring is reactivated and moved rather than spawned again.
            position.y = 0.1f;
            allFireEffect.position = position;
            GroundController component = allFireEffect.gameObject.GetComponent<GroundController>();
            if (component != null)
            {
                component.color = new Color(1f, 0f, 0f, 1f);
                // The size is copied from the projector's current local scale, so the prefab's
                // projector sets how large the ring is.
                component.size = component.projector.transform.localScale;
                component.Play();
            }
        }
    }

    /// <summary>
    /// Works like CreateAllFireRing but on the second, independent ring allFireEffect1, which
    /// SetActiveFireRing1 controls.
    /// </summary>
    public static void CreateAllFireRing1(Vector3 position)
    {
        if (allFireEffect1 == null)
        {
            allFireEffect1 = ResourceUtility.Spawn(FX_allfire);
        }
        else
        {
            allFireEffect1.gameObject.SetActive(true);
        }
        if (allFireEffect1 != null)
        {
            position.y = 0.1f;
            allFireEffect1.position = position;
            GroundController component = allFireEffect1.gameObject.GetComponent<GroundController>();
            if (component != null)
            {
                component.color = new Color(1f, 0f, 0f, 1f);
                component.size = component.projector.transform.localScale;
                component.Play();
            }
        }
    }

    /// <summary>
    /// Returns true only when the first fire ring exists and position lies more than 20 units from
    /// it. Squared distance is compared with 400: a point 25 units away gives 625 &gt; 400, so the
    /// result is true. The full 3D offset is used, so height counts too. With no ring the result is
    /// false.
    /// </summary>
    public static bool UnLockAllFireRing(Vector3 position)
    {
        if (allFireEffect != null)
        {
            Vector3 v = position - allFireEffect.position;
            float sqrMagnitude = v.sqrMagnitude;
            if (sqrMagnitude > 20f * 20f)
            {
                return true;
            }
        }
        return false;
    }

    public static void SetActiveFireRing(bool bActive)
    {
        if (allFireEffect != null)
        {
            // Turning the ring off first means an already visible ring goes through disable and
            // enable again, which restarts it.
            if (bActive)
            {
                allFireEffect.gameObject.SetActive(false);
            }
            allFireEffect.gameObject.SetActive(bActive);
        }
    }

    public static void SetActiveFireRing1(bool bActive)
    {
        if (allFireEffect1 != null)
        {
            if (bActive)
            {
                allFireEffect1.gameObject.SetActive(false);
            }
            allFireEffect1.gameObject.SetActive(bActive);
        }
    }

    public static void ChooseMonster(IAgent agent)
    {
        if (curChooseMonster != null && !curChooseMonster.Dead)
        {
            SetHighlight(curChooseMonster, false, new Color(1f, 0f, 0f, 1f));
        }
        // A null or dead agent leaves curChooseMonster unchanged, even though the previous
        // choice's highlight has just been removed.
        if (agent != null && !agent.Dead)
        {
            SetHighlight(agent, true, new Color(1f, 0f, 0f, 1f));
            curChooseMonster = agent;
        }
    }

    public static void ChooseHero(IAgent agent)
    {
        if (curChooseHero != null && !curChooseHero.Dead)
        {
            // The colour has no effect when switching off, because only ConstantOff is called.
            SetHighlight(curChooseHero, false, Color.green);
        }
        if (agent != null && !agent.Dead)
        {
            SetHighlight(agent, true, new Color(0f, 1f, 0f, 1f));
            curChooseHero = agent;
        }
    }

    public static void SetHighlight(IAgent agent, bool flag, Color color)
    {
        if (agent != null)
        {
            HighlightingSystem.Highlighter hL = agent.HL;
            if (hL != null)
            {
                if (flag)
                {
                    hL.ConstantOn(color);
                }
                else
                {
                    hL.ConstantOff();
                }
            }
        }
    }

    /// <summary>
    /// Unlike the IAgent overload, this one skips highlighters that are disabled. The modelname
    /// argument is not read.
    /// </summary>
    public static void SetHighlight(HighlightingSystem.Highlighter hl, string modelname, bool flag, Color color)
    {
        if (hl != null && hl.enabled)
        {
            if (flag)
            {
                hl.ConstantOn(color);
            }
            else
            {
                hl.ConstantOff();
            }
        }
    }

    public static void SetFlashHighlight(Transform tf, string modelname, bool flag)
    {
    }

    public static void SetActive(bool bActive)
    {
        if (bindMonsterEffect != null)
        {
            if (bActive)
            {
                bindMonsterEffect.gameObject.SetActive(false);
            }
            bindMonsterEffect.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Shows or hides the ring stored under key, and ignores unknown keys. Showing a ring that is
    /// already visible restarts it, as SetActive(bool) does.
    /// </summary>
    public static void SetActive(ulong key, bool bActive)
    {
        if (footeffectDict.ContainsKey(key))
        {
            if (bActive)
            {
                footeffectDict[key].SetActive(false);
            }
            footeffectDict[key].SetActive(bActive);
        }
    }

    public static void ShowArrow(Transform parent)
    {
        // The arrow is spawned once and reused. HideArrow also spawns it if needed, so after
        // either call the reference is set whenever the spawn succeeds.
        if (arrowTransform == null)
        {
            arrowTransform = ResourceUtility.Spawn(FX_arrow);
        }
        // Each time the arrow is shown it is reparented and reset to its parent's origin and
        // rotation.
        arrowTransform.parent = parent;
        arrowTransform.localPosition = Vector3.zero;
        arrowTransform.localRotation = Quaternion.identity;
        arrowTransform.gameObject.SetActive(true);
    }

    public static void HideArrow()
    {
        if (arrowTransform == null)
        {
            arrowTransform = ResourceUtility.Spawn(FX_arrow);
        }
        arrowTransform.gameObject.SetActive(false);
    }

    public static void PlayEnergyFullSound()
    {
        // The sound is taken from the AudioSource on the transform that CombatReflection.Reflect
        // returns.
        Transform transform = CombatReflection.Reflect(S_energyfull);
        if (transform != null)
        {
            AudioManager.Play(transform.audio);
        }
    }

    public static void PlayMineBeiJi(IAgent parent)
    {
        Transform transform = ResourceUtility.Spawn(FX_minebeiji);
        if (transform != null)
        {
            // The effect is placed 10 units above the parent's dummyTransform and despawned after
            // 1 second. parent must not be null, because it is used here without a check.
            transform.parent = parent.dummyTransform;
            transform.localPosition = new Vector3(0f, 10f, 0f);
            ResourceUtility.Despawn(transform, 1f);
        }
        // The coin sound plays even if the effect failed to spawn.
        Transform transform2 = CombatReflection.Reflect(S_goldcoin);
        if (transform2 != null)
        {
            AudioManager.Play(transform2.audio);
        }
    }
}
