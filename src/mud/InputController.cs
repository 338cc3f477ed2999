/*
 * Turns single-touch and two-finger input during combat into game actions, and EditorController
 * holds a mouse version of the same handling. A press in the bottom skill strip that is dragged
 * sideways and released fires a run of skill slots, a swipe elsewhere selects the living hero
 * already at the edge the swipe moves away from, a short tap raycasts the terrain and sends a new
 * destination, and a pinch zooms the camera. Press, move and release communicate through static
 * fields such as hitdownPos, bHitSlotArea, bHitDown and bMoveOut. Awake must size the strip before
 * InitData lays out its slots, and that layout must exist before releases are mapped to slots.
 */
using UnityEngine;
using System.Collections.Generic;
using mud;
using mud.combat.agent;

namespace mud
{
    public class InputController : MonoBehaviour
    {
        /// <summary>
        /// The single component that the static constructor attaches to the main camera; Enable
        /// switches it on and off.
        /// </summary>
        private static InputController instance;
        public static Camera C;
        public static Camera ColorC;

        /// <summary>
        /// Layers hit by the destination raycast; it starts as the Terrain layer and can be
        /// replaced through Mask.
        /// </summary>
        private static LayerMask mask;
        private static float spanTime;
        private static bool bHitDown = false;
        static private float screenWidth = 0;
        static private float slotWidth = 0;
        /// <summary>
        /// Bottom-left and bottom-right corners of the centred skill strip, in screen pixels, as
        /// set by InitData.
        /// </summary>
        static public Vector2 leftPos = Vector2.zero;
        static public Vector2 rightPos = Vector2.zero;
        static Vector3 hitdownPos = Vector3.zero;
        static bool bHitSlotArea = false;
        static bool bMoveOut = false;
        Vector2 lastPos0 = Vector2.zero;
        Vector2 lastPos1 = Vector2.zero;

        /// <summary>
        /// Slot width, strip height and gap between slots, scaled from a 960x640 reference by
        /// Awake.
        /// </summary>
        public static float con_size_x = 0;
        public static float con_size_y = 0;
        public static float con_size_span = 0;
        public static LayerMask Mask { set { mask = value; } }

        void Awake()
        {
            // C is the camera used by TranslateTargetPosition, and ColorC stays null if the main
            // camera has no ColorMaskCamera child.
            C = Camera.main;
            Transform tf = C.gameObject.transform.FindChild("ColorMaskCamera");
            if (tf != null)
            {
                ColorC = tf.GetComponent<Camera>() as Camera;
            }

            screenWidth = Screen.width;
            // Screen.width and Screen.height are ints, so each size is rounded down before it
            // becomes a float: at 1920x1080 this gives x = 200, y = 146880/640 = 229 and span =
            // 30.
            con_size_x = 100 * Screen.width / 960;
            con_size_y = 136 * Screen.height / 640;
            con_size_span = 15 * Screen.width / 960;
        }

        /// <summary>
        /// Runs on first use of any static member, so Camera.main must already exist; adding the
        /// component is what later triggers Awake and Update on it.
        /// </summary>
        static InputController()
        {
            instance = Camera.main.gameObject.AddComponent<InputController>();
            mask = 1 << LayerMask.NameToLayer("Terrain");
            spanTime = 0.0f;
        }

        // Update is called once per frame
        void Update()
        {
            MobileController();
        }


        /// <summary>
        /// Disabling the component stops Update, so no touch input is handled until this is set
        /// back to true.
        /// </summary>
        static public bool Enable
        {
            get
            {
                return instance.enabled;
            }
            set
            {
                instance.enabled = value;
            }
        }

