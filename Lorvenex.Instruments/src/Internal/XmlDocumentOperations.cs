/*
 * Converts between XML text or XDocument trees and the data model's objects through
 * XmlElementParser and XmlElementWriter. Both use SerializerRegistry when it is set and their
 * default setup when it is not. Writing can take the instrument's family type into account,
 * choosing a special XML option for two families. In instrument format it also strips a command's
 * description and user types for the time of writing and then restores them.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Data.Xml;
using Lorvenex.Internal;
using Lorvenex.Logging;
using Lorvenex.Instruments;
using Hardware = Lorvenex.Instruments.Hardware;

#pragma warning disable 1591

namespace Lorvenex.Internal
{
    public class XmlDocumentOperations
    {
		#region PROPERTIES

        private const string xmlHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";

        /// <summary>
        /// Created once in the static constructor, so every static method can log without setting
        /// it up first.
        /// </summary>
        private static ILorvenexLogger Logger { get; set; }

        public static XmlElementSerializerRegistry SerializerRegistry { get; set; }

		#endregion
		#region CONSTRUCTORS

        static XmlDocumentOperations()
        {
	        Logger = LoggerManager.CreateLogger(typeof(XmlDocumentOperations));
        }

		#endregion
        #region METHODS

        public static string XmlHeader => xmlHeader;

        /// <summary>
        /// Casts the parsed root to T, so a different root type raises InvalidCastException, and a
        /// null result is reported as FormatException.
        /// </summary>
        public static T Load<T>(XDocument document)
        {
            Guard.ThrowArgumentNullException(document);

            Logger.LogDebug("Load: {0}", document);

            var parser = (SerializerRegistry == null) ? new XmlElementParser() : new XmlElementParser(SerializerRegistry);
            var result = (T)parser.Load(document);

            if (result == null)
	            throw new FormatException();

            return result;
        }

        public static T Load<T>(string xml)
        {
            Guard.ThrowArgumentNullException(xml);

            var parser = (SerializerRegistry == null) ? new XmlElementParser() : new XmlElementParser(SerializerRegistry);
            var result = (T)parser.ParseXml(xml);

            if (result == null)
	            throw new FormatException();

            return result;
        }

        public static string ToXml(object item, Instrument instrument = null, bool instrumentFormat = false) => ToXmlWithEntry(item, instrument?.InstrumentEntry, instrumentFormat);

        public static string ToXmlWithEntry(object item, InstrumentEntry entry, bool instrumentFormat = false)
        {
	        Guard.ThrowArgumentNullException(item);

	        var option = XmlOption.None;

	        var familyType = entry?.InstrumentInfo?.FamilyType;
	        // Only these two family types switch the writer to the ISensScience option; an unknown
	        // or missing entry keeps XmlOption.None.
	        if (familyType != null && (familyType == Hardware.FamilyTypes.AutomatchicVision.Id || familyType == Hardware.FamilyTypes.HazeGard_I.Id))
		        option = XmlOption.ISensScience;

	        string description = null;
	        UserTypeCollection userTypes = null;

	        var cmd = item as DataCommand;
	        // Instrument format leaves the description and the first UserTypeCollection item out
	        // of the written XML by removing them from the command for the time of writing.
	        if (instrumentFormat && (cmd != null))
	        {
		        description = cmd.Description;
		        cmd.Description = null;

		        userTypes = cmd.Items?.OfType<UserTypeCollection>().FirstOrDefault();
		        if (userTypes != null)
			        cmd.Items.Remove(userTypes);
	        }

	        string xml = null;

	        try
	        {
		        var writer = (SerializerRegistry == null) ? new XmlElementWriter() : new XmlElementWriter(SerializerRegistry);
		        xml = writer.ToXml(item, option, FormatOption.WhiteSpace, false);
	        }
	        finally
	        {
		        // Restored in finally, so the command is back in its earlier state even if writing
		        // throws; the user types are re-added with Add rather than put back at their old
		        // index.
		        if (instrumentFormat && (cmd != null))
		        {
			        cmd.Description = description;
			        
			        if (userTypes != null)
						 cmd.Items.Add(userTypes);
		        }
	        }

	        return xml;
        }

        public static string ToXml(XElement element)
        {
	        Guard.ThrowArgumentNullException(element);

	        // XNode.ToString leaves out any XML declaration, so the fixed UTF-8 header is
	        // prepended to make a complete document string.
	        return XmlHeader + element?.ToString();
        }

        public static string ToXml(XDocument document)
        {
	        Guard.ThrowArgumentNullException(document);

	        return XmlHeader + document?.ToString();
        }

	    #endregion
    }
}
