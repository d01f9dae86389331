/*
 * Maps AppearanceFileInformation to and from an "AppearanceFileInformation" XML element. Its
 * scalar fields are attributes, and the base collection serializer handles the rest. On write and
 * on parse, the base runs first and the attributes follow. WriteChildren can turn off the child
 * results from the base write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml {
    [Serializer]
    public class XmlAppearanceFileInformationSerializer : XmlDataValueCollectionSerializer {
        public XmlAppearanceFileInformationSerializer()
            : base("AppearanceFileInformation", typeof(AppearanceFileInformation)) {
            // Defaults to true, so child results from the base are passed on unless a caller turns
            // this off.
            WriteChildren = true;
        }

        /// <summary>
        /// When false, WriteElement still calls the base and writes all attributes, but returns
        /// null instead of the base result.
        /// </summary>
        public bool WriteChildren { get; set; }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
            var xmlInfo = (AppearanceFileInformation)element;
            var result = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            WriteAttributeGuid(xmlElement, "Guid", xmlInfo.Guid);
            WriteAttributeInt32(xmlElement, "Size", xmlInfo.Size);
            WriteAttributeInt32(xmlElement, "Width", xmlInfo.Width);
            WriteAttributeInt32(xmlElement, "Height", xmlInfo.Height);
            WriteAttributeFloat(xmlElement, xmlOption, "CameraFactor", xmlInfo.CameraFactor);
            WriteAttributeFloat(xmlElement, xmlOption, "Min", xmlInfo.Min);
            WriteAttributeFloat(xmlElement, xmlOption, "Max", xmlInfo.Max);
            // The attribute is spelled "TimeStamp" in both write and parse, so the two sides match
            // even though the property is Timestamp.
            WriteAttributeDateTimeOffset(xmlElement, "TimeStamp", xmlInfo.Timestamp);

            return WriteChildren ? result : null;
        }

        public override object CreateData() {
            return new AppearanceFileInformation();
        }

        public override void ParseElement(object parent, XElement element, object item) {
            var xmlInfo = (AppearanceFileInformation)item;
            base.ParseElement(parent, element, item);

            ReadAttributeGuid(element, "Guid", v => xmlInfo.Guid = v);
            ReadAttributeInt32(element, "Size", v => xmlInfo.Size = v);
            ReadAttributeInt32(element, "Width", v => xmlInfo.Width = v);
            ReadAttributeInt32(element, "Height", v => xmlInfo.Height = v);
            ReadAttributeFloat(element, "CameraFactor", v => xmlInfo.CameraFactor = v);
            ReadAttributeFloat(element, "Min", v => xmlInfo.Min = v);
            ReadAttributeFloat(element, "Max", v => xmlInfo.Max = v);
            ReadAttributeDateTimeOffset(element, "TimeStamp", v => xmlInfo.Timestamp = v);
        }
    }
}
