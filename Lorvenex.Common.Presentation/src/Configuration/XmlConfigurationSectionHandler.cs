namespace Lorvenex.Configuration
{
	using System;
	using System.Configuration;
	using System.Xml;
	using System.Xml.Linq;
	using Lorvenex.Logging;
	using Microsoft.Extensions.Logging;

	/// <summary>
	/// A basic implementation of <see cref="IConfigurationSectionHandler"/> that handles configuration sections as <see cref="XDocument"/>.
	/// </summary>
	/// <seealso cref="System.Configuration.IConfigurationSectionHandler" />
	public class XmlConfigurationSectionHandler : IConfigurationSectionHandler
	{
		#region PROPERTIES

		/// <summary>
		/// Gets or sets the logger.
		/// </summary>
		/// <value>
		/// The logger.
		/// </value>
		private ILogger Logger { get; set; }

		#endregion
		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlConfigurationSectionHandler"/> class.
		/// </summary>
		public XmlConfigurationSectionHandler()
		{
			this.Logger = LoggerManager.CreateLogger(this.GetType());
		}

		#endregion
		#region METHODS

		/// <summary>
		/// Creates a configuration section handler.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		/// <param name="configContext">Configuration context object.</param>
		/// <param name="section">Section XML node.</param>
		/// <returns>The created section handler of <c>null</c> in case of error.</returns>
		public object Create(object parent, object configContext, XmlNode section)
		{
			// OuterXml includes the section element itself, so the document root is the section
			// element, for example LorvenexSecurity.
			string xml = section?.OuterXml;

			if (xml == null)
			{
				return null;
			}

			try
			{
				return XDocument.Parse(xml);
			}
			catch (Exception exception)
			{
				// Parse errors are logged and the handler returns null, so readers of the section
				// see it as absent rather than receiving an exception.
				this.Logger.LogError(exception, $"Error loading config section '{configContext ?? string.Empty}'.");
			}

			return null;
		}

		#endregion
	}
}
