/*
 * Maps a DataValueFloat to a "Float" element with a Value attribute beside the shared Id, Name and
 * Description attributes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
	[Serializer]
	public class XmlDataValueFloatSerializer : XmlDataValueBaseSerializer
	{
		public XmlDataValueFloatSerializer()
			: base("Float", typeof(DataValueFloat))
        {
        }

		protected XmlDataValueFloatSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }

		public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
		{
			base.WriteElement(xmlElement, element, xmlOption, formatOption);
			var dataValue = (DataValueFloat)element;
            // Like the double writer, this one takes xmlOption, while ReadAttributeFloat below
            // takes only the element and attribute name.
            WriteAttributeFloat(xmlElement, xmlOption, "Value", dataValue.Value);
			return null;
		}

		public override void ParseElement(object parent, XElement element, object item)
		{
			// Casting before the base call makes an item of the wrong type fail before any
			// attribute is applied.
			var dataValue = (DataValueFloat)item;
			base.ParseElement(parent, element, item);
			ReadAttributeFloat(element, "Value", v => dataValue.Value = v);
		}

		public override object CreateData()
		{
			return new DataValueFloat();
		}
	}
}