        /// <summary>
        /// Screen y grows upward, so this is true for a press in the bottom band of height
        /// con_size_y.
        /// </summary>
        bool hitSlotAreaDown(Vector3 pos)
        {
            if (pos.y <= con_size_y)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// On release, maps the horizontal span of a drag inside the strip to slot indices and
        /// fires each slot the span reaches. It does nothing if the finger left the strip
        /// (bMoveOut), if the drag is under about 2.8 px at 1920 width (sqrMagnitude below the
        /// integer 8), or if no mission is loaded.
        /// </summary>
        void hitSlotAreaUp(Vector3 pos)
        {
            if ((bHitSlotArea) && pos.y <= con_size_y)
            {
                if (bMoveOut)
                {
                    bHitSlotArea = false;
                    bMoveOut = false;
                    return;
                }

                Vector3 v3 = pos - hitdownPos;
                if (v3.sqrMagnitude < 4 * Screen.width / 960)
                {
                    return;
                }

                mud.IMission mission = MissionManager.Mission;
                if (mission == null || mission.Sentinels == null)
                {
                    return;
                }

                Vector3 upPos = new Vector3();
                Vector3 downPos = new Vector3();
                // Orders the endpoints so upPos is the left one, which makes right-to-left and
                // left-to-right drags behave alike.
                if (hitdownPos.x < pos.x)
                {
                    upPos = hitdownPos;
                    downPos = pos;
                }
                else
                {
                    upPos = pos;
                    downPos = hitdownPos;
                }
                int cnt = mission.Sentinels.Count;
                int upIndex = -1;
                // Finds the first slot whose right edge lies past the left endpoint, so a start in
                // a gap counts as the next slot. The i == 0 branch gives the same bound as the
                // general formula.
                for (int i = 0; i < cnt; ++i)
                {
                    if (i == 0)
                    {
                        if (upPos.x < leftPos.x + con_size_x)
                        {
                            upIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        if (upPos.x < leftPos.x + i * (con_size_x + con_size_span) + con_size_x)
                        {
                            upIndex = i;
                            break;
                        }
                    }
                }

                if (upIndex > -1)
                {
                    //指引第四步之前，点击技能点无效
                    bool b = UIFight.instance.noobs4_1End();
                    if (b == false && UIFight.instance.noobsLevel >= 0)
                    {
                        return;
                    }
                    //滑动符合条件，释放技能 cnt=sentinel 数量 启用第几个技能
                    for (int j = upIndex; j < cnt; ++j)
                    {
                        //down 位置比槽格子小，那么跳出循环，结束放技能
                        if (downPos.x <= leftPos.x + j * (con_size_x + con_size_span))
                        {
                            break;
                        }
                        Debuger.Log("skill: " + j);
                        UIFight.instance.skill_click(j);
                    }

                }
            }
            // Reached on every release, including those outside the strip, so no move-out flag
            // carries over to the next press.
            bMoveOut = false;
        }

        /// <summary>
        /// Latches once the finger goes more than 8 px above the strip; after that the current drag
        /// can no longer fire skills.
        /// </summary>
        void MoveOut(Vector3 pos)
        {
            if (bMoveOut == false)
            {
                bMoveOut = pos.y > con_size_y + 8;
                if (bMoveOut)
                {
                    bMoveOut = true;
                }
            }

        }

        /// <summary>
        /// 移动屏幕，各个方向的移动
        /// </summary>
        /// <param name="upPos"></param>
        void MoveScreen(Vector3 upPos)
        {
            // bHitDown is cleared on every release. Only releases at least 5 px from the press,
            // and past con_size_span along the dominant axis, pick a hero.
            if (bHitDown)
            {
                bHitDown = false;
                Vector3 subPos = upPos - hitdownPos;
                if (subPos.sqrMagnitude < 25)
                {
                    return;
                }

                // Whichever axis moved more decides the direction, so a diagonal swipe triggers at
                // most one selection.
                if (Mathf.Abs(subPos.x) > Mathf.Abs(subPos.y))
                {
                    if (subPos.x > 0 && subPos.x > con_size_span)
                    {
                        CalNearstScreenBorderHero(MoveDirection.MoveDirection_Right);
                    }
                    if (subPos.x < 0 && subPos.x < -1.0f * con_size_span)
                    {
                        CalNearstScreenBorderHero(MoveDirection.MoveDirection_Left);
                    }
                }
                else
                {
                    if (subPos.y > 0 && subPos.y > con_size_span)
                    {
                        CalNearstScreenBorderHero(MoveDirection.MoveDirection_Up);
                    }
                    if (subPos.y < 0 && subPos.y < -1.0f * con_size_span)
                    {
                        CalNearstScreenBorderHero(MoveDirection.MoveDirection_Down);
                    }
                }
            }
        }

        /// <summary>
        /// 计算所有自己方的英雄都屏幕上的坐标
        /// </summary>
        static void GetHeroScreenPosition(IMission mission, ref List<Vector3> posList)
        {
            // Builds positions in the same order as Alives, so an index into posList is also an
            // index into Alives. It uses Camera.main rather than C.
            int count = mission.Sentinels.Alives.Count;
            for (int i = 0; i < count; ++i)
            {
                IAgent agent = (IAgent)mission.Sentinels.Alives[i];
                Vector3 screenPos = Camera.main.WorldToScreenPoint(agent.Position);
                posList.Add(screenPos);
            }
        }

        /// <summary>
        /// 计算移动方向上最靠近屏幕边界的角色
        /// </summary>
        static void CalNearstScreenBorderHero(MoveDirection mDir)
        {
            // Only heroes already within con_size_span of the edge, or past it, qualify, and among
            // them the one furthest out wins; on a tie the earlier hero is kept. If none
            // qualifies, nothing is selected.
            IMission mission = MissionManager.Mission;
            if (mission == null || mission.Sentinels == null)
            {
                return;
            }

            List<Vector3> posList = new List<Vector3>();
            GetHeroScreenPosition(mission, ref posList);

            int heroIndex = -1;

            switch (mDir)
            {
                // An upward swipe looks for the lowest hero near the bottom edge; each case looks
                // at the edge opposite to the swipe.
                case MoveDirection.MoveDirection_Up:
                    {
                        float f = con_size_span;
                        for (int i = 0; i < posList.Count; ++i)
                        {
                            float y = posList[i].y;
                            if (y < con_size_span && y < f)
                            {
                                f = y;
                                heroIndex = i;
                            }
                        }
                    }
                    break;
                case MoveDirection.MoveDirection_Down:
                    {
                        float y_bottom = Screen.height - con_size_span;
                        float f = y_bottom;
                        for (int i = 0; i < posList.Count; ++i)
                        {
                            float y = posList[i].y;
                            if (y > y_bottom && y > f)
                            {
                                f = y;
                                heroIndex = i;
                            }
                        }
                    }
                    break;
                // A leftward swipe looks at the right edge, where x is greater than Screen.width -
                // con_size_span.
                case MoveDirection.MoveDirection_Left:
                    {
                        float x_right = Screen.width - con_size_span;
                        float f = x_right;
                        for (int i = 0; i < posList.Count; ++i)
                        {
                            float x = posList[i].x;
                            if (x > x_right && x > f)
                            {
                                f = x;
                                heroIndex = i;
                            }
                        }
                    }
                    break;
                case MoveDirection.MoveDirection_Right:
                    {
                        float x_left = con_size_span;
                        float f = x_left;
                        for (int i = 0; i < posList.Count; ++i)
                        {
                            float x = posList[i].x;
                            if (x < x_left && x < f)
                            {
                                f = x;
                                heroIndex = i;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            if (heroIndex != -1)
            {
                // heroIndex indexes the Alives list; the slot is the hero's place in Agents.
                UIFight.instance.slotClick(mission.Sentinels.Agents.IndexOf(mission.Sentinels.Alives[heroIndex]), 0);
            }
        }

        /// <summary>
        /// Only a release within 10 px of the press (squared distance 100) counts as a tap that
        /// moves the party. A terrain miss sends nothing.
        /// </summary>
        private void MobileMove(Vector3 pos)
        {
            Vector3 subVector = pos - hitdownPos;
            if (subVector.sqrMagnitude > 100f)
            {
                return;
            }
            Vector3 destination;
            if (TranslateTargetPosition(pos, out destination))
            {
                CombatController.OnChangeDestination(pos, destination);
            }
        }

        void MobileController()
        {
            // With three or more touches nothing is handled.
            if (Input.touchCount == 1)
            {
                //可否操作
                if (!CombatController.CanControl())
                {
                    return;
                }

                // The strip test happens before the UI test, so a press in the strip never arms a
                // swipe even when it is not over UI.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    hitdownPos = Input.GetTouch(0).position;
                    bHitSlotArea = hitSlotAreaDown(hitdownPos);

                    if (bHitSlotArea)
                    {
                        return;
                    }

                    if (UICamera.isOverUI)
                    {
                        return;
                    }
                    bHitDown = true;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary )
                {
                    if (UICamera.isOverUI)
                    {
                        return;
                    }
                    //可否操作
                    if (!CombatController.CanControl())
                    {
                        return;
                    }

                    if (bHitSlotArea)
                    {
                        MoveOut(Input.GetTouch(0).position);
                    }
                    
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    //选择对话框的选项后技能栏往上翻，往下翻会招到这个错误，然后触发寻路

                    hitSlotAreaUp(Input.GetTouch(0).position);
                    // Order on release: first the strip drag, then the swipe, then the tap move.
                    // bHitSlotArea is read by the first and cleared last.
                    MoveScreen(Input.GetTouch(0).position);

                    spanTime = 0.0f;
                    CombatController.bHitEnemy = false;

                    // Over UI the tap move is skipped, but the skill and swipe handling above has
                    // already run.
                    if (UICamera.isOverUI)
                    {
                        //选项框里的按钮无法点击，菜单栏被点中
                        bHitSlotArea = false;
                        return;
                    }

                    MobileMove(Input.GetTouch(0).position);
                    bHitSlotArea = false;
                }
            }
            else if (Input.touchCount == 2)
            {
                // Pinch zoom works only while a battle is running and not yet ended.
                if (CombatController.GameEnd || !CombatController.GameStart)
                    return;
                ZoomScreen();
            }
        }

        void ZoomScreen()
        {
            // The positions are reset whenever either finger lands, so the first movement is
            // measured from that moment.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                lastPos0 = Input.GetTouch(0).position;
                lastPos1 = Input.GetTouch(1).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Vector2 pos0 = Input.GetTouch(0).position;
                Vector2 pos1 = Input.GetTouch(1).position;

                float curLength = (pos0 - pos1).magnitude;
                float lastLength = (lastPos0 - lastPos1).magnitude;
                // f is the total distance both fingers moved since the last applied zoom, and is
                // used as the zoom strength.
                float f = (pos0 - lastPos0).magnitude + (pos1 - lastPos1).magnitude;

                // A change in finger gap under 5 px is ignored without updating the stored
                // positions, so slow pinches add up until they pass that threshold.
                if (Mathf.Abs(curLength - lastLength) < 5)
                {
                    return;
                }
                // Example: if the fingers moved 30 and 20 px, f becomes 5. Spreading passes -5 to
                // SmoothZoomLarger, which is the same sign as the negative scroll values in
                // EditorController.
                f /= 10;
                if (curLength < lastLength)
                {
                    Debuger.Log("Zoom screen small f: " + f);
                    CameraController.SmoothZoomSmaller(f);
                }
                else
                {
                    Debuger.Log("Zoom screen large f: " + f);
                    CameraController.SmoothZoomLarger(-f);
                }

                lastPos0 = pos0;
                lastPos1 = pos1;
            }
        }

        /// <summary>
        /// True only when both fingers have moved at least 5 px from the stored positions.
        /// </summary>
        bool Check(Vector2 pos0, Vector2 pos1)
        {
            float v0 = (pos0 - lastPos0).sqrMagnitude;
            float v1 = (pos1 - lastPos1).sqrMagnitude;

            if (v0 < 5 * 5 || v1 < 5 * 5)
            {
                return false;
            }
            return true;
        }

        void ZoomLarger(Vector2 pos0, Vector2 pos1)
        {
        }

        void ZoomSmaller(Vector2 pos0, Vector2 pos1)
        {
        }

        /// <summary>
        /// Mouse version of MobileController: button down, held and up take the roles of Began,
        /// Moved and Ended. MoveScreen is not called on release, and the scroll wheel takes the
        /// place of the pinch.
        /// </summary>
        private void EditorController()
        {
            if (Input.GetMouseButtonDown(0))
            {
                //可否操作
                if (!CombatController.CanControl())
                {
                    return;
                }

                hitdownPos = Input.mousePosition;
                bHitSlotArea = hitSlotAreaDown(hitdownPos);

                if (bHitSlotArea)
                {
                    return;
                }

                if (UICamera.isOverUI)
                {
                    return;
                }
                bHitDown = true;
            }
            else if (Input.GetMouseButton(0))
            {
                //可否操作
                if (!CombatController.CanControl())
                {
                    return;
                }
                if (UICamera.isOverUI)
                {
                    return;
                }
                //可否操作
                if (!CombatController.CanControl())
                {
                    return;
                }

                if (bHitSlotArea)
                {
                    MoveOut(Input.mousePosition);
                }
            }

            // Not chained with else to the branches above, so a press and release in the same
            // frame are both handled.
            if (Input.GetMouseButtonUp(0))
            {
                //可否操作
                if (!CombatController.CanControl())
                {
                    return;
                }
                //选择对话框的选项后技能栏往上翻，往下翻会招到这个错误，然后触发寻路
                hitSlotAreaUp(Input.mousePosition);

                spanTime = 0.0f;
                CombatController.bHitEnemy = false;

                if (UICamera.isOverUI)
                {
                    bHitSlotArea = false;
                    return;
                }
                MobileMove(Input.mousePosition);
                bHitSlotArea = false;
            }

            // A negative wheel value is passed on unchanged to SmoothZoomLarger, and a positive
            // one to SmoothZoomSmaller, each scaled by 10.
            float scrollWheel = Input.GetAxis("Mouse ScrollWheel");
            if (scrollWheel < 0)
            {
                if (CombatController.GameEnd || !CombatController.GameStart)
                    return;
                CameraController.SmoothZoomLarger(scrollWheel * 10);
            }
            else if (scrollWheel > 0)
            {
                if (CombatController.GameEnd || !CombatController.GameStart)
                    return;
                CameraController.SmoothZoomSmaller(scrollWheel * 10);
            }
        }

        /// <summary>
        /// Casts from C through the screen point against mask only. On a miss, destination stays
        /// Vector3.zero and false is returned.
        /// </summary>
        bool TranslateTargetPosition(Vector3 position, out Vector3 destination)
        {
            destination = Vector3.zero;
            RaycastHit hit;
            //ray 只射线碰撞 Terrain 层
            if (Physics.Raycast(C.ScreenPointToRay(position), out hit, Mathf.Infinity, mask))
            {
                destination = hit.point;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lays the slots out centred at the bottom of the screen, one per sentinel. It uses
        /// screenWidth, so Awake must run first, and it must be called again if the sentinel count
        /// changes.
        /// </summary>
        public static void InitData()
        {
            IMission mission = MissionManager.Mission;
            if (mission == null || mission.Sentinels == null)
            {
                return;
            }

            int cnt = mission.Sentinels.Count;

            //保存技能槽相关数据
            slotWidth = cnt * con_size_x + (cnt - 1) * con_size_span;
            leftPos.x = (screenWidth - slotWidth) / 2;
            leftPos.y = con_size_y;
            rightPos.x = leftPos.x + slotWidth;
            rightPos.y = con_size_y;
        }
    }
}
