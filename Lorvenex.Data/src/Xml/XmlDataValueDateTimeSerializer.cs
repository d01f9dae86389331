/*
 * Maps a DataValueDateTime to a "DateTime" element, storing its Value through the DateTimeOffset
 * attribute helpers next to the shared Id, Name and Description attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Lorvenex.Internal;

namespace Lorvenex.Data.Xml
{
	[Serializer]
    public class XmlDataValueDateTimeSerializer : XmlDataValueBaseSerializer
    {
        public XmlDataValueDateTimeSerializer()
            : base("DateTime", typeof(DataValueDateTime))
        {
        }

		protected XmlDataValueDateTimeSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }

		public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DataValueDateTime)element;
            // The same pair of DateTimeOffset helpers is used here and in ParseElement, so
            // changing how Value is stored means changing both.
            WriteAttributeDateTimeOffset(xmlElement, "Value", dataValue.Value);
            return null;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // Casting before the base call makes an item of the wrong type fail before any
            // attribute is applied.
            var dataValue = (DataValueDateTime)item;
            base.ParseElement(parent, element, item);
            ReadAttributeDateTimeOffset(element, "Value", v =>  dataValue.Value = v);
        }

        public override object CreateData()
        {
            return new DataValueDateTime();
        }
    }
}
