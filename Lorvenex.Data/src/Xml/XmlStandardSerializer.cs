/*
 * Serializes a Standard as a top-level "Standard" element through the collection base, marked for
 * serializer version 1. It adds Guid, ChangeGuid, Timestamp and version attributes. Writing adds
 * them after the base output. Parsing reads them before the base parse, so the object already
 * carries its identity and version during that step. With FullDocumented output, the Description
 * is overwritten with a fixed resource text.
 */
using Lorvenex.Data.Resources;
using System;
using System.Collections;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    [SerializerVersion(1)]
    public class XmlStandardSerializer : XmlDataValueCollectionSerializer
    {
        public XmlStandardSerializer() : base("Standard", typeof(Standard))
        {
        }

        public override bool IsTopLevelParser => true;

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var standardData = (Standard)element;

            if (formatOption == FormatOption.FullDocumented)
            {
                standardData.Description = SerializerDescriptions.Standard_Description;
            }

            var result = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            WriteAttributeGuid(xmlElement, "Guid", standardData.Guid);
            WriteAttributeGuid(xmlElement, "ChangeGuid", standardData.ChangeGuid);
            WriteAttributeDateTimeOffset(xmlElement, "Timestamp", standardData.Timestamp);
            WriteAttributeVersion(xmlElement, standardData.Version);
            
            return result;
        }

        public override object CreateData()
        {
            // Starts at version 1.0; the attribute reads in ParseElement then set version and Guid
            // from the element.
            return new Standard(new Version(1, 0), Guid.Empty);
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var standard = (Standard)item;

            // Unlike the StandardGroup serializer, these attributes are read before
            // base.ParseElement rather than after it.
            ReadAttributeGuid(element, "Guid", v => standard.Guid = v);
            ReadAttributeGuid(element, "ChangeGuid", v => standard.ChangeGuid = v);
            ReadAttributeDateTimeOffset(element, "Timestamp", v => standard.Timestamp = v);
            ReadAttributeVersion(element, v => standard.Version = v);

            base.ParseElement(parent, element, item);
        }
    }
}
