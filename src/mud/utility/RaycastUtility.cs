/*
 * Terrain raycast helpers find the height above ground below a point, or snap a point onto it, by
 * casting straight down against the terrain layer only. A scene component holds categorised arrays
 * of transforms, and the manager indexes them by name in Start so static lookups can find them.
 * The manager sets itself as the shared instance in Awake. Lookups return false or null until an
 * instance exists and the name has been loaded.
 */
using UnityEngine;
using System.Collections.Generic;

using mud.camera;

namespace mud.utility {
	public static class RaycastUtility {
		public static readonly string terrainTag = "Terrain";

		/// <summary>
		/// Bit mask containing only the "Terrain" layer, used to filter both raycasts.
		/// </summary>
		public static readonly int terrainLayer = (1 << LayerMask.NameToLayer("Terrain"));

		/// <summary>
		/// Returns the distance from origin down to the first terrain hit, or 0 when nothing is
		/// hit; e.g. origin y 10 with the hit at y 3 gives 7.
		/// </summary>
		public static float RaycastHeight(Vector3 origin, float height = 0.0f) {
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(origin, Vector3.down, out hit, Mathf.Infinity, terrainLayer)) {
				return origin.y - hit.point.y;
			} else {
				return 0.0f;
			}
		}

		/// <summary>
		/// The ray starts half of height above origin, so a point slightly below the surface still
		/// finds it. Example: height 2 starts one unit up, and a hit at y 5 with y 0.5 returns y
		/// 5.5. On a miss, origin is returned unchanged.
		/// </summary>
		public static Vector3 RaycastPosition(Vector3 origin, float height = 0.0f, float y = 0.0f) {
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(origin + Vector3.up * height * 0.5f, Vector3.down, out hit, Mathf.Infinity, terrainLayer)) {
				origin.y = hit.point.y + y;
			}
			return origin;
		}
	}

	public class BuiltinResource: MonoBehaviour {		// 类名必须与脚本名相同
		public Transform[] Scenes;		// 提前加载的场景
		public Transform[] Particles;	// 粒子特效
		public Transform[] UI;			// UI元素
		public Transform[] Units;		// 单位
		public Transform[] NPC;			// NPC的特效资源
		public Transform[] Monsters;	// 怪物的特效资源
		public Transform[] BGM;			// 背景音乐
		public Transform[] Death;		// 死亡类的音效，比如死亡与重生
		public Transform[] SFX;			// 音效
		public Transform[] Sound;		// 说话的声音
		public Transform[] Misc;		// 杂项
		public Transform[] Test;		// 暂时的测试资源
	}

	public class BuiltinResourceManager : MonoBehaviour {
		private static BuiltinResourceManager instance;

		private Dictionary<string, Transform> transforms = new Dictionary<string, Transform>();

		public BuiltinResource builtinResource;

		public CameraShakeManager cameraShakeManager;

		private void Awake () {
			// The most recently awoken manager becomes the instance that all static methods use.
			instance = this;
		}

		private void Start() {
			// Categories load in this order, so when a name repeats across arrays, the earlier
			// category's transform is kept.
			Load( builtinResource.Scenes );
			Load( builtinResource.Particles );
			Load( builtinResource.UI );
			Load( builtinResource.Units );
			Load( builtinResource.NPC );
			Load( builtinResource.Monsters );
			Load( builtinResource.BGM );
			Load( builtinResource.Death );
			Load( builtinResource.SFX );
			Load( builtinResource.Sound );
			Load( builtinResource.Misc );
			Load( builtinResource.Test );
		}

		private static void Load(Transform[] transforms) {
			if (instance == null || transforms == null || transforms.Length < 1)
				return;
			foreach (Transform transform in transforms) {
				if (transform == null)
					continue;
				else {
					// Skips empty names, and keeps the first transform stored under a name,
					// ignoring later duplicates.
					if (!string.IsNullOrEmpty (transform.name) && !instance.transforms.ContainsKey (transform.name)) {	// 加载指定的资源，并保存Asset引用
						instance.transforms.Add (transform.name, transform);
					}
				}
			}
		}

		public static bool Contains(string name) {
			if (instance != null && !string.IsNullOrEmpty (name) && instance.transforms.ContainsKey (name))
				return true;
			else
				return false;
		}

		public static Transform GetTransform(string name) {
			if (instance != null && !string.IsNullOrEmpty (name) && instance.transforms.ContainsKey (name))
				return instance.transforms [name];
			else
				return null;
		}

		public static CameraShakeManager GetCameraShakeManager() {
			return instance.cameraShakeManager;
		}
	}
}
