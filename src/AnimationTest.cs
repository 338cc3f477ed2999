/*
 * Lets a tester drive the attached legacy Animation component from the keyboard. Each key checked
 * in Update cross-fades to one named clip, over 0.3 seconds, or over 0.1 seconds for "z". The "g"
 * key also starts the play coroutine, which shows the particle object for as long as the attack
 * clip lasts, and it calls Hide on the WeaponManager of the same object. F1 plays attack and then
 * blends back to idle once the clip has run its length.
 */
using System.Collections;
using UnityEngine;

public class AnimationTest : MonoBehaviour
{
    public GameObject particle;
    public float delay;
    public float hide;
    public float show;

    void Update()
    {
        if (Input.GetKeyDown("i"))
        {
            animation.CrossFade("idle", 0.3f);
        }

        if (Input.GetKeyDown("r"))
        {
            animation.CrossFade("run", 0.3f);
        }

        if (Input.GetKeyDown("x"))
        {
            animation.CrossFade("idle_1", 0.3f);
        }

        if (Input.GetKeyDown("j"))
        {
            animation.CrossFade("jineng", 0.3f);
        }

        if (Input.GetKeyDown("g"))
        {
            // The particle appears after delay seconds and stays visible for exactly the attack
            // clip's length, so it hides when the clip would end.
            StartCoroutine(play(delay, animation["attack"].length));
            animation.CrossFade("attack", 0.3f);
            float stop = hide;
            float go = show;
            gameObject.GetComponent<WeaponManager>().Hide(0.3f, 0.333f);
        }

        if (Input.GetKeyDown("d"))
        {
            animation.CrossFade("da", 0.3f);
        }

        if (Input.GetKeyDown("s"))
        {
            animation.CrossFade("die", 0.3f);
        }

        if (Input.GetKeyDown("v"))
        {
            animation.CrossFade("shengli", 0.3f);
        }

        if (Input.GetKeyDown("z"))
        {
            animation.CrossFade("jineng_1_z", 0.1f);
        }

        if (Input.GetKeyDown(KeyCode.F1))
        {
            StartCoroutine(OnF1());
        }

    }

    /// <summary>
    /// Returns at once when no particle object is assigned, so nothing is shown or hidden.
    /// </summary>
    private IEnumerator play(float delay, float t)
    {
        if (particle == null)
        {
            yield break;
        }

        yield return new WaitForSeconds(delay);
        particle.SetActive(true);
        
        yield return new WaitForSeconds(t);
        particle.SetActive(false);
        yield return null;
    }



    private IEnumerator OnF1()
    {
        animation.CrossFade("attack", 0.3f);

        // Waits the full clip length before blending to idle, so the attack is not cut short.
        yield return new WaitForSeconds(animation["attack"].length);

        animation.CrossFade("idle", 0.1f);
    }
}
