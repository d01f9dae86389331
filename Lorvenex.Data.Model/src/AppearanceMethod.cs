using Lorvenex.Data;

namespace Lorvenex.Data
{
	/// <summary>
	/// Appearance Methods used for Spectro2Profiler
	/// </summary>
	public enum AppearanceMethod
	{
		/// <summary>
		/// Explicit values; keep them stable.
		/// </summary>
		Default = 0,
		LeatherLike = 1,
		Fine = 2,
		CoarsePaint = 3,
		Indicatrix = 4
	}
}
