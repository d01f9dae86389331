namespace Lorvenex.Logging
{
	using System;
	using This.Logging;

	/// <summary>
	/// An implementation of <see cref="T:This.Logging.ILoggerFacadeFactory" />.
	/// </summary>
	public class LoggerFacadeFactory : ILoggerFacadeFactory
	{
		#region METHODS

		/// <summary>
		/// Create a logger.
		/// </summary>
		/// <param name="type">Type for the logger.</param>
		/// <returns>The logger.</returns>
		public ILoggerFacade CreateLogger(Type type) => new LoggerFacadeAdapter(LoggerManager.CreateLogger(type));

		/// <summary>
		/// Create a logger.
		/// </summary>
		/// <param name="name">Name for the logger.</param>
		/// <returns>The logger.</returns>
		public ILoggerFacade CreateLogger(string name) => new LoggerFacadeAdapter(LoggerManager.CreateLogger(name));

		#endregion
	}
}
