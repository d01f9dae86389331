/*
 * Reads and writes one AnalysisPropertyDescriptorConfiguration as an element named
 * AnalysisPropertyDescriptorConfiguration. In each direction the base collection serializer does
 * its work first. This class then reads or writes two attributes, Header and AreAllImplicit.
 * Parsing and writing spell these names separately, so both must change together.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
	[Serializer()]
	public class XmlAnalysisPropertyDescriptorConfigurationSerializer : XmlDataValueCollectionSerializer
	{
		#region Construction
		public XmlAnalysisPropertyDescriptorConfigurationSerializer()
			: base("AnalysisPropertyDescriptorConfiguration", typeof(AnalysisPropertyDescriptorConfiguration))
		{
		}
		#endregion
		public override object CreateData()
		{
			return new AnalysisPropertyDescriptorConfiguration();
		}
		#region Methods

		public override void ParseElement(object parent, XElement element, object item)
		{
			AnalysisPropertyDescriptorConfiguration c = (AnalysisPropertyDescriptorConfiguration)item;
			// The base parses before the two attributes are read, so Header and AreAllImplicit
			// keep the values from the attributes even if the base set them.
			base.ParseElement(parent, element, item);

			this.ReadAttributeString( element, "Header", v => c.Header = v );
			this.ReadAttributeBool( element, "AreAllImplicit", v => c.AreAllImplicit = v );
		}
		
		public override System.Collections.IEnumerable WriteElement( XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption )
		{
			AnalysisPropertyDescriptorConfiguration x = (AnalysisPropertyDescriptorConfiguration)element;
			// The base result is captured first and returned unchanged once both attributes are on
			// the same element.
			var result = base.WriteElement(xmlElement, element, xmlOption, formatOption);

			this.WriteAttributeString( xmlElement, "Header", x.Header );
			this.WriteAttributeBool( xmlElement, "AreAllImplicit", x.AreAllImplicit );

			return result;
		}		
		#endregion
	}
}
