/*
 * Splits a packed buffID into fields: type in the top 8 bits, 4 bits each of subtype and operator,
 * one state bit and 4 bits of priority (0–15). E.g. 0x03129800 gives type 3, subtype 1, operator
 * 2, state 1 and priority 3.
 */
namespace mud.combat.buff {

	public static class BuffMaskType {

		public const uint TYPE = 0xFF000000;
		public const uint SUBTYPE = 0x00F00000;
		public const uint OPERATORTYPE = 0x000F0000;
		public const uint STATETYPE = 0x00008000;
		public const uint PRIORITY = 0x00007800;
		public const uint INDEX = 0x0000003F;

		// 获取buff类型
		public static BuffType GetBuffType(int buffID) {
			// int masked with a uint constant becomes long, so an ID with its top bit set still
			// yields 0–255.
			return (BuffType)((buffID & 0xFF000000) >> 24);
		}
		// 获取buff子类
		public static BuffSubType GetBuffSubType(int buffID) {
			return (BuffSubType)((buffID & 0x00F00000) >> 20);
		}
		// 获取操作类型
		public static BuffOperatorType GetBuffOperatorType(int buffID) {
			return (BuffOperatorType)((buffID & 0x000F0000) >> 16);
		}
		// 获取降益状态
		public static BuffStateType GetBuffStateType(int buffID) {
			return (BuffStateType)((buffID & 0x00008000) >> 15);
		}
		// 获取优先级
		public static int GetBuffPriority(int buffID) {
			return (int)((buffID & 0x00007800) >> 11);
		}
	}

}
