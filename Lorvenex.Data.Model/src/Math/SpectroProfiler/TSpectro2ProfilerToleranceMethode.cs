namespace Lorvenex.Data.Math.SpectroProfiler
{
	using System;

	/// <summary>
	/// This keeps the same member order and values as TSpectroGuideToleranceMethode (None = 0
	/// through MAX = 9). A value cast between the two enums keeps its meaning only while both lists
	/// stay aligned.
	/// </summary>
	public enum TSpectro2ProfilerToleranceMethode
	{
		/// <summary>
		/// Is not set in the option!
		/// </summary>
		None,

		/// <summary>
		/// dE*ab to CIELAB 1976
		/// </summary>
		dEStar,

		/// <summary>
		/// dE to CMC
		/// </summary>
		dEcmc,

		/// <summary>
		/// dE*ab to CIELAB 1994
		/// </summary>
		dEStar94,
		
		/// <summary>
		/// dE*ab to CIELAB 2000
		/// </summary>
		dE_2000, 

		/// <summary>
		/// dE1999
		/// </summary>
		dE99,		
		
		/// <summary>
		/// dE1999Ordered
		/// </summary>
		dE99o,		
		/// <summary>
		/// These members carry no description. Their numbers come only from their position.
		/// </summary>
		dEh, 
		XYZ, 
		MAX, 
	}; //enum TSpectro2ProfilerToleranceMethode

} //namespace Lorvenex.Data.Math.SpectroProfiler
