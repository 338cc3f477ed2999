// Stand-in for Thinksquirrel Software's Camera Shake (ThinksquirrelSoftware.Utilities.CameraShake),
// a component on the camera: a shake lasts numberOfShakes / speed seconds and then calls its
// callback; the camera does not move.
using System;
using System.Collections;
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
	public class CameraShake : MonoBehaviour
	{
		public static CameraShake instance;

		public int numberOfShakes = 2;
		public Vector3 shakeAmount = Vector3.one;
		public Vector3 rotationAmount = Vector3.one;
		public float distance = 0.1f;
		public float speed = 50f;
		public float decay = 0.2f;
		public float guiShakeModifier = 1f;
		public bool multiplyByTimeScale = true;

		void OnEnable () { instance = this; }

		void OnDisable () { if (instance == this) instance = null; }

		public static void Shake ()
		{
			Shake(instance.numberOfShakes, instance.shakeAmount, instance.rotationAmount, instance.distance, instance.speed, instance.decay, instance.guiShakeModifier, instance.multiplyByTimeScale, null);
		}

		public static void Shake (int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale, Action callback)
		{
			instance.StartCoroutine(instance.DoShake(speed > 0f ? numberOfShakes / speed : 0f, callback));
		}

		IEnumerator DoShake (float seconds, Action callback)
		{
			yield return new WaitForSeconds(seconds);
			if (callback != null) callback();
		}
	}
}
