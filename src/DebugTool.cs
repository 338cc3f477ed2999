/*
 * Provides a debug MonoBehaviour whose inspector fields and hotkeys drive the combat system at run
 * time. Awake stores the component in a static instance, and every static property and method
 * reads its fields through that instance. Setting Key or Target resolves an agent through
 * CombatManager, and those setters are the only place the attacker and attackee are assigned. Each
 * frame, Update mirrors the attacker's next skill and ultimate ids into inspector fields. Unless a
 * UI input holds the selection, it then maps number and letter keys to skills, interrupts, mission
 * events, resource and asset bundle loading, a login request and quality changes.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using mud.combat;
using mud.combat.agent;
using EventType = mud.combat.EventType;

public class DebugTool : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so every static member needs a DebugTool that has already awoken; the last one
    /// to wake wins.
    /// </summary>
    private static DebugTool instance;

    public bool battleTime;

    public bool enableLog;

    public bool enableAI;

    public bool openAllSkill;

    /// <summary>
    /// Key converts between this int and ulong, so only ids that fit in an int read back unchanged.
    /// </summary>
    public int key;

    public int target;

    public int initiative;

    public int ultimate;

    private IAgent attacker;

    private IAgent attackee;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Copied every frame, so toggling the inspector box turns logging on or off while the game
        // runs.
        Debuger.EnableLog = this.enableLog;
        if (instance.attacker != null && instance.attacker.Skills != null)
        {
            if (instance.attacker.Skills.NextSkill != null)
            {
                // A value of 0 below means the attacker has no skill in that slot.
                instance.initiative = instance.attacker.Skills.NextSkill.id;
            }
            else
            {
                instance.initiative = 0;
            }

            if (instance.attacker.Skills.Ultimate != null)
            {
                instance.ultimate = instance.attacker.Skills.Ultimate.id;
            }
            else
            {
                instance.ultimate = 0;
            }
        }

        // While a UI input has the selection, hotkeys are skipped, so typed characters do not fire
        // debug actions.
        if (UIInput.selection != null)
        {
            return;
        }

        if (Input.GetKeyDown("1"))
        {
            UseSkill(instance.attacker.Skills.NextSkill, instance.attacker, instance.attackee);
        }

        if (Input.GetKeyDown("2"))
        {
            UseSkill(instance.attacker.Skills.Ultimate, instance.attacker, instance.attackee);
        }

        if (Input.GetKeyDown("`"))
        {
            Interrupt();
        }

        if (Input.GetKeyDown("9"))
        {
            Debug.Log("9");
            MissionComplete();
        }

        if(Input.GetKeyDown("0"))
        {
            // Adds 1000 EP to the attacker, which lets an ultimate be tested without building EP
            // in combat.
            instance.attacker.Attributes.ModifyAttribute(ModifierType.EP, mud.combat.attribute.AttributeType.NUMERICAL, 1000, false, instance.attacker);
        }

        if (Input.GetKeyDown("l"))
        {
            instance.StartCoroutine(LoadTest());
        }

        if(Input.GetKeyDown("t"))
        {
            TestLong();
        }

        if (Input.GetKeyDown("4"))
        {
            StartCoroutine(testassetbundle());
        }

        if (Input.GetKeyDown("5"))
        {
            StartCoroutine(SendLoginRequest("SID_PLACEHOLDER"));
        }

        if (Input.GetKeyDown("6"))
        {
            OnComplete();
        }

        if (Input.GetKeyDown("7"))
        {
            QualityHighest();
        }

        if (Input.GetKeyDown("8"))
        {
            QualityLow();
        }
    }

    /// <summary>
    /// These static wrappers let other code read the inspector toggles without holding a reference
    /// to the component.
    /// </summary>
    public static bool EnableAI
    {
        get
        {
            return instance.enableAI;
        }
        set
        {
            instance.enableAI = value;
        }
    }

    public static bool OpenAllSkill
    {
        get
        {
            return instance.openAllSkill;
        }
        set
        {
            instance.openAllSkill = value;
        }
    }

    public static ulong Key
    {
        get
        {
            return (ulong)instance.key;
        }
        set
        {
            instance.key = (int)value;
            // The agent is looked up once, when the key is set; later changes to the inspector
            // field alone do not change the attacker.
            instance.attacker = CombatManager.GetAgent((ulong)instance.key);
        }
    }

    public static ulong Target
    {
        get
        {
            return (ulong)instance.target;
        }
        set
        {
            instance.target = (int)value;
            instance.attackee = CombatManager.GetAgent((ulong)instance.target);
        }
    }

    /// <summary>
    /// Ignores a null skill, for example when the slot is empty, and otherwise forwards the skill's
    /// id, level and target to MissionUtility.
    /// </summary>
    public static void UseSkill(Skill skill, IAgent attacker, IAgent attackee)
    {
        if (skill == null)
        {
            return;
        }

        mud.MissionUtility.UseSkill(skill.id, skill.level, skill.skillTarget, attacker, attackee);
    }

    public static void Interrupt()
    {
        // A stun interrupt is delivered point-to-point, straight to the attacker's OnEvent, and
        // not through CombatManager.
        InterruptEvent e = new InterruptEvent();
        e.broadcastType = BroadcastType.P2P;
        e.eventType = EventType.INTERRUPT;
        e.interruptType = InterruptType.STUN;
        instance.attacker.OnEvent(e);
    }

    public static void MissionComplete()
    {
        // A successful mission-complete event is broadcast through CombatManager.
        MissionCompleteEvent e = new MissionCompleteEvent();
        e.eventType = EventType.MISSIONCOMPLETE;
        e.broadcastType = BroadcastType.BROADCAST;
        e.success = true;
        CombatManager.OnEvent(0, e);
    }

    public IEnumerator LoadTest()
    {

         // Spawn runs only after Preload has finished, because the coroutine waits for it.
         yield return instance.StartCoroutine(mud.utility.ResourceUtility.Preload("Color"));

         Transform t = mud.utility.ResourceUtility.Spawn("Color");
    }

    /// <summary>
    /// Compares ways of turning a long into double, decimal and float and dividing by 1000; none of
    /// the results are used. Float keeps 24 bits of precision, so near this value its steps are
    /// 131072 apart and d and g are rounded. 1.0f / 1000.0f is a float, not exactly 0.001, so h can
    /// differ slightly from i and k. l is exactly 1432960963.531.
    /// </summary>
    public void TestLong()
    {
        long a = 1432960963531;
        double b = System.Convert.ToDouble(a);
        decimal c = System.Convert.ToDecimal(a);
        float d = System.Convert.ToSingle(a);

        double e = (double)a;
        decimal f = (decimal)a;
        float g = (float)a;

        double h = b * (1.0f / 1000.0f);
        double i = b / 1000.0;

        double k = b / 1000.0d;
        decimal l = c / 1000;
    }

    public void OnComplete()
    {
        // Runs the mission completion coroutine for the attacker with the failure effect and
        // sound.
        StartCoroutine(mud.MissionUtility.OnComplete(attacker, FooteffectManager.FX_failure, FooteffectManager.SFX_failure, true));
    }

    public void QualityHighest()
    {
        AmplifyColorController.QualitySettings = Quality.Highest;
    }

    public void QualityLow()
    {
        AmplifyColorController.QualitySettings = Quality.Low;
    }

    #region Login

    /// <summary>
    /// Posts the sid as a form field to dispatch.php on the auth server and logs the result. JSON
    /// values arrive as strings, so each one is cast to string and then parsed. The account fields
    /// are read only when paramcode is 0 and data.code is 1.
    /// </summary>
    IEnumerator SendLoginRequest(string sid)
    {
        WWWForm form = new WWWForm();
        form.AddField("sid", sid);

        WWW www = new WWW("http://" + GameInfo.auth_server_ip + ":" + GameInfo.auth_server_port + "/dispatch.php?p=uc&do=account", form);
        yield return www;

        // An empty WWW error means the request succeeded.
        if (string.IsNullOrEmpty(www.error))
        {
            log("login success !");

            JsonData json = JsonMapper.ToObject(www.text);

            int paramcode = int.Parse((string)json["paramcode"]);

            log(string.Format("ParamCode={0}", paramcode));
            if (paramcode == 0)
            {
                int code = int.Parse((string)json["data"]["code"]);
                log(string.Format("Code={0}", code));
                if (code == 1)
                {
                    string accountID = (string)json["data"]["accountId"];
                    int uin = int.Parse((string)json["data"]["uin"]);
                    long key = long.Parse((string)json["data"]["key"]);
                    log(string.Format("AccountID={0} Uin={1}", accountID, uin));
                }
            }

        }
        else
        {
            log(string.Format("Error {0}", www.error));
        }
    }

    void log(string msg)
    {
        MonoBehaviour.print(msg);
    }

    #endregion

    /// <summary>
    /// Stress-tests asset bundle loading 10000 times with a 0.5 second pause between loads, which
    /// adds up to about 83 minutes of waiting. Each pass instantiates the main asset and a copy of
    /// that instance. It then calls Unload(false), which frees the bundle but keeps the objects
    /// created from it, and unloads unused assets before disposing the request.
    /// </summary>
    private IEnumerator testassetbundle()
    {
        for (int i = 0; i < 10000; i++)
        {
            WWW www = new WWW(PathBuilder.StreamingAssets("BingNv_001"));

            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                GameObject go = (GameObject)Instantiate(www.assetBundle.mainAsset);
                GameObject go1 = (GameObject)Instantiate(go);
                www.assetBundle.Unload(false);

                Resources.UnloadUnusedAssets();
            }
            else
            {
                log(string.Format("Error {0}", www.error));
            }

            www.Dispose();

            yield return new WaitForSeconds(0.5f);

            Debug.Log("i = " + i);
        }

        yield break;
    }
}
