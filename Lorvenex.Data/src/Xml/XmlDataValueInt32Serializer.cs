/*
 * Maps a DataValueInt32 to an "Int32" element with a Value attribute beside the shared Id, Name
 * and Description attributes.
 */
namespace Lorvenex.Data.Xml
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;

    [Serializer]
    public class XmlDataValueInt32Serializer : XmlDataValueBaseSerializer
    {
        public XmlDataValueInt32Serializer()
            : base("Int32", typeof(DataValueInt32))
        {
        }

        protected XmlDataValueInt32Serializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DataValueInt32)element;
            // Value uses the same Int32 helper the base class uses for Id, so both integers are
            // written the same way.
            WriteAttributeInt32(xmlElement, "Value", dataValue.Value);
            return null;
        }

        public override object CreateData()
        {
            return new DataValueInt32();
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // Casting before the base call makes an item of the wrong type fail before any
            // attribute is applied.
            var dataValue = (DataValueInt32)item;
            base.ParseElement(parent, element, item);
            ReadAttributeInt32(element, "Value", v => dataValue.Value = v);
        }
    }
}
