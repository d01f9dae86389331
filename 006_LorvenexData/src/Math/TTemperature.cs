using System;
using Lorvenex.Data;

namespace Lorvenex.Data.Math
{
	/// <summary>
	/// Starts at 1, so default(TTemperature) equals 0 and is not a named member.
	/// </summary>
	public enum TTemperature
	{
		Temp5C_41F = 1,
		Temp10C_50F,
		Temp15C_59F,
		Temp20C_68F,
		Temp25C_77F,
		Temp35C_95F,
		Temp40C_104F,
		Temp45C_113F,
		Temp50C_122F,
		Temp55C_131F,
	}
}
