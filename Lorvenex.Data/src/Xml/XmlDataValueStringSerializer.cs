namespace Lorvenex.Data.Xml
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// Element "String" maps to DataValueString; long text is written as element content rather
    /// than as an attribute.
    /// </summary>
    [Serializer]
    public class XmlDataValueStringSerializer : XmlDataValueBaseSerializer
    {
        /// <summary>
        /// Subclasses can clear this so that text is always written as an attribute, whatever its
        /// length.
        /// </summary>
        protected bool checkBufferSize = true;

        public XmlDataValueStringSerializer()
            : base("String", typeof(DataValueString))
        {
        }

        protected XmlDataValueStringSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DataValueString)element;

            // Since a device cannot receive large data at once, the send provides only smaller
            // buffers. With large blobs this can end up in multiple packets. To make things easier,
            // we check the string beforehand, if it is too big. If so, we don't use an attribute,
            // but rather stores it as sub element value.
            if (this.checkBufferSize && dataValue.Value != null && dataValue.Value.Length > 40)
            {
                WriteElementValue(xmlElement, dataValue.Value);
            }
            else
            {
                WriteAttributeString(xmlElement, "Value", dataValue.Value);
            }

            return null;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var dataValue = (DataValueString)item;
            base.ParseElement(parent, element, item);
            // Accepts either form, so it reads files written whichever way the length check went.
            ReadAttributeOrElementValueString(element, "Value", v => dataValue.Value = v);
        }

        public override object CreateData()
        {
            return new DataValueString();
        }
    }
}
