/*
 * Finds the child object named BiaoQiang_001 and later hides it for a timed window in a coroutine;
 * Attach must run first, because HideAsync returns at once while weapon is null.
 */
using UnityEngine;
using System.Collections;

public class WeaponManager : MonoBehaviour
{
    public GameObject weapon = null;

    public void Attach()
    {
        weapon = null;
        Transform[] trans = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (Transform tran in trans)
        {
            // The scan includes inactive children and does not stop at a match, so with several
            // matches the last one found is kept.
            if (null != tran && !string.IsNullOrEmpty(tran.name) && tran.name.Equals("BiaoQiang_001"))
            {
                weapon = tran.gameObject;
            }
        }
    }

    public void Hide(float delay, float time)
    {
        StartCoroutine(HideAsync(delay, time));
    }

    private IEnumerator HideAsync(float delay, float time)
    {
        if (null == weapon)
        {
            yield break;
        }

        yield return new WaitForSeconds(delay);
        weapon.SetActive(false);
        yield return new WaitForSeconds(time);
        weapon.SetActive(true);

        yield break;
    }
}
