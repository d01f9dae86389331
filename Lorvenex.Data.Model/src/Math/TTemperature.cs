using System;
using Lorvenex.Data;

namespace Lorvenex.Data.Math
{
	/// <summary>
	/// T_Off (0, the default) means no temperature alarm; the temperatures start at 1.
	/// </summary>
	public enum TTemperature
	{
		T_Off = 0,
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
