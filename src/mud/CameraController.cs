/*
 * Drives the main camera from static state. The static constructor attaches this component to
 * Camera.main, and its Awake sets the default isometric offsets and clears the targets and
 * completion signals. Callers choose a target, offsets and mode through static members, and
 * LateUpdate applies them each frame according to state: 0 follows the target, 1 runs victory and
 * 2 frames a dead boss. In state 0, the smooth-move, smooth-down and pinch-zoom flags take
 * precedence over a hard snap to target plus offset. Each flag clears itself once the camera is
 * within about 0.32 units of its goal, and the matching signal fires where one exists.
 */
using UnityEngine;
using UnityEngine.Events;
using mud.combat;
using mud.combat.agent;
using mud.utility;

namespace mud
{
    public class CameraController : MonoBehaviour {
        /// <summary>
        /// The one component instance, created by the static constructor; Enable and
        /// CameraTransform go through it.
        /// </summary>
        static CameraController instance;

        /// <summary>
        /// Transform the camera follows in states 0 and 2; normal() does nothing while it is null.
        /// </summary>
        static Transform target;
        static Transform VDT;
        static Transform VT;
        /// <summary>
        /// Cached transform of Camera.main, set in Awake; every camera movement writes to it.
        /// </summary>
        static Transform T;

        /// <summary>
        /// Current camera position relative to the target; zooming adds to it and SmoothDown swaps
        /// it between conoffset0 and conoffset1.
        /// </summary>
        static Vector3 offset;

        static Vector3 eulerAngles;
        static Quaternion rotation;
        static float fieldOfView;

        static bool bSmoothMove;
        static bool bSmoothDown;
        static bool bZoomPinch;
        static Vector3 newPos;
        static Vector3 moveDir;
        public static float movetime = 0.1f;
        /// <summary>
        /// LateUpdate mode: 0 follows the target, 1 is victory, 2 is boss death; Awake and
        /// Enable(true) reset it to 0, while OnVictory and OnBossDead set 1 and 2.
        /// </summary>
        static int state;
        static Camera mainCamera;

        static float distance;
        static float height;

        static Vector3 bossdeadoffset;
        static Vector3 bossdeadangle;

        static Vector3 position, direction;
        static Quaternion origin_rotation;
        static ulong targetKey;

        /// <summary>
        /// Far and near offsets: SmoothDown snaps the camera to conoffset0 and then glides it to
        /// conoffset1.
        /// </summary>
        static Vector3 conoffset0, conoffset1;
        //视角参数，用于梯形棱台边距的调整，有时候角色靠近屏幕边缘
        static float offsetX = 0.0f, offsetZ = 0.0f;

        /// <summary>
        /// Runs before the first use of any static member; adding the component runs Awake, so the
        /// static state is initialised before the caller's own access goes on.
        /// </summary>
        static CameraController()
        {
            instance = Camera.main.gameObject.AddComponent<CameraController>();
        }
        
        //镜头平滑下去的完成事件
        public static SIGNAL OnSmoothDownComplete
        {
            get
            {
                return smoothDownComplete;
            }
            set
            {
                smoothDownComplete = value;
            }
        }

        public static SIGNAL OnSmoothMoveComplete
        {
            get
            {
                return smoothMoveComplete;
            }
            set
            {
                smoothMoveComplete = value;
            }
        }

        public static SIGNAL OnVictoryComplete
        {
            get
            {
                return victoryComplete;
            }
            set
            {
                victoryComplete = value;
            }
        }

        static SIGNAL smoothDownComplete;
        static SIGNAL smoothMoveComplete;
        static SIGNAL victoryComplete;

        public static Transform CameraTransform
        {
            get
            {
                return instance.transform;
            }
        }

        /// <summary>
        /// Changes only the stored offsets, angles and zoom factors; offset keeps its value until
        /// SmoothDown or a zoom changes it. HOME leaves every value as it was. Because offsetX is 0
        /// for arena and mine maps, zoom steps there move the camera only in y and z.
        /// </summary>
        public static void SetCameraData(MissionType type)
        {
            
            if (type == MissionType.ARENA || type == MissionType.Mine)        //竞技在平地上， 摄像机从上往下照，摄像机正对北方
            {
                conoffset0 = new Vector3(0, 50f, -50f);
                conoffset1 = new Vector3(0, 35f, -37f);
                eulerAngles = new Vector3(45, 0, 0);
                offsetX = 0.0f;
                offsetZ = 0.87f;
            }
            else if(type != MissionType.HOME)      //除少休闲界面， 摄像机右上角朝向中间
            {
                conoffset0 = new Vector3(-36f, 50f, -36f);
                conoffset1 = new Vector3(-25f, 35f, -25f);
                eulerAngles = new Vector3(45f, 45f, 0f);
                offsetX = 0.74f;
                offsetZ = 0.74f;
            }
        }

