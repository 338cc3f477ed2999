using System.Collections.Generic;
using UnityEngine;

namespace mud.utility
{
    /// <summary>
    /// Callback lists by UpdateCallBackType. The first Push creates a GameObject carrying this
    /// component, whose Update runs the lists in enum order: RENDER, PHYSICS and UPDATE every
    /// frame, the logic and heartbeat lists once per interval of real time. A held game (timeScale 0)
    /// runs none of them, so the fight holds with it.
    /// </summary>
    public class UpdateUtility : MonoBehaviour
    {
        private static readonly float[] intervals = { 0f, 0f, 1f, 0.5f, 0.1f, 1f, 0f };
        private static List<UpdateCallBack>[] callbacks = new List<UpdateCallBack>[(int)UpdateCallBackType.MAX];
        private static float[] timeouts = new float[(int)UpdateCallBackType.MAX];
        private static UpdateUtility instance = null;

        public static void Push(UpdateCallBackType type, UpdateCallBack callback)
        {
            if (instance == null)
            {
                instance = new GameObject("UpdateUtility").AddComponent<UpdateUtility>();
            }
            if (callbacks[(int)type] == null)
            {
                callbacks[(int)type] = new List<UpdateCallBack>();
            }
            // A callback is listed once, so one Pop undoes any number of Pushes.
            if (!callbacks[(int)type].Contains(callback))
            {
                callbacks[(int)type].Add(callback);
            }
        }

        public static void Pop(UpdateCallBackType type, UpdateCallBack callback)
        {
            if (callbacks[(int)type] != null)
            {
                callbacks[(int)type].Remove(callback);
            }
        }

        void Update()
        {
            if (Time.deltaTime == 0f)
            {
                return;
            }
            float now = Time.realtimeSinceStartup;
            for (int i = 0; i < callbacks.Length; i++)
            {
                if (callbacks[i] == null || timeouts[i] > now)
                {
                    continue;
                }
                timeouts[i] = now + intervals[i];
                // A callback may Push or Pop; one popped earlier in this frame is skipped.
                UpdateCallBack[] list = callbacks[i].ToArray();
                for (int j = 0; j < list.Length; j++)
                {
                    if (callbacks[i].Contains(list[j]))
                    {
                        list[j]();
                    }
                }
            }
        }
    }
}
