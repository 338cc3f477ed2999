namespace mud
{
	public class MineConfig : IMissionConfig
	{
		public int id;
		public int diff;
		public System.Collections.Generic.List<hero.heroinfo> sentinels;
		public System.Collections.Generic.List<hero.heroinfo> scourges;
		public System.Collections.Generic.List<common.gherohp> sentinelsHP;
		public System.Collections.Generic.List<common.gherohp> scourgesHP;
		public mine.gminecar mine;
	}
}
namespace mud
{
	/// <summary>
	/// 矿车战斗的阵营实现。Count 只在生成时增加，死亡时不减少，所以 Dead == Count 表示所有生成过的单位都已阵亡。
	/// </summary>
	public class MineCamp : ICamp
	{
		/// <summary>
		/// 队伍ID
		/// </summary>
		private int teamID;
		/// <summary>
		/// 单位列表
		/// </summary>
		private System.Collections.Generic.IList<combat.agent.IAgent> agents;
		/// <summary>
		/// 存活单位列表
		/// </summary>
		private System.Collections.Generic.IList<combat.agent.IAgent> alives;
		/// <summary>
		/// 单位总数
		/// </summary>
		private int total;
		/// <summary>
		/// 存活单位数量
		/// </summary>
		private int count;
		/// <summary>
		/// 阵亡单位数量
		/// </summary>
		private int dead;
		/// <summary>
		/// 构造函数
		/// </summary>
		public MineCamp()
		{
			teamID = 0;
			agents = new System.Collections.Generic.List<combat.agent.IAgent>();
			alives = new System.Collections.Generic.List<combat.agent.IAgent>();
			total = 0;
			count = 0;
			dead = 0;
		}
		/// <summary>
		/// 重生
		/// </summary>
		/// <param name="agent">单位</param>
		public override void OnSpawn(combat.agent.IAgent agent)
		{
			if (null == agent)
			{
				return;
			}
			agents.Add(agent);
			// 生成时已死亡的单位直接计为阵亡，不会进入存活列表。
			if (!agent.Dead)
			{
				alives.Add(agent);
				++count;
			}
			else
			{
				++count;
				++dead;
			}
		}
		/// <summary>
		/// 死亡
		/// </summary>
		/// <param name="agent">单位</param>
		public override void OnDead(combat.agent.IAgent agent)
		{
			if (null == agent)
			{
				return;
			}
			int iMax = alives.Count;
			// 同一个 Key 的重复条目以及 null 条目都会被移除，每移除一个就增加一次阵亡数，所以一次死亡可能让 Dead 增加不止 1。
			for (int i = 0; i < iMax; )
			{
				if (null == alives[i] ||
					alives[i].Key == agent.Key)
				{
					alives.RemoveAt(i);
					--iMax;
					++dead;
				}
				else
				{
					++i;
				}
			}
		}
		/// <summary>
		/// 单位列表
		/// </summary>
		public override System.Collections.Generic.IList<combat.agent.IAgent> Agents
		{
			get
			{
				return agents;
			}
			set
			{
				agents = value;
			}
		}
		/// <summary>
		/// 存活单位列表
		/// </summary>
		public override System.Collections.Generic.IList<combat.agent.IAgent> Alives
		{
			get
			{
				return alives;
			}
			set
			{
				alives = value;
			}
		}
		/// <summary>
		/// 单位总数
		/// </summary>
		public override int Total
		{
			get
			{
				return total;
			}
			set
			{
				total = value;
			}
		}
		/// <summary>
		/// 存活单位总数
		/// </summary>
		public override int Count
		{
			get
			{
				return count;
			}
			set
			{
				count = value;
			}
		}
		/// <summary>
		/// 阵亡单位数量
		/// </summary>
		public override int Dead
		{
			get
			{
				return dead;
			}
			set
			{
				dead = value;
			}
		}
		/// <summary>
		/// 队伍ID
		/// </summary>
		public override int TeamID
		{
			get
			{
				return teamID;
			}
			set
			{
				teamID = value;
			}
		}
		/// <summary>
		/// 重置
		/// </summary>
		public override void Clear()
		{
			// TeamID 也会被重置为 0，之后继续使用的阵营需要重新设置。
			teamID = 0;
			agents.Clear();
			alives.Clear();
			total = 0;
			count = 0;
			dead = 0;
		}
	}
}
