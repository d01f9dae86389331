/*
 * Maps a DataValueGuid to a "Guid" element with a Value attribute beside the shared Id, Name and
 * Description attributes.
 */
namespace Lorvenex.Data.Xml
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;

    [Serializer]
    public class XmlDataValueGuidSerializer : XmlDataValueBaseSerializer
    {
        public XmlDataValueGuidSerializer()
            : base("Guid", typeof(DataValueGuid))
        {
        }

        /// <summary>
        /// This constructor is public, so the Guid mapping can be built with any element name and
        /// any type that casts to DataValueGuid.
        /// </summary>
        public XmlDataValueGuidSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var dataValue = (DataValueGuid)element;
            WriteAttributeGuid(xmlElement, "Value", dataValue.Value);
            return null;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // Casting before the base call makes an item of the wrong type fail before any
            // attribute is applied.
            var dataValue = (DataValueGuid) item;
            base.ParseElement(parent, element, item);
            ReadAttributeGuid(element, "Value", v => dataValue.Value = v);
        }

        public override object CreateData()
        {
            return new DataValueGuid();
        }
    }
}
