using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Time = UnityEngine.Time;
using mud;
using HighlightingSystem;
using mud.utility;

public class HomeManager : MonoBehaviour {

    public enum home_name
    {
        jingjichang = 20001,
        shangdian,
        jitan,
        cuansongmen,
        jinkuang,
        jiuguan,
        fuwenta,
        yuanzheng,
        youxiang,
        gonghui,
    }

    private static HomeManager instance;
    private static Camera C;
    private static LayerMask mask_home = 1 << LayerMask.NameToLayer("Home");
    private static LayerMask mask_units = 1 << LayerMask.NameToLayer("Units");

    private static List<HeroInfo> heroList = new List<HeroInfo>();
    private static List<BirdInfo> birdList = new List<BirdInfo>();

    //Hero Config
    private static float speed = 10.0f;   
    private static float forceTime = 3.0f;

    public static bool hasgetHeroInfo = false;
    public static bool bfirstLogin = false;

    //Rotation 
    private static int curHitHeroID = -1;
    private static float curhitHeroTime = 0;

    //hit home
    private static string beganhitname = string.Empty;
    private static float beganhitTime = 0;
    private static Vector3 beganHitpos = Vector3.zero;
    public static Vector3 lastHitPos = Vector3.zero;

    public static Transform home;
    public static Vector3 initDir = Vector3.zero;
    public static Vector3 tarDir = Vector3.zero;
    private static float rotSpeed = 4.5f;
    private static float rotScope = 0.28f;

    //Area
    private static float inRadius = 155;
    private static float outRadius = 20; 
    
    //Area Parameter
    private static List<string> aniList = new List<string>();

    private static List<iPhoneGeneration> ipadList = new List<iPhoneGeneration>();

    public static Quaternion qua;

    private static bool bMiddleDisplay = false;

    public HomeManager() 
    {
    }

    static HomeManager()
    {
		instance = new GameObject("HomeManager").AddComponent<HomeManager>();
        C = Camera.main;

        Enable = true;

        InitArea();

        aniList.Add("idle");
        aniList.Add("idle_1");
        aniList.Add("attack");
        aniList.Add("da");
        aniList.Add("jineng");
    }

    private static void InitArea()
    {
    }

    public static bool Enable {
        get { return instance.enabled; }
        set {
            instance.enabled = value;
            Camera.main.fieldOfView = 40f;
            Camera.main.transform.position = new Vector3(0, 23, 244);
            Camera.main.transform.localEulerAngles = new Vector3(0, -180, 0);
            if (value && home != null) 
            {
                if (tarDir == Vector3.zero) {
                    tarDir = home.forward;
                    initDir = tarDir;
                } 
                else {

                    home.localRotation = qua;
                }
            }
        }
    }

    /// <summary>
    /// Clear this instance.
    /// </summary>
    public static void Clear()
    {
        heroList.Clear();
        birdList.Clear();
        UIHud.instance.cleanAllNameBar();
    }

    public static int getDisPlayHeroCount()
    {
        return heroList.Count;
    }

    public static void AddHero(string modelname, GameObject ob, int herotype, float radius)
    {
        HeroInfo hero = new HeroInfo();

        Transform target = ob.transform.FindChild(modelname);
       
        if (target != null && HighLightingController.QualitySettings == Quality.Highest)
        {
        }
        
        //add collider
        BoxCollider bcollider = ob.AddComponent<BoxCollider>();
        bcollider.size = new Vector3(10.0f, 10.0f, 10.0f);
        ob.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        int layerindex = LayerMask.NameToLayer("Units");
        NGUITools.SetLayer(ob, layerindex);
        
        //import heroInfo
        hero.heroType = herotype;
        hero.modelname = modelname;
        hero.heroOb = ob;
        hero.heroOb.transform.parent = home;
        hero.heroOb.transform.position = GetInitRandomPos();
        hero.radius = radius;
        hero.pathIndex = 0;
        hero.targetPosList.Clear();
        int nstopTime = UnityEngine.Random.Range(0, (int)(forceTime * 10.0f));
        hero.stopTime = (float)nstopTime / 10.0f;

        heroList.Add(hero);
    }

