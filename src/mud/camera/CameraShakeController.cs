/*
 * Plays camera shakes through one hidden controller object. A shake is either passed straight to
 * the third-party CameraShake component or looked up by id in the manager's holders. A lookup
 * starts a coroutine on the controller that plays the holder's entries in order, waiting each
 * entry's start delay and then shaking loopCount times with a delay after each shake. The
 * controller and its manager reference are set up once, in the static constructor.
 */
namespace mud.camera
{
    using mud.utility;
    using System;
    using System.Collections;
    using ThinksquirrelSoftware.Utilities;
    using UnityEngine;

    [CLSCompliant(false)]
    public class CameraShakeController : MonoBehaviour
    {
        private CameraShakeManager cameraShakeManager;
        private static CameraShakeController instance;

        /// <summary>
        /// Runs once, before the first static call, so every public method finds instance and its
        /// manager already set; the coroutine needs this live MonoBehaviour to run on.
        /// </summary>
        static CameraShakeController()
        {
            instance = new GameObject("CameraShakeController").AddComponent<CameraShakeController>();
            instance.cameraShakeManager = BuiltinResourceManager.GetCameraShakeManager();
        }

        public static void CameraShake()
        {
            if (ThinksquirrelSoftware.Utilities.CameraShake.instance != null)
            {
                ThinksquirrelSoftware.Utilities.CameraShake.Shake();
            }
        }

        /// <summary>
        /// The first holder with a matching id is played; later holders with the same id are never
        /// reached. If none matches, the id is logged in hexadecimal, so 255 shows as 0xFF.
        /// </summary>
        public static void CameraShake(int id)
        {
            foreach (CameraShakeInfoHolder holder in instance.cameraShakeManager.CameraShakeInfoHolders)
            {
                if ((holder != null) && (holder.id == id))
                {
                    instance.StartCoroutine(DoCameraShake(holder));
                    return;
                }
            }
            Debuger.Log("Can not find Camera Shake Info [id : 0x" + id.ToString("X") + "]");
        }

        private static IEnumerator DoCameraShake(CameraShakeInfoHolder cameraShakeInfoHolder)
        {
            if (cameraShakeInfoHolder == null)
            {
                Debuger.Log("Camera Shake Info holder is null");
            }
            else if (cameraShakeInfoHolder.data == null)
            {
                Debuger.Log("Camera Shake Info holder data is null");
            }
            else
            {
                int Count = cameraShakeInfoHolder.data.Length;
                for (int i = 0; i < Count; i++)
                {
                    // A null entry ends the whole sequence, so entries after it never play.
                    if (cameraShakeInfoHolder.data[i] == null)
                    {
                        Debuger.Log("Camera Shake Info holder data[" + i + "] is null");
                        yield break;
                    }
                    CameraShakeInfo cameraShakeInfo = cameraShakeInfoHolder.data[i];
                    if (cameraShakeInfo.startDelay > 0f)
                    {
                        yield return new WaitForSeconds(cameraShakeInfo.startDelay);
                    }
                    // Each pass shakes and then waits loopDelay, even after the last pass. With
                    // startDelay 0.5, loopCount 3 and loopDelay 0.2, the next entry starts 1.1
                    // seconds later. A loopCount of zero or less plays no shake. With no
                    // CameraShake instance, the shake is skipped but the wait still happens.
                    for (int j = 0; j < cameraShakeInfo.loopCount; j++)
                    {
                        if (ThinksquirrelSoftware.Utilities.CameraShake.instance != null)
                        {
                            ThinksquirrelSoftware.Utilities.CameraShake.Shake(cameraShakeInfo.numberOfShakes, cameraShakeInfo.position, cameraShakeInfo.rotation, cameraShakeInfo.distance, cameraShakeInfo.speed, cameraShakeInfo.decay, cameraShakeInfo.guiShakeModifier, cameraShakeInfo.multiplyByTimeScale, null);
                        }
                        yield return new WaitForSeconds(cameraShakeInfo.loopDelay);
                    }
                }
            }
        }
    }

    /// <summary>
    /// One step of a sequence. The first eight fields go in order to CameraShake.Shake, and the
    /// last three set the coroutine's timing.
    /// </summary>
    [Serializable]
    public class CameraShakeInfo
    {
        public int numberOfShakes;
        public Vector3 position;
        public Vector3 rotation;
        public float distance;
        public float speed;
        public float decay;
        public float guiShakeModifier;
        public bool multiplyByTimeScale;
        public float startDelay;
        public int loopCount;
        public float loopDelay;
    }

    [Serializable]
    public class CameraShakeInfoHolder
    {
        public int id;
        public CameraShakeInfo[] data;
    }
}
