namespace Lorvenex.Data
{
	/// <summary>
	/// Defines possible data types for S2P Files
	/// </summary>
	public enum Spectro2ProfilerFileType
	{
		/// <summary>
		/// corresponds with the "DevFileTopographyData" in Spectro2Profiler DLL
		/// </summary>
		UserTopographyData = 0,

		/// <summary>
		/// corresponds with the "DevFileWatershedVisualization" in Spectro2Profiler DLL
		/// </summary>
		UserWatershedVisualization = 1,

		/// <summary>
		/// corresponds with the "EPA_CELL" in Spectro2Profiler DLL
		/// </summary>
		UserCellVisualization = 2,

		/// <summary>
		/// corresponds with the "DevFileMinMaxVisualization" in Spectro2Profiler DLL
		/// </summary>
		UserMinMaxVisualization = 3,

		/// <summary>
		/// corresponds with the "DevFileFillFactorVisualization" in Spectro2Profiler DLL
		/// </summary>
		UserFillFactorVisualization = 4,

		/// <summary>
		/// corresponds with the "EPA_2_PROFILE_VISUALIZATION" in Spectro2Profiler DLL
		/// </summary>
		UserReflectivityLogVisualization = 5,

		/// <summary>
		/// corresponds with the "EPA_HILLS" in Spectro2Profiler DLL
		/// </summary>
		UserReflectivityHillsVisualization = 6,

		/// <summary>
		/// corresponds with the "EPA_VALLEYS" in Spectro2Profiler DLL
		/// </summary>
		UserReflectivityValleysVisualization = 7,

		/// <summary>
		/// corresponds with the "EPA_EXTREMA" in Spectro2Profiler DLL
		/// </summary>
		UserLocalExtremaVisualization = 8,

		/// <summary>
		/// corresponds with the "DevFileTopographyGRadData" in Spectro2Profiler DLL
		/// </summary>
		UserGradientData = 10
	}

}
