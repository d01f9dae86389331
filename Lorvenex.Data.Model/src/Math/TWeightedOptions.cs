using System;
using Lorvenex.Data;
using Lorvenex.Data.Math;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Data.Math
{
	/// <summary>
	/// Possible options of whether waits are available or what is the default value
	/// </summary>
	public struct TWeightedOptions
	{
		public TEnumCalcWeighted Default;
		/// <summary>
		/// Uses a short rather than bool; 1 means weighting is allowed.
		/// </summary>
		public short CanWeighted;
	}
}
