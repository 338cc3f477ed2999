/*
 * Runs a one-shot scripted walk. show() activates this object and starts setStart, which despawns
 * any earlier model, spawns a fresh one under the scene root through init_model, resets this
 * transform to startpos and sets the z target 244. Only after that does start_flg let Update run.
 * Each frame Update eases this object's z toward that target and walks the model in local space
 * toward topos, turning it toward its path. Within 2 units of topos the model plays idle and
 * setOff is called. Two seconds later activeOff runs endcall, despawns the model and hides the
 * object.
 */
using System.Collections;
using UnityEngine;

public class CutsceneCtrl : MonoBehaviour
{

    public Vector3 model_pos = new Vector3(0, 0, 260);

    public static CutsceneCtrl instance;

    Transform mytrans;

    public delegate void onEnd();
    public static bool in_cutscene;
    public   onEnd endcall;
    bool start_flg;

    public Transform altarHero;

    public float speed =3.0f;
    public float stime = 18;
    public Vector3 startpos;
    public Vector3 newPos;
    public Vector3 topos = new Vector3(0, 0, 144);

    public Vector3 vec;

    public float posz;

    public bool stop;

    /// <summary>
    /// startpos is read before the object is deactivated, so it keeps the placed position; the
    /// object then stays hidden until show() turns it on.
    /// </summary>
    void Awake()
    {
        instance = this;

        mytrans = transform;
        startpos = transform.position;
        setActive(false);
    }

    public void setActive(bool flg)
    {
        gameObject.SetActive(flg);
    }


    /// <summary>
    /// The object is activated before StartCoroutine because Unity cannot start a coroutine on an
    /// inactive GameObject. start_flg stays false so Update does nothing while the model loads.
    /// </summary>
    public void show()
    {
        in_cutscene = true;
        start_flg = false;
        setActive(true);

        StartCoroutine(setStart());
    }

    /// <summary>
    /// Defers activeOff by two seconds through ui_info_manager's timer instead of ending at once.
    /// </summary>
    public void setOff()
    {
        ui_info_manager.instance.addTimeListen(activeOff, 2f);
    }



    /// <summary>
    /// endcall is cleared after it runs, so one registered callback fires at most once per showing.
    /// </summary>
    public void activeOff()
    {

        in_cutscene = false;

        if (endcall != null)
        {
            endcall();
            endcall = null;
        }

        if (altarHero != null)
        {
            mud.utility.ResourceUtility.Despawn(altarHero);
            altarHero = null;
        }
        setActive(false);
    }

    public IEnumerator setStart()
    {

		if (altarHero != null)
		{
			mud.utility.ResourceUtility.Despawn(altarHero);
			altarHero = null;
		}

        // Waits for the spawn to complete before resetting the position and enabling Update, which
        // reads altarHero every frame.
        yield return StartCoroutine( init_model());
        transform.position = startpos;

        newPos = startpos;
        newPos.z = 244;

        start_flg = true;

        stop = false;

        Debuger.LogError("setStart");
    }


    /// <summary>
    /// The model is parented to the scene root and placed in its local space at model_pos.
    /// LookRotation on that vector with y zeroed turns it to point away from the root origin, e.g.
    /// (0,0,260) faces +z.
    /// </summary>
    IEnumerator init_model()
    {

        Debuger.LogError("init_model");

        string filename = "ShenZuZhanShi_001";

        Vector3 vp = model_pos;

        yield return StartCoroutine(mud.utility.ResourceUtility.Preload(filename));
        altarHero = mud.utility.ResourceUtility.Spawn(filename);

        if (altarHero != null)
        {
            Transform t = load_scene.instance.m_root.transform;
            altarHero.parent = t;
            NGUITools.SetLayer(altarHero.gameObject, LayerMask.NameToLayer("Units"));
            altarHero.localPosition = vp;
            altarHero.localScale = new Vector3(2, 2, 2);

            Vector3 direction = vp;
            direction.y = 0;
            Quaternion qua = Quaternion.LookRotation(direction);

            altarHero.localRotation = qua;

            altarHero.animation.CrossFade(AnimationName.GetAnimationName("move"));
        }
        yield break;

    }


    void Update()
    {
        if (!start_flg)
        {
            return;
        }

        // SmoothDamp keeps its running velocity in vec.z between frames; stime is the smoothing
        // time in seconds.
        posz = Mathf.SmoothDamp(mytrans.position.z, newPos.z, ref vec.z, stime);

        mytrans.position = new Vector3(mytrans.position.x, mytrans.position.y,posz);



         Transform me = altarHero;

         Vector3 pos = me.localPosition;

         Vector3 target_pos = topos;
         Vector3 dirpos = target_pos - pos;
         dirpos.y = 0;

        float delta = Time.deltaTime * speed;


        // The squared length is taken before Normalize, which would make it 1. With speed 3 and a
        // 0.02 s frame, delta is 0.06, so the model snaps onto topos once it is within 0.06 units.
        float sqrDistance = Vector3.SqrMagnitude(dirpos);

        dirpos.Normalize();

        if (sqrDistance <= delta * delta)
        {

            me.localPosition = target_pos;

        }
        else {
            me.localPosition = me.localPosition + dirpos * delta;
        }


        if (dirpos != Vector3.zero && !stop)
        {
            me.localRotation = Quaternion.Slerp(me.localRotation, Quaternion.LookRotation(dirpos), Time.deltaTime * 5);

        }
        else
        {

            // The normalized copy only tests whether any angle is non-zero; the easing itself uses
            // the raw angles.
            Vector3 eularAngles = me.localEulerAngles;
            eularAngles.Normalize();
            if (eularAngles != Vector3.zero)
            {
                me.localEulerAngles = Vector3.Slerp(me.localEulerAngles, Vector3.zero, Time.deltaTime * 5);
            }
        }

        float dist = Vector3.Distance(me.localPosition, topos);

        // stop makes this block run once, so setOff schedules a single activeOff; the model still
        // keeps easing toward topos afterwards.
        if (dist <= 2 && !stop)
        {
            Debuger.LogError("stop");
            stop = true;

            me.animation.Play(AnimationName.GetAnimationName("idle"));

            me.localRotation = Quaternion.Slerp(me.localRotation, Quaternion.LookRotation(dirpos), Time.deltaTime * 5);
            setOff();
        }

    }
}
