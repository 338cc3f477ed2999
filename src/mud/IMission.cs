using System.Collections.Generic;
using UnityEngine;
using mud.combat;
using mud.combat.agent;

namespace mud
{
    /// <summary>
    /// 场景配置
    /// </summary>
    public class IMissionConfig
    {
    }

    /// <summary>
    /// 阵营
    /// </summary>
    public abstract class ICamp
    {
        /// <summary>
        /// 重生
        /// </summary>
        /// <param name="agent">单位</param>
        public abstract void OnSpawn(IAgent agent);

        /// <summary>
        /// 死亡
        /// </summary>
        /// <param name="agent">单位</param>
        public abstract void OnDead(IAgent agent);

        /// <summary>
        /// 单位列表
        /// </summary>
        public abstract IList<IAgent> Agents { get; set; }

        /// <summary>
        /// 存活单位列表
        /// </summary>
        public abstract IList<IAgent> Alives { get; set; }

        /// <summary>
        /// 单位总数
        /// </summary>
        public abstract int Total { get; set; }
        /// <summary>
        /// 存活单位总数
        /// </summary>
        public abstract int Count { get; set; }

        /// <summary>
        /// 阵亡单位数量
        /// </summary>
        public abstract int Dead { get; set; }

        /// <summary>
        /// 队伍ID
        /// </summary>
        public abstract int TeamID { get; set; }

        /// <summary>
        /// 重置
        /// </summary>
        public abstract void Clear();
    }

    /// <summary>
    /// 场景模块抽象
    /// </summary>
    public abstract class IMission
    {

        /// <summary>
        /// 传送点位置列表，每个场景实例各有一份。
        /// </summary>
        public List<Vector3> waypointList = new List<Vector3>(); // 传送点
        /// <summary>
        /// 场景类型
        /// </summary>
        public MissionType missionType;

        /// <summary>
        /// 场景状态
        /// </summary>
        public MissionState missionState;

        /// <summary>
        /// 士兵出生点
        /// </summary>
        public Vector3 heroSpawnPoint;

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="config">场景配置数据</param>
        /// <returns>成功则返回true，否则返回false</returns>
        public abstract bool OnCreate(IMissionConfig config);

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="progress">进度</param>
        /// <returns>成功则返回true，否则返回false</returns>
        public abstract bool OnLoading(float progress);

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <returns>成功则返回true，否则返回false</returns>
        public abstract bool OnLoadingFinish();

        /// <summary>
        /// 单位重生
        /// </summary>
        /// <param name="agent">单位</param>
        public abstract void OnSpawn(IAgent agent);

        /// <summary>
        /// 单位死亡
        /// </summary>
        /// <param name="agent">单位</param>
        /// <param name="reincarnate">重生标记</param>
        public abstract void OnDead(IAgent agent, bool reincarnate);

        /// <summary>
        /// 完成新手指导
        /// </summary>
        public abstract void OnFinishGuide();

        /// <summary>
        /// 重置
        /// </summary>
        public abstract void OnClear();

        /// <summary>
        /// 友军
        /// </summary>
        public abstract ICamp Sentinels { get; set; }

        /// <summary>
        /// 敌军
        /// </summary>
        public abstract ICamp Scourges { get; set; }

        /// <summary>
        /// 进度更新回调
        /// </summary>
        public abstract UIProgressUpdateCallback OnUIProgressUpdateCallback { get; set; }

        /// <summary>
        /// 场景中蘑菇效果列表
        /// </summary>
        public abstract List<BufInfo> bufInfoList{ get; set;}

        /// <summary>
        /// 场景中蘑菇效果
        /// </summary>
        public abstract List<BufEffectInfo> bufEffectInfoList{ get; set;}
    }
}
