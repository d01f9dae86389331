/*
 * Maps a DataValueDouble to a "Double" element with a Value attribute beside the shared Id, Name
 * and Description attributes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlDataValueDoubleSerializer : XmlDataValueBaseSerializer
    {
        public XmlDataValueDoubleSerializer()
            : base("Double", typeof(DataValueDouble))
        {
        }

        protected XmlDataValueDoubleSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DataValueDouble)element;
            // The double writer is also given xmlOption, unlike the Bool and Int32 writers;
            // ReadAttributeDouble takes only the element and attribute name.
            WriteAttributeDouble(xmlElement, xmlOption, "Value", dataValue.Value);
            return null;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // Casting before the base call makes an item of the wrong type fail before any
            // attribute is applied.
            var dataValue = (DataValueDouble)item;
            base.ParseElement(parent, element, item);
            ReadAttributeDouble(element, "Value", v => dataValue.Value = v);
        }

        public override object CreateData()
        {
            return new DataValueDouble();
        }
    }
}