        void Awake() {

            mainCamera = Camera.main;
            
            T = Camera.main.transform;

            //对于多边形地图，此时镜头应该是从平行线上看过去的
            conoffset0 = new Vector3(-36f, 50f, -36f);
            conoffset1 = new Vector3(-25f, 35f, -25f);
            eulerAngles = new Vector3(45f, 45f, 0f);
            //设置视角参数
            offsetX = 0.74f;
            offsetZ = 0.74f;
            // Start at the far offset with a 45 degree field of view, which Enable(true) restores
            // after OnBossDead narrows it.
            offset = conoffset0;
            fieldOfView = 45f;
            
            target = null;
            VDT = null;
            VT = null;
            state = 0;

            targetKey = 0;

            // Signals are cleared here, but since this runs during the first static access,
            // handlers assigned through the properties afterwards are kept.
            smoothDownComplete = null;
            smoothMoveComplete = null;
            victoryComplete = null;

        }

        /// <summary>
        /// LateUpdate runs after every Update of the frame, so the camera uses the target's final
        /// position for that frame.
        /// </summary>
        void LateUpdate() {
            switch (state) {
                case 0:
                    normal();
                    break;
                case 1:
                    victory();
                    break;
                case 2:
                    bossdead();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shared by smooth move (move true) and smooth down (move false); smooth move uses the
        /// shorter 0.07 s smooth time, and movetime is overwritten on every call.
        /// </summary>
        void MoveCamera(bool move)
        {
            Vector3 vx = Vector3.zero;
            newPos = target.position + offset;

            if (move)
            {
                movetime = 0.07f;
            }
            else
            {
                movetime = 0.1f;
            }
            // vx starts at zero on every call, so each frame's SmoothDamp step begins from rest
            // and covers a share of the remaining gap set by movetime and the frame time.
            float x = Mathf.SmoothDamp(T.position.x, newPos.x, ref vx.x, movetime);
            float z = Mathf.SmoothDamp(T.position.z, newPos.z, ref vx.z, movetime);
            float y = Mathf.SmoothDamp(T.position.y, newPos.y, ref vx.y, movetime);
            T.position = new Vector3(x, y, z);

            moveDir = newPos - T.position;
            // A squared distance of 0.1 is about 0.32 units; once the camera is closer than that,
            // the glide counts as done.
            if (moveDir.sqrMagnitude < 0.1f)
            {
                if (move)
                {
                    bSmoothMove = false;

                    // Camera control is handed back only when the agent found under targetKey
                    // exists and is not a boss.
                    IAgent agent = CombatManager.GetAgent(targetKey);

                    if (agent != null && agent.Type != RoleType.BOSS)
                    {
                        CombatController.CanMoveCamera = true;
                    }

                    if (smoothMoveComplete != null)
                    {
                        smoothMoveComplete(null);
                    }
                }
                else
                {
                    bSmoothDown = false;
                    if (smoothDownComplete != null)
                    {
                        
                        smoothDownComplete(null);
                    }
                }
            }
        }

        //视角的缩放时 保持对象在视野中央
        public void ZoomCamera()
        {
            Vector3 vx = Vector3.zero;
            newPos = target.position + offset;
            movetime = 0.05f;
            // The x and z smooth times are scaled by offsetX and offsetZ: with 0.74 they are 0.037
            // s against 0.05 s for y, so the sideways parts settle sooner than the height.
            float x = Mathf.SmoothDamp(T.position.x, newPos.x, ref vx.x, movetime * offsetX);
            float z = Mathf.SmoothDamp(T.position.z, newPos.z, ref vx.z, movetime * offsetZ);
            float y = Mathf.SmoothDamp(T.position.y, newPos.y, ref vx.y, movetime);
            T.position = new Vector3(x, y, z);
            
            moveDir = newPos - T.position;
            // Only the pinch flag is cleared; no signal fires when a zoom finishes.
            if (moveDir.sqrMagnitude < 0.1f)
            {
                bZoomPinch = false;
            }
        }

        /// <summary>
        /// Branch order sets priority: smooth move wins over smooth down, which wins over zoom, and
        /// only the final snap also sets the rotation.
        /// </summary>
        void normal() {
            if (target == null) {
                return;
            }
            if (bSmoothMove) {
                MoveCamera(true);
            }
            else if (bSmoothDown) {
                MoveCamera(false);
            }
            else if (bZoomPinch) {
                ZoomCamera();
            }
            else if(T != null){
                //此时摄像机一直朝向某个点
                T.position = target.position + offset;
                // The rotation is rebuilt from eulerAngles on every snap, so angles changed by
                // SetCameraData take effect at the next frame.
                rotation.eulerAngles = eulerAngles;
                T.rotation = rotation;
            }

        }

        /// <summary>
        /// 进入平滑移动状态
        /// </summary>
        public static Transform Target {
            // bSmoothMove depends on the previous target: the first assignment after Awake leaves
            // it false so normal() snaps, while changing to a new target glides through
            // MoveCamera(true). Setting null while a target exists also turns smooth moving on,
            // but normal() then returns early.
            set {
                if (target != null) {
                    bSmoothMove = true;
                }
                else {
                    bSmoothMove = false;
                }
                target = value;
            }
        }

        public static bool SmoothDown {
            get {
                return bSmoothDown;
            }
            set {
                // Only a change from false to true snaps the camera to conoffset0 and the fixed
                // angles, and that path reads target.position, so a target must already be set.
                // The offset then switches to conoffset1, so MoveCamera(false) glides in from far
                // to near.
                if (!bSmoothDown) {
                    if (value && T != null) {
                        offset = conoffset0;
                        T.position = target.position + offset;
                        rotation.eulerAngles = eulerAngles;
                        T.rotation = rotation;
                    }
                }

                bSmoothDown = value;
                if (bSmoothDown) {
                    offset = conoffset1;
                }
            }
        }

        /// <summary>
        /// span is a negative height step for zooming in, and the camera's world y is kept at or
        /// above 25. Example: with y at 30 and span -10 the result would be 20, so span becomes -5
        /// and offset gains (3.7, -5, 3.7) with both factors at 0.74.
        /// </summary>
        public static void SmoothZoomLarger(float span)
        {
            if (T != null)
            {
                Vector3 now = target.position + offset; 
                if (now.y <= 25)     //最大缩放比 =2
                {
                    return;
                }
                if (now.y + span <= 25)
                {
                    span = 25 - now.y;
                }
                float displacement = span;
                offset += new Vector3(-displacement * offsetX, displacement, -displacement * offsetZ);
                bZoomPinch = true;
            }
        }

        /// <summary>
        /// Mirror of SmoothZoomLarger with a ceiling of 40 on world y; a positive span moves the
        /// camera up and back along the same diagonal, clamped so that y lands exactly on 40.
        /// </summary>
        public static void SmoothZoomSmaller(float span)
        {
            if (T != null)
            {
                Vector3 now = target.position + offset;
                if(now.y >= 40)     //最小缩放比 =1/1.33
                {
                    return;
                }
                if(now.y + span >= 40)
                {
                    span = 40 - now.y;
                }
                float displacement = span;
                offset += new Vector3(-displacement * offsetX, displacement, -displacement * offsetZ);
                bZoomPinch = true;
            }
        }

        public static ulong TargetKey {
            get {
                return targetKey;
            }
            set {
                targetKey = value;
            }
        }

        /// <summary>
        /// Disabling the component stops LateUpdate; re-enabling it also restores the 45 degree
        /// field of view and returns to follow mode, undoing OnBossDead.
        /// </summary>
        public static bool Enable {
            get {
                return instance.enabled;
            }
            set {
                instance.enabled = value;
                if (value) {
                    Camera.main.fieldOfView = fieldOfView;
                    state = 0;
                }
            }
        }

        public static void OnVictory(Transform vdt, Transform vt, float d, float h) {
            VDT = vdt;
            VT = vt;
            distance = d;
            height = h;
            state = 1;
        }

        /// <summary>
        /// Replaces the follow target directly, bypassing the Target setter so no smooth move
        /// starts, and narrows the view to 25 degrees.
        /// </summary>
        public static void OnBossDead(Transform t , Vector3 bo, Vector3 ba) {
            target = t;
            bossdeadoffset = bo;
            bossdeadangle = ba;
            mainCamera.fieldOfView = 25;
            state = 2;
        }

        Vector3 TranslateVictory(Vector3 position, float width) {
            Vector3 point = mainCamera.WorldToViewportPoint(position);
            point.x += width / Screen.width / 2;
            point.y += 0;
            return mainCamera.ViewportToWorldPoint(point);
        }

        void victory() {


        }

        /// <summary>
        /// Each frame snaps to the boss offset and angles with no smoothing.
        /// </summary>
        void bossdead() {
            if (target != null) {
                T.position = target.position + bossdeadoffset;
                origin_rotation.eulerAngles = bossdeadangle;
                T.rotation = origin_rotation;
            }

        }
    }
}