    public static void SetQuality(Quality q)
    {
        if (q == Quality.Highest)
        {
            for (int i = 0; i < heroList.Count; i++)
            {
                if (heroList[i].hl == null)
                {
                    Transform target = heroList[i].heroOb.transform.FindChild(heroList[i].modelname);
                    if (target != null)
                    {
                        heroList[i].hl = target.gameObject.AddComponent<Highlighter>();
                    }
                }
                else
                {
                    heroList[i].hl.enabled = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < heroList.Count; i++)
            {
                if (heroList[i].hl != null)
                {
                    heroList[i].hl.enabled = false;
                }
            }
        }
    }

    public static void DisplayHero(bool flag)
    {
        for (int i = 0; i < heroList.Count; i++)
        {
            if (heroList[i].heroOb != null)
            {
                heroList[i].heroOb.SetActive(flag);
            }
        }
    }

    public static void SetInitTarDir()
    {
        if (home == null)
        {
            return;
        }

        MoveCameraToBuild("Home_JiTan_001a", true);
    }

    public static Vector3 GetInitRandomPos()
    {
        Vector3 pos = Vector3.zero;

        if(home != null)
        {
            int nRandom = UnityEngine.Random.Range(-360, 360);
            if(bMiddleDisplay)
            {
                nRandom = 0;
                bMiddleDisplay = false;
            }
            Vector3 rotPos = Quaternion.Euler(0, nRandom, 0) * home.forward;
            rotPos.Normalize();

            float distance = (float)UnityEngine.Random.Range(0, outRadius);
            pos = home.position + rotPos * (distance + inRadius);
        }

        return pos;
    }

    public static Vector3 GetRandomPos(Vector3 to)
    {
        Vector3 pos = Vector3.zero;

        if (home != null)
        {
            Vector3 temp1 = to - home.position;
            int nRandom = UnityEngine.Random.Range(-40, 40);
            Vector3 rotPos = Quaternion.Euler(0, nRandom, 0) * temp1;
            rotPos.Normalize();

            float distance = (float)UnityEngine.Random.Range(0, outRadius);
            pos = home.position + rotPos * (distance + inRadius);
        }

        return pos;
    }

    private static Vector3 GetBirdRandomPos()
    {
        Vector3 pos = Vector3.zero;

        if (home != null)
        {
            int nRandom = UnityEngine.Random.Range(-360, 360);
            Vector3 rotPos = Quaternion.Euler(0, nRandom, 0) * home.forward;
            rotPos.Normalize();

            pos = home.position + rotPos * (outRadius + inRadius);
            pos.y = UnityEngine.Random.Range(50, 80);
        }

        return pos;
    }

    private float spanTime = 0;
    private void UpdateStatus()
    {
        //update hero
        if (Time.realtimeSinceStartup - spanTime < 3)
        {
            return;
        }

        spanTime = Time.realtimeSinceStartup;
        
        for (int i = 0; i < heroList.Count; i++)
        {
            Vector3 distance = heroList[i].heroOb.transform.position - C.transform.position;
            distance.y = 0;
            float dist = distance.sqrMagnitude;
            if (dist < 24000)
            {
                if(heroList[i].bActive == false)
                {
                    heroList[i].bActive = true;
                    heroList[i].heroOb.SetActive(true);
                    if(heroList[i].targetPosList.Count > 0)
                    {
                        heroList[i].heroOb.transform.animation.CrossFade("run", 0.3f);
                    }
                }
            }
            else
            {
                if(heroList[i].bActive == true)
                {
                    heroList[i].bActive = false;
                    heroList[i].heroOb.SetActive(false);
                }
            }
        }
    }

    private float playTime = 0f;
    private void UpdateBird()
    {
        //updatebird
        for (int i = 0; i < birdList.Count; i++)
        {
            if (!birdList[i].bPlayAni)
            {
                float tm = Time.realtimeSinceStartup;
                if (tm - playTime > 0)
                {
                    birdList[i].bPlayAni = true;
                    birdList[i].birdOb.SetActive(true);
                    birdList[i].birdOb.transform.animation.CrossFade("idle", 0.3f);
                    playTime = tm + UnityEngine.Random.Range(0, 3);
                }
                else
                {
                    continue;
                }
            }

            Transform tr = birdList[i].birdOb.transform;

            Vector3 deltaPos = tr.localPosition;
            Vector3 tarPos = birdList[i].targetPos;
            Vector3 dirPos = tarPos - deltaPos;

            float distance = Time.deltaTime * speed;
            float sqrMag = Vector3.SqrMagnitude(dirPos);
            dirPos.Normalize();
            if (sqrMag <= distance * distance)
            {
                tr.localPosition = tarPos;
                birdList[i].targetPos = GetBirdRandomPos();
            }
            else
            {
                tr.localPosition = tr.localPosition + dirPos * distance;
            }

            if (dirPos != Vector3.zero)
            {
                tr.localRotation = Quaternion.Slerp(tr.localRotation, Quaternion.LookRotation(dirPos), Time.deltaTime * 5);
            }
        }
    }
    
    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (MissionManager.Mission == null || MissionManager.Mission.missionType != MissionType.HOME)
        {
            return;
        }

#if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX
        EditorController();
#else
        MobileController();
#endif
        UpdateStatus();

        UpdateBird();

        for (int i = 0; i < heroList.Count; ++i)
        {
            if(heroList[i].targetPosList.Count == 0)
            {
                Transform tr = heroList[i].heroOb.transform;
                heroList[i].stopTime += Time.deltaTime;
                if (heroList[i].stopTime > heroList[i].forceTime &&
                    heroList[i].stopTime <= forceTime)
                {
                    tr.animation.CrossFade("idle", 0.3f);
                }
                else if (heroList[i].stopTime > forceTime)
                {
                    heroList[i].pathIndex = 0;

                    Vector3 curpos = heroList[i].heroOb.transform.localPosition;
                    Vector3 tarpos = GetRandomPos(curpos);
                    heroList[i].targetPosList.Add(tarpos);

                    if(heroList[i].targetPosList.Count > 0)
                    {
                        tr.animation.CrossFade("run", 0.3f);
                    }

                    UIHud.instance.cleanNamebar(heroList[i].heroType);
                    FooteffectManager.SetHighlight(heroList[i].hl, heroList[i].modelname, false, Color.green);
                }
            }
        }

        for (int i = 0; i < heroList.Count; i++)
        {
            if (heroList[i].targetPosList.Count > 0)
            {
                Transform tr = heroList[i].heroOb.transform;
                Vector3 deltaPos = tr.localPosition;
                int nIdx = heroList[i].pathIndex;
                Vector3 tarPos = heroList[i].targetPosList[nIdx];
                Vector3 dirPos = tarPos - deltaPos;
                dirPos.y = 0;
                float distance = Time.deltaTime * speed;
                float sqrMag = Vector3.SqrMagnitude(dirPos);
                dirPos.Normalize();
                if (sqrMag <= distance * distance)
                {
                    tr.localPosition = tarPos;
                    heroList[i].pathIndex++;
                    if(heroList[i].pathIndex >= heroList[i].targetPosList.Count)
                    {
                        heroList[i].pathIndex = 0; 

                        heroList[i].targetPosList.Clear();

                        int nrandom = UnityEngine.Random.Range(0, 100);

                        if (nrandom < 50)
                        {
                            heroList[i].stopTime = 0;
                            nrandom = UnityEngine.Random.Range(0, aniList.Count);
                            string aniName = aniList[nrandom];
                            if (tr.animation[aniName] != null)
                            {
                                tr.animation.CrossFade(aniName, 0.3f);
                                heroList[i].forceTime = tr.animation[aniName].length;
                            }

                            if (nrandom == 4)
                            {
                            }

                            forceTime = heroList[i].forceTime + 2.0f;

                            if(heroList[i].bActive)
                            {
                                nrandom = UnityEngine.Random.Range(0, 100);
                                if (nrandom < 60)
                                {
                                    string speek = "你好, 指挥官";

                                    int herotype = heroList[i].heroType;
                                    if(ConfigManager.speek_dict.ContainsKey(herotype))
                                    {
                                        List<string> list = ConfigManager.speek_dict[herotype];
                                        if(list.Count > 0)
                                        {
                                            nrandom = UnityEngine.Random.Range(0, list.Count);
                                            speek = list[nrandom];
                                        }
                                    }

                                    UIHud.instance.addHudBar(heroList[i].heroType, heroList[i].heroOb, speek, false);
                                }
                            }
                        }
                    }
                }
                else
                {
                    tr.localPosition = tr.localPosition + dirPos * distance;
                }

                if (dirPos != Vector3.zero)
                {
                    tr.localRotation = Quaternion.Slerp(tr.localRotation, Quaternion.LookRotation(dirPos), Time.deltaTime * 5);
                }
            }
        }
    }
    
