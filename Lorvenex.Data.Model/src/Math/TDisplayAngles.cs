/*
 * Flags with one bit per angle, in StdAngles order. All sets bits 0 to 5, which is 63.
 */
using System;
using Lorvenex.Data;

namespace Lorvenex.Data.Math
{
	[Flags]
	public enum TDisplayAngles
	{
		None = 0,
		DA_n15 = 1 << 0,
		DA_15 = 1 << 1,
		DA_25 = 1 << 2,
		DA_45 = 1 << 3,
		DA_75 = 1 << 4,
		DA_110 = 1 << 5,
		All = DA_n15 | DA_15 | DA_25 | DA_45 | DA_75 | DA_110
	};
}
