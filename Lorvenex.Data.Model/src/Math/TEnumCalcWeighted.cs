using System;

namespace Lorvenex.Data.Math
{
	/// <summary>
	/// Options for weighted values
	/// </summary>
	[Flags()]
	public enum TEnumCalcWeighted : int
	{
		/// <summary>
		/// [Flags] is present, yet cwOn is 0, so the values act as a plain choice rather than bits.
		/// </summary>
		cwOn = 0,
		cwOff = 1,
		cwDefault = 2
	}
}