    private void EditorController()
    {
        if (CutsceneCtrl.in_cutscene)
            return;

        if (home != null)
        {
            Vector3 v = home.eulerAngles;
            if (!Mathf.Approximately(v.y, qua.eulerAngles.y))
            {
                home.localRotation = Quaternion.Slerp(home.localRotation, qua, Time.deltaTime * rotSpeed);
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (UICamera.isOverUI)
                return;

            Vector3 pointDown = Input.mousePosition;
            lastHitPos = pointDown;

            beganHitpos = pointDown;

            beganhitTime = Time.realtimeSinceStartup;

            RaycastHit hit;
            if (Physics.Raycast(C.ScreenPointToRay(pointDown), out hit, float.PositiveInfinity, mask_home))
            {
                beganhitname = hit.collider.name;
                tarDir = home.forward;
                qua = Quaternion.LookRotation(tarDir);
            }
        }
        else if (Input.GetMouseButton(0))
        { // Mouse is being held down
            if (UICamera.isOverUI)
                return;

            if (home != null)
            {
                Vector3 curPos = Input.mousePosition;
                float ddx = curPos.x - lastHitPos.x;
                tarDir = Quaternion.Euler(0, -1 * ddx * rotScope, 0) * home.forward;
                qua = Quaternion.LookRotation(tarDir);
                lastHitPos = curPos;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (UICamera.isOverUI)
                return;

            GameObject target = null;
            if (TranslateTargetPosition(Input.mousePosition, ref target))
            {
                OnChangeDestination(target);
            }
        }

    }
 
    private void MobileController()
    {
        if (CutsceneCtrl.in_cutscene)
            return;

        if (home != null)
        {
            Vector3 v = home.eulerAngles;
            if (!Mathf.Approximately(v.y, qua.eulerAngles.y))
            {
                home.localRotation = Quaternion.Slerp(home.localRotation, qua, Time.deltaTime * rotSpeed);
            }
        }

        if (Input.touchCount != 1)
        {
            return;
        }

        Touch fg = Input.GetTouch(0);
        if (fg.phase == TouchPhase.Began)
        {
            if (UICamera.isOverUI)
                return;

            Touch t = Input.GetTouch(0);
            Vector3 pointDown = t.position;
            lastHitPos = pointDown;

            RaycastHit hit;
            if (Physics.Raycast(C.ScreenPointToRay(pointDown), out hit, float.PositiveInfinity, mask_home))
            {
                beganhitname = hit.collider.name;
                beganhitTime = Time.realtimeSinceStartup;
                beganHitpos = pointDown;
                tarDir = home.forward;
                qua = Quaternion.LookRotation(tarDir);
            }
        }
        else if (fg.phase == TouchPhase.Moved)
        {
            if (UICamera.isOverUI)
                return;

            if (home != null)
            {
                Touch t = Input.GetTouch(0);
                Vector3 curPos = t.position;
                float ddx = curPos.x - lastHitPos.x;
                tarDir = Quaternion.Euler(0, -1 * ddx * rotScope, 0) * home.forward;
                qua = Quaternion.LookRotation(tarDir);
                lastHitPos = curPos;
            }
        }
        else if (fg.phase == TouchPhase.Ended)
        {
            if (UICamera.isOverUI)
                return;

            GameObject target = null;
            if (TranslateTargetPosition(Input.GetTouch(0).position, ref target))
            {
                OnChangeDestination(target);
            }
        }
    }

    private bool TranslateTargetPosition(Vector3 position, ref GameObject target)
    {
        RaycastHit hit;
        if (Physics.Raycast(C.ScreenPointToRay(position), out hit, float.PositiveInfinity, mask_units))
        {
            target = hit.collider.gameObject;
            return true;
        }
        else if (Physics.Raycast(C.ScreenPointToRay(position), out hit, float.PositiveInfinity, mask_home))
        {
            float ddx = (position - beganHitpos).magnitude;
            if (ddx > 8)
            {
                return false;
            }

            if (!hit.collider.name.Equals(beganhitname))
            {
                return false;
            }

            HitHomeBuild(hit.collider.name);
        }

        return false;
    }
    
    private static void HitHomeBuild(string buildName)
    {
        switch (buildName)
        {
            case "Home_JingJiChang_001a":
                {
                    UIHall.instance.button11Click();
                    break;
                }
            case "Home_ShangDian_001a":
                {
                    UIHall.instance.button5Click();
                    break;
                }
            case "Home_JiTan_001a":
                {
                    UIHall.instance.button4Click();
                    break;
                }
            case "Home_CuanSongMen_001a":
                {
                    UIHall.instance.button6Click();
                    break;
                }
            case "Home_JinKuang_001a":
                {
                    UIHall.instance.button12Click();
                    break;
                }
            case "Home_CenBao_001a":
                {
                    Vector3 direction = C.transform.position - home.position;
                    direction.y = 0;
                    Vector3 sphererot = home.forward;
                    sphererot.y = 0;
                    Vector3 axis = Vector3.Cross(direction, sphererot);
                    float angle = Vector3.Angle(direction, sphererot);
                    if (axis.y > 0)
                    {
                        angle = -1 * angle;
                    }

                    if (Mathf.Abs(angle) < 15f)
                    {
                        UIHall.instance.button17Click();
                    }

                    break;
                }
            case "Home_JiuGuan_001a":
                {
                    UIHall.instance.button10Click();
                    break;
                }
            case "Home_FuWenTa_001a":
                {
                    UIHall.instance.button19Click();
                    break;
                }
            case "Home_GongHui_001a":
                {
                    UIHall.instance.button16Click();
                    break;
                }
            case "Home_YuanZheng_001a":
                {
                    UIHall.instance.button14Click();
                    break;
                }
            case "Home_YouXiang_001a":
                {
                    UIHall.instance.button7Click();
                    break;
                }
        }

    }

    private static void OnChangeDestination(GameObject target)
    {
        int idx = getHeroIdx(target.name);
        if (idx < 0)
        {
            return;
        }

        if (curHitHeroID != idx || Time.realtimeSinceStartup - curhitHeroTime >= 0.5f)
        {
            int nrandom = UnityEngine.Random.Range(0, aniList.Count);
            string aniName = aniList[nrandom];
            heroList[idx].pathIndex = 0;
            heroList[idx].targetPosList.Clear();
            heroList[idx].stopTime = 0;
            if (target.transform.animation[aniName] != null)
            {
                target.transform.animation.CrossFade(aniName, 0.3f);
                heroList[idx].forceTime = target.transform.animation[aniName].length;
            }

            if (nrandom == 4)
            {
            }

            forceTime = heroList[idx].forceTime + 2.0f;

            FooteffectManager.SetHighlight(heroList[idx].hl, heroList[idx].modelname, true, new Color(0, 1, 0, 1));
        }
        else
        {
            int nrandom = UnityEngine.Random.Range(0, aniList.Count);
            string aniName = aniList[nrandom];
            heroList[idx].pathIndex = 0;
            heroList[idx].targetPosList.Clear();
            heroList[idx].stopTime = 0;
            if (target.transform.animation[aniName] != null)
            {
                target.transform.animation.CrossFade(aniName, 0.3f);
                heroList[idx].forceTime = target.transform.animation[aniName].length;
            }

            if (nrandom == 4)
            {
            }

            forceTime = heroList[idx].forceTime + 2.0f;
        }

        curHitHeroID = idx;
        curhitHeroTime = Time.realtimeSinceStartup;
    }

    private static int getHeroIdx(string name)
    {
        for (int i = 0; i < heroList.Count; i++)
        {
            if (heroList[i].heroOb.name.Equals(name) && heroList[i].bActive)
            {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// Gets the target by point with vector3.
    /// </summary>
    /// <returns>The target by point with vector3.</returns>
    /// <param name="destination">Destination.</param>
    private static GameObject getTargetByHitPoint(Vector3 destination, ref int idx)
    {
        GameObject target = null;

        return target;
    }

    public static GameObject MoveCameraToBuild(string buildName, bool needRot = true)
    {
        GameObject retOb = null;
        GameObject[] HomeBuildArray = GameObject.FindGameObjectsWithTag("Home");
        if (HomeBuildArray == null)
        {
            return retOb;
        }

        for (int i = 0; i < HomeBuildArray.Length; i++)
        {
            if (HomeBuildArray[i].name.Equals(buildName))
            {
                retOb = HomeBuildArray[i];
                break;
            }
        }

        if (home != null && retOb != null)
        {
            if (needRot)
            {
                Vector3 camDirection = C.transform.position - home.position;
                camDirection.y = 0;

                if (retOb != null)
                {
                    Vector3 sphererot = retOb.transform.position - home.position;

                    sphererot.y = 0;
                    Vector3 axis = Vector3.Cross(camDirection, sphererot);
                    float angle = Vector3.Angle(camDirection, sphererot);
                    if (axis.y > 0)
                    {
                        angle = -1 * angle;
                    }

                    tarDir = Quaternion.Euler(0, angle, 0) * home.forward;
                    qua = Quaternion.LookRotation(tarDir);
                }
            }
        }

        return retOb;
    }

    public static void setCameraDis(bool flg)
    {
        Vector3 pos = C.transform.position;
        if (flg)
            pos.z = 160f;
        else
            pos.z = 235f;
        C.transform.position = pos;
    }

    public static void addAltarHero(GameObject ob, int heroType)
    {
        HeroInfo hero = new HeroInfo();

        hero.heroOb = ob;
        hero.radius = 2.0f;
        hero.heroType = heroType;

        Vector3 startPos = ob.transform.position;
        startPos.z += 40;
        hero.pathIndex = 0;
        hero.targetPosList.Add(startPos);

        int nstopTime = UnityEngine.Random.Range(0, (int)(forceTime * 10.0f));
        hero.stopTime = (float)nstopTime / 10.0f;
    }

    public static void cleanTmpHero()
    {
    }

    public static void CreateBuildHudBar()
    {
        List<string> list_temp = new List<string>();
        list_temp.Add("Home_JingJiChang_001a");
        list_temp.Add("Home_ShangDian_001a");
        list_temp.Add("Home_JiTan_001a");
        list_temp.Add("Home_CuanSongMen_001a");
        list_temp.Add("Home_JinKuang_001a");
        list_temp.Add("Home_JiuGuan_001a");
        list_temp.Add("Home_FuWenTa_001a");
        list_temp.Add("Home_YuanZheng_001a");
        list_temp.Add("Home_YouXiang_001a");
        list_temp.Add("Home_GongHui_001a");
        List<string> list = list_temp;

        for(int i = 0; i < list.Count; i++)
        {
            GameObject tempOb = HomeManager.MoveCameraToBuild(list[i], false);
            if (tempOb == null)
            {
                continue;
            }

            string name = ui_info_manager.instance.stringList[162 + i];

            UIHud.instance.addHudBar(20001 + i, tempOb, name, true);
        }
    }

    public static bool CreateHomeHero()
    {
        if (home == null)
        {
            return false;
        }
        Dictionary<int, hero_info> hDict = ui_info_manager.instance.hero_InfoList;

        if (hDict.Count == 0)
        {
            return false;
        }

        List<int> tmpList = new List<int>();
        foreach (int t in hDict.Keys)
        {
            tmpList.Add(t);
        }
        instance.StartCoroutine(LoadHomeHeroAsync(tmpList));

        return true;
    }

    public static IEnumerator CreateBoxHero(List<int> heros)
    {
        // 预加载这些model 资源
        yield return CoroutineUtility.Instance.StartCoroutine(PreLoadHomeHero(heros));

        CreateHomeHero(heros);
    }

    public static void CreateHomeHero(List<int> heros)
    {
        instance.StartCoroutine(LoadHomeHeroAsync(heros));
    }

    /// <summary>
    /// Pres the load home hero.
    /// </summary>
    public static IEnumerator PreLoadHomeHero()
    {
        Dictionary<int, hero_info> hDict = ui_info_manager.instance.hero_InfoList;

        foreach (hero_info h in hDict.Values)
        {
            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(h.info.modelname));
        }

        string modelname = GameDefine.homebird_name;
        yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(modelname));

        for (int i = 0; i < 6; i++)
        {
            Transform tf = ResourceUtility.Spawn(modelname);
            tf.localPosition = GetBirdRandomPos();
            tf.parent = home;
            tf.gameObject.SetActive(false);

            BirdInfo info = new BirdInfo();
            info.birdOb = tf.gameObject;

            info.targetPos = GetBirdRandomPos();
            info.bPlayAni = false;
            birdList.Add(info);
        }
        
    }
   
    public static  IEnumerator PreLoadHomeHero(List<int> sList)
    {
        for (int i = 0;i<sList.Count;i++)
        {
            string modelname = ConfigManager.hero_dict[sList[i]].modelname;
            yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(modelname));
        }
    }

    private static IEnumerator LoadHomeHeroAsync(int hero)
    {
        if (ConfigManager.hero_dict.ContainsKey(hero))
        {
            string modelname = ConfigManager.hero_dict[hero].modelname;

            if (!string.IsNullOrEmpty(modelname))
            {
                if (!ResourceUtility.ContainsKey("Shadow"))
                {
                    yield return instance.StartCoroutine(ResourceUtility.Preload("Shadow"));
                }
                if (!ResourceUtility.ContainsKey(modelname))
                {
                    yield return instance.StartCoroutine(ResourceUtility.Preload(modelname));
                }
                Transform tf = ResourceUtility.Spawn(modelname);
                NGUITools.SetLayer(tf.gameObject, LayerMask.NameToLayer("Units"));

                CreateShadow(tf);

                AddHero(modelname, tf.gameObject, hero, 2.0f);
            }
        }
    }

    private static IEnumerator LoadHomeHeroAsync(List<int> heros)
    {
        if (heros == null)
        {
            yield break;
        }

        int Count0 = heroList.Count;

        int Count = heros.Count;
        if (Count > 0)
        {
            int nRand = UnityEngine.Random.Range(0, Count);
            for (int i = 0;i<Count;i++)
            { 
                if(i == nRand && Count0 == 0)
                {
                    bMiddleDisplay = true;
                }
                yield return CoroutineUtility.Instance.StartCoroutine(LoadHomeHeroAsync(heros[i]));
            }
        }
    }

    private static void CreateShadow(Transform parent)
    {
        Transform tf = ResourceUtility.Spawn("Shadow");
        NGUITools.SetLayer(tf.gameObject, LayerMask.NameToLayer("Units"));
        tf.parent = parent;
        tf.localPosition = new Vector3(0, 0.1f, 0);
        tf.localRotation = Quaternion.identity;

    }

    public static bool IsVisible(Vector3 position)
    {
        Vector3 dir = Camera.main.WorldToViewportPoint(position);
        return (Camera.main.isOrthoGraphic || dir.z > 0) && (dir.x > 0 && dir.x < 1 && dir.y > 0 && dir.y < 1);
    }
}
