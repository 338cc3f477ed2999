/*
 * Loads the home scene through a coroutine and puts the player's home hero into it. OnCreate
 * starts LoadAsync, which preloads music and resources, loads the scene and stores its root in
 * HomeManager.home. It then waits for hero info, creates the hero at most once and reports
 * progress through the shared callback. The caller then calls OnLoadingFinish to build the HUD,
 * enable HomeManager and start the music. OnClear disables HomeManager and resets hasgetHeroInfo,
 * so the next load creates the hero again. The combat members return null or do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using mud.utility;

namespace mud
{
    /// <summary>
    /// 主城场景模块的配置数据
    /// </summary>
    public class HomeConfig : IMissionConfig
    {
    }

    /// <summary>
    /// 主城场景模块
    /// </summary>
    public class Home : IMission
    {
        /// <summary>
        /// 场景名
        /// </summary>
        private const string scene = "Home";

        /// <summary>
        /// 进度更新回调
        /// </summary>
        private UIProgressUpdateCallback progressUpdateCallback;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Home()
        {
            missionType = MissionType.HOME;
            missionState = MissionState.INVALID;
        }

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="config">主城场景模块的配置数据</param>
        /// <returns>成功则返回true，否则返回false</returns>
        public override bool OnCreate(IMissionConfig config)
        {
            // The state moves to LOADINGSTART before validation, so a rejected config leaves the
            // mission in that state.
            missionState = MissionState.LOADINGSTART;
            // config
            HomeConfig home_config = config as HomeConfig;
            // The `as` cast yields null for a null config or any other config type, so both cases
            // return false instead of throwing.
            if (null == home_config)
            {
                return false;
            }
            // load async
            CoroutineUtility.Instance.StartCoroutine(LoadAsync());

            missionState = MissionState.LOADING;
            return true;
        }

        /// <summary>
        /// 加载
        /// </summary>
        public override bool OnLoading(float progress)
        {
            return true;
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <returns>成功则返回true，否则返回false</returns>
        public override bool OnLoadingFinish()
        {
            // The state passes through LOADINGEND, START and UPDATE in one call, so callers see
            // only UPDATE afterwards.
            missionState = MissionState.LOADINGEND;
            HomeManager.CreateBuildHudBar();
            HomeManager.Enable = true;
            BGMManager.CreateHome();
            missionState = MissionState.START;
            missionState = MissionState.UPDATE;
			ui_info_manager.instance.inHome ();
            return true;
        }

        public override void OnSpawn(mud.combat.agent.IAgent agent)
        {
        }

        public override void OnDead(mud.combat.agent.IAgent agent, bool reincarnate)
        {
        }

        public override void OnFinishGuide()
        {
        }

        /// <summary>
        /// 重置
        /// </summary>
        public override void OnClear()
        {
            // Disabling HomeManager before clearing it stops it from working on objects while they
            // are torn down.
            HomeManager.Enable = false;
            HomeManager.Clear();
            // Resetting the flag lets the next LoadAsync run create the home hero again.
            HomeManager.hasgetHeroInfo = false;
        }

        public override List<BufInfo> bufInfoList
        {
            get{ return null; }
            set {}
        }

        public override List<BufEffectInfo> bufEffectInfoList
        {
            get{ return null; }
            set{}
        }

        /// <summary>
        /// 友军
        /// </summary>
        public override ICamp Sentinels
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// 敌军
        /// </summary>
        public override ICamp Scourges
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// 进度更新回调
        /// </summary>
        public override UIProgressUpdateCallback OnUIProgressUpdateCallback
        {
            get
            {
                return progressUpdateCallback;
            }
            set
            {
                progressUpdateCallback = value;
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <returns>IEnumerator</returns>
        private IEnumerator LoadAsync()
        {
            OnProgressbarUpdateCallback(1);

            yield return CoroutineUtility.Instance.StartCoroutine(BGMManager.PreloadHome());

            OnProgressbarUpdateCallback(2);

			yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(GameDefine.zhaohuanyingxiong));

			OnProgressbarUpdateCallback(3);

			yield return CoroutineUtility.Instance.StartCoroutine(ResourceUtility.Preload(GameDefine.callheroaudio));

			OnProgressbarUpdateCallback(4);
			
            // scene
            yield return CoroutineUtility.Instance.StartCoroutine(load_scene.instance.loadscenefromconfig(scene));
            // The scene root has to exist here, so this step needs the scene coroutine above to
            // have finished.
            OptimizationUtility.OptimizationScene(load_scene.instance.m_root, "Static");
            // model
            Transform home = load_scene.instance.m_root.transform;
            // HomeManager.home is set before PreLoadHomeHero and CreateHomeHero run, so those
            // steps can use the scene root.
            HomeManager.home = home;
            OnProgressbarUpdateCallback(40);

			yield return CoroutineUtility.Instance.StartCoroutine(WaitHeroInfo());

            OnProgressbarUpdateCallback(44);

			yield return CoroutineUtility.Instance.StartCoroutine(HomeManager.PreLoadHomeHero());

            OnProgressbarUpdateCallback(50);

			// The hero is created only while the map UI is hidden and no hero was created since
			// the last OnClear. A successful creation sets the flag, which blocks duplicates.
			if(!UIMap.instance.gameObject.activeSelf && !HomeManager.hasgetHeroInfo)
			{
				bool ret = HomeManager.CreateHomeHero();
				if (ret) 
				{
					HomeManager.hasgetHeroInfo = true;
				}
			}

            // The scene root is moved under the first UIRoot, so it has to exist before this line.
            home.parent = UIRoot.list[0].transform;
            // Ambience
            AmbienceManager.Register(home.gameObject);
            // 101 is past the 0–100 range and is sent after every load step is done.
            OnProgressbarUpdateCallback(101);
            
            AmbienceManager.Play();
			// After the first load, bfirstLogin is false, so WaitHeroInfo on later loads waits for
			// hero info to arrive.
			HomeManager.bfirstLogin = false;
        }

        /// <summary>
        /// 进度更新回调
        /// </summary>
        /// <param name="progress">进度</param>
        private void OnProgressbarUpdateCallback(float progress)
        {
            // A null callback is skipped, so loading still works when no UI has subscribed.
            if (null != progressUpdateCallback)
            {
                progressUpdateCallback(progress);
            }
        }

		/// <summary>
		/// 等待获得主角色信息
		/// </summary>
		/// <returns>IEnumerator</returns>
		private IEnumerator WaitHeroInfo()
		{
			// Polls once per frame with no timeout. It ends when the hero list has entries or when
			// this is the first login. If neither ever happens, LoadAsync stalls here.
			while (true)
			{
				int Count = ui_info_manager.instance.hero_InfoList.Count;
				if (Count > 0 || HomeManager.bfirstLogin)
				{
					yield break;
				}
				yield return null;
			}
		}
    }
}
