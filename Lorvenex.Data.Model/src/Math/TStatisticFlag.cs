/*
 * Selects a statistic mode: off, or average alone or with spread.
 */
using System;

namespace Lorvenex.Data.Math
{
	public enum TStatisticFlag 
	{
		Off = 0,
		Average = 1,
		AverageRange = 2,
		AverageStdDev = 3,
		AverageStdErr = 4,
	}
}
