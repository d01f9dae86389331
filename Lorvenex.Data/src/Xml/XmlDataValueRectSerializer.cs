/*
 * Maps a DataValueRect to a "Rect" element with four double attributes, X, Y, Width and Height,
 * beside the shared ones. It has only the parameterless constructor, so unlike most value
 * serializers here it cannot be reused under another element name.
 */
namespace Lorvenex.Data.Xml
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;

    [Serializer]
    public class XmlDataValueRectSerializer : XmlDataValueBaseSerializer
    {
        public XmlDataValueRectSerializer()
            : base("Rect", typeof(DataValueRect))
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DataValueRect)element;
            // The four values are written with xmlOption, while reading takes none; the attribute
            // names must stay identical between this list and the one in ParseElement.
            WriteAttributeDouble(xmlElement, xmlOption, "X", dataValue.X);
            WriteAttributeDouble(xmlElement, xmlOption, "Y", dataValue.Y);
            WriteAttributeDouble(xmlElement, xmlOption, "Width", dataValue.Width);
            WriteAttributeDouble(xmlElement, xmlOption, "Height", dataValue.Height);
            return null;
        }

        public override object CreateData()
        {
            return new DataValueRect();
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // Casting before the base call makes an item of the wrong type fail before any
            // attribute is applied.
            var dataValue = (DataValueRect)item;
            base.ParseElement(parent, element, item);
            ReadAttributeDouble(element, "X", v => dataValue.X = v);
            ReadAttributeDouble(element, "Y", v => dataValue.Y = v);
            ReadAttributeDouble(element, "Width", v => dataValue.Width = v);
            ReadAttributeDouble(element, "Height", v => dataValue.Height = v);
        }
    }
}
