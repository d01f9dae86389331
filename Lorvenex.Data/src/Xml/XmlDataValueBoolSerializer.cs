/*
 * Maps a DataValueBool to a "Bool" element by adding a Value attribute to the shared Id, Name and
 * Description handling of the base serializer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlDataValueBoolSerializer : XmlDataValueBaseSerializer
    {
        public XmlDataValueBoolSerializer()
            : base("Bool", typeof(DataValueBool))
        {
        }

        /// <summary>
        /// Lets another element name and value type reuse the Bool mapping; the type must still
        /// cast to DataValueBool, since both overrides cast to it.
        /// </summary>
        public XmlDataValueBoolSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DataValueBool)element;
            WriteAttributeBool(xmlElement, "Value", dataValue.Value);
            return null;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // The cast comes before the base call, so an item of the wrong type fails with
            // InvalidCastException before any attribute is copied onto it.
            var dataValue = (DataValueBool)item;
            base.ParseElement(parent, element, item);
            ReadAttributeBool(element, "Value", v => dataValue.Value = v);
        }

        public override object CreateData()
        {
            return new DataValueBool();
        }
    }
}
