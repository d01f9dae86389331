/*
 * Flag set with one bit per effect value, bits 0 to 9; None is 0.
 */
using System;

namespace Lorvenex.Data.Math
{
	[Flags]
	public enum TEffectFlag
	{
		None = 0,
		C = 1 << 0,
		DC = 1 << 1,
		G = 1 << 2,
		GLINT75 = 1 << 3,
		GLINT45 = 1 << 4,
		GLINT25 = 1 << 5,
		LORVENEX75 = 1 << 6,
		LORVENEX45 = 1 << 7,
		LORVENEX15 = 1 << 8,
		dSTotal = 1 << 9,
	}
}
