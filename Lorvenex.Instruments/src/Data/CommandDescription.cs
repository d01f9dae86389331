using Lorvenex.Data.Communication;

namespace Lorvenex.Data
{
	/// <summary>
	/// Command description.
	/// </summary>
	public class CommandDescription
	{
		/// <summary>
		/// Gets or sets the data command.
		/// </summary>
		/// <value>The data command.</value>
		public DataCommand DataCommand { get; set; }

		/// <summary>
		/// Gets or sets the data command result.
		/// </summary>
		/// <value>The data command result.</value>
		public DataCommandResult DataCommandResult { get; set; }
	}
}
