namespace Lorvenex.Logging
{
	using System;
	using Lorvenex.Logging;
	using Microsoft.Extensions.Logging;
	using This.Internal;
	using This.Logging;

	/// <summary>
	/// An implementation of <see cref="ILoggerFacade"/> based on <see cref="Microsoft.Extensions.Logging.ILogger"/>.
	/// </summary>
	/// <seealso cref="This.Logging.ILoggerFacade"/>
	public class LoggerFacadeAdapter : ILoggerFacade
	{
		#region FIELDS

		/// <summary>
		/// The logger instance.
		/// </summary>
		private Microsoft.Extensions.Logging.ILogger logger;

		#endregion
		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggerFacadeAdapter" /> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="logger" /> is a null reference.
		/// </exception>
		public LoggerFacadeAdapter(Microsoft.Extensions.Logging.ILogger logger)
		{
			// A null logger is rejected at construction, as documented, so every member can use
			// this.logger without checks.
			Guard.ThrowArgumentNullException(logger);

			this.logger = logger;
		}

		#endregion
		#region PROPERTIES

		/// <summary>
		/// Gets a value indicating whether debug is logged.
		/// </summary>
		/// <value>
		/// <c>true</c> if debug is logged; otherwise, <c>false</c>.
		/// </value>
		public bool IsDebugEnabled => this.logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Debug);

		/// <summary>
		/// Gets a value indicating whether errors are logged.
		/// </summary>
		/// <value>
		/// <c>true</c> if errors are logged; otherwise, <c>false</c>.
		/// </value>
		public bool IsErrorEnabled => this.logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Error);

		/// <summary>
		/// Gets a value indicating whether fatal errors are logged.
		/// </summary>
		/// <value>
		/// <c>true</c> if fatal errors are logged; otherwise, <c>false</c>.
		/// </value>
		public bool IsFatalEnabled => this.logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Critical);

		/// <summary>
		/// Gets a value indicating whether informational messages are logged.
		/// </summary>
		/// <value>
		///   <c>true</c> if informational messages are logged; otherwise, <c>false</c>.
		/// </value>
		public bool IsInfoEnabled => this.logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information);

		/// <summary>
		/// Gets a value indicating whether warnings are logged.
		/// </summary>
		/// <value>
		/// <c>true</c> if warnings are logged; otherwise, <c>false</c>.
		/// </value>
		public bool IsWarningEnabled => this.logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Warning);

		#endregion
		#region METHODS

		/// <summary>
		/// Logs a debug message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		public void Debug(Exception exception) => this.logger.LogDebug(exception, null);

		/// <summary>
		/// Logs a debug message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Debug(string message) => this.logger.LogDebug(message, null);

		/// <summary>
		/// Logs a debug message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="message">The message.</param>
		public void Debug(Exception exception, string message) => this.logger.LogDebug(exception, message);

		/// <summary>
		/// Logs a debug message.
		/// </summary>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Debug(string format, params object[] args) => this.logger.LogDebug(format, args);

		/// <summary>
		/// Logs a debug message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Debug(Exception exception, string format, params object[] args) => this.logger.LogDebug(exception, format, args);

		/// <summary>
		/// Logs an error message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		public void Error(Exception exception) => this.logger.LogError(exception, null);

		/// <summary>
		/// Logs an error message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Error(string message) => this.logger.LogError(message, null);

		/// <summary>
		/// Logs an error message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="message">The message.</param>
		public void Error(Exception exception, string message) => this.logger.LogError(exception, message);

		/// <summary>
		/// Logs an error message.
		/// </summary>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Error(string format, params object[] args) => this.logger.LogError(format, args);

		/// <summary>
		/// Logs an error message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Error(Exception exception, string format, params object[] args) => this.logger.LogError(exception, format, args);

		/// <summary>
		/// Logs a fatal error message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		public void Fatal(Exception exception) => this.logger.LogCritical(exception, null);

		/// <summary>
		/// Logs a fatal error message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Fatal(string message) => this.logger.LogCritical(message, null);

		/// <summary>
		/// Logs a fatal error message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="message">The message.</param>
		public void Fatal(Exception exception, string message) => this.logger.LogCritical(exception, message);

		/// <summary>
		/// Logs a fatal error message.
		/// </summary>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Fatal(string format, params object[] args) => this.logger.LogCritical(format, args);

		/// <summary>
		/// Logs a fatal error message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Fatal(Exception exception, string format, params object[] args) => this.logger.LogCritical(exception, format, args);

		/// <summary>
		/// Logs an informational message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		public void Info(Exception exception) => this.logger.LogInformation(exception, null);

		/// <summary>
		/// Logs an informational message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Info(string message) => this.logger.LogInformation(message, null);

		/// <summary>
		/// Logs an informational message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="message">The message.</param>
		public void Info(Exception exception, string message) => this.logger.LogInformation(exception, message);

		/// <summary>
		/// Logs an informational message.
		/// </summary>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Info(string format, params object[] args) => this.logger.LogInformation(format, args);

		/// <summary>
		/// Logs an informational message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Info(Exception exception, string format, params object[] args) => this.logger.LogInformation(exception, format, args);

		/// <summary>
		/// Logs a warning message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		public void Warning(Exception exception) => this.logger.LogWarning(exception, null);

		/// <summary>
		/// Logs a warning message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Warning(string message) => this.logger.LogWarning(message, null);

		/// <summary>
		/// Logs a warning message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="message">The message.</param>
		public void Warning(Exception exception, string message) => this.logger.LogWarning(exception, message);

		/// <summary>
		/// Logs a warning message.
		/// </summary>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Warning(string format, params object[] args) => this.logger.LogWarning(format, args);

		/// <summary>
		/// Logs a warning message.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <param name="format">The format of the message.</param>
		/// <param name="args">The arguments for formatting.</param>
		public void Warning(Exception exception, string format, params object[] args) => this.logger.LogWarning(exception, format, args);

		/// <summary>
		/// Logs the specified message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="category">Indicates the category of message being sent.</param>
		/// <param name="priority">The priority of message being sent.</param>
		public void Log(string message, LoggingCategory category, LoggingPriority priority)
		{
			// Only the category chooses the level, and priority does not affect it. Each case uses
			// the single-message overload of the chosen level.
			switch (category)
			{
				// Exception maps to Error, not Critical, so Fatal-level output never comes from
				// this method.
				case LoggingCategory.Exception:
					this.Error(message);
					break;

				case LoggingCategory.Warn:
					this.Warning(message);
					break;

				case LoggingCategory.Info:
					this.Info(message);
					break;

				// Any other category value, including ones that have no case here, is logged at
				// Debug.
				default:
					this.Debug(message);
					break;
			}
		}

		#endregion
	}
}
