/*
 * Reads and writes a FilterConfiguration as a top-level FilterConfiguration element. Writing lets
 * the base fill the element first and then adds attributes for the two Guids, Timestamp, Version,
 * Database and RestrictedTo. Parsing reads those attributes first and calls the base last. Most
 * attribute names come from nameof on the properties, so renaming a property changes the XML names
 * and breaks reading of existing files.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
	[Serializer()]
	[SerializerVersion(1)]
	public class XmlFilterConfigurationSerializer : XmlDataValueCollectionSerializer
	{
		#region Construction
		public XmlFilterConfigurationSerializer()
			: base("FilterConfiguration", typeof(FilterConfiguration))
		{
		}
		#endregion

		public override bool IsTopLevelParser {
			get {
				return true;
			}
		}

		public override System.Collections.IEnumerable WriteElement( XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption )
		{
			FilterConfiguration filter = (FilterConfiguration)element;
			var reader = base.WriteElement(xmlElement, element, xmlOption, formatOption);
			this.WriteAttributeGuid(xmlElement, nameof(filter.Guid), filter.Guid);
			this.WriteAttributeGuid(xmlElement, nameof(filter.ChangeGuid), filter.ChangeGuid);
			this.WriteAttributeDateTime( xmlElement, nameof(filter.Timestamp), filter.Timestamp);
			// Version is passed without a name, so WriteAttributeVersion picks its attribute name,
			// and ReadAttributeVersion must match it.
			this.WriteAttributeVersion( xmlElement, filter.Version);
			this.WriteAttributeString(xmlElement, nameof(filter.Database), filter.Database);
			this.WriteAttributeGuid(xmlElement, nameof(filter.RestrictedTo), filter.RestrictedTo);
			return reader;
		}

		public override object CreateData()
		{
			// The defaults are version 1.0 and Guid.Empty, and they stay unless ParseElement's
			// setters replace them.
			return new FilterConfiguration(new Version(1,0), System.Guid.Empty);
		}
		
		public override void ParseElement(object parent, XElement element, object item)
		{
			FilterConfiguration filter = (FilterConfiguration)item;
			this.ReadAttributeGuid(element, nameof(filter.Guid), v=>filter.Guid=v);
			this.ReadAttributeGuid(element, nameof(filter.ChangeGuid), v=>filter.ChangeGuid=v);
			this.ReadAttributeDateTime(element, nameof(filter.Timestamp), v=>filter.Timestamp=v);
			this.ReadAttributeString(element, nameof(filter.Database), v=>filter.Database=v);
			this.ReadAttributeGuid(element, nameof(filter.RestrictedTo), v=>filter.RestrictedTo=v);

			#region Backwards Compatibility
			this.ReadAttributeVersion( element, v=>filter.Version=v);
			#endregion

			// The base runs after the attributes here, unlike the write path. Any of these
			// properties the base assigns therefore replaces the values read above.
			base.ParseElement(parent, element, item);
		}
	}
}
