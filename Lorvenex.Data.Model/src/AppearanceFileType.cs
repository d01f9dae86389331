namespace Lorvenex.Data
{
	/// <summary>
	/// Defines possible data types for LED files
	/// </summary>
	public enum AppearanceFileType
	{
		/// <summary>
		/// Corresponds to Ecd0 in dev file
		/// </summary>
		Topography = 0,

		/// <summary>
		/// Corresponds to Ecd1 in dev file
		/// </summary>
		Reflectivity = 1
	}

}
