namespace Lorvenex.Data
{
	/// <summary>
	/// Holds common settings for all Lorvenex instruments.
	/// </summary>
	public class CommonSettings 
	{
		/// <summary>
		/// Gets or sets the name of the instrument.
		/// </summary>
		/// <value>The name of the instrument.</value>
		public string InstrumentName { get; set; }
	}
}
