/*
 * Translates a logical animation key into the clip name an agent should play, through a fixed
 * switch over static strings; any unlisted key, null included, yields null, which the agent states
 * test before cross-fading.
 */
using UnityEngine;

/// <summary>
/// 只负责搜寻原始动画名称，容错对齐。对齐后的动画名在Agent的begin函数中处理
/// </summary>
public class AnimationName
{
	static string idle = "idle";
	static string idle_1 = "idle_1";
	static string move = "run";
	static string dead = "die";
	static string spawn = "chuchang";
	static string win = "shengli";
    static string da = "da";
    static string jineng = "jineng";
    static string beiji = "beiji";

    /// <summary>
    /// Shares its clip with jineng, so the reincarnate key and the jineng key play the same
    /// animation.
    /// </summary>
    static string reincarnate = "jineng";

	public static string GetAnimationName(string key)
	{
		switch (key)
		{
		case "idle":
			return idle;
		case "idle_1":
			return idle_1;
		case "move":
			return move;
		case "dead":
			return dead;
		case "spawn":
			return spawn;
		case "shengli":
			return win;
        case "da":
            return da;
        case "jineng":
            return jineng;
        case "beiji":
            return beiji;
        case "reincarnate":
            return reincarnate;
        default:
			return null;
		}
	}
}
