using System;

namespace Lorvenex.Data.Math
{
	/// <summary>
	/// Bit values 1, 2 and 4 meant to be combined, though no [Flags] attribute is set.
	/// </summary>
	public enum TParameterCalcFlag
	{
		Weighted = 1 << 0,

		/// <summary>
		/// Means Traffo Effectvalues are used
		/// </summary>
		ColorCode = 1 << 1,

		/// <summary>
		/// Marks the sample and the reference to be symmetrisch. 
		/// Means that the same reference and sample value are used
		/// to calculate a sample or a reference value.
		/// </summary>
		Symmetrisch = 1 << 2
	}
}
