/*
 * Serializes a StandardGroup through the collection base and adds three identity attributes: Guid,
 * ChangeGuid and Timestamp. Both directions run the base first, then handle these three in the
 * same order. With FullDocumented output, the group's Description is overwritten with a fixed
 * resource text before writing.
 */
using Lorvenex.Data.Resources;
using System.Collections;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlStandardGroupSerializer : XmlDataValueCollectionSerializer
    {
        public XmlStandardGroupSerializer() : base("StandardGroup", typeof(StandardGroup))
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var standardGroupData = (StandardGroup)element;

            if (formatOption == FormatOption.FullDocumented)
            {
                // This changes the group object itself, not just the XML, and the text is the same
                // for every group.
                standardGroupData.Description = SerializerDescriptions.StandardGroup_Description;
            }

            var result = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            // Written after the base call, whose returned child list is passed through unchanged.
            WriteAttributeGuid(xmlElement, "Guid", standardGroupData.Guid);
            WriteAttributeGuid(xmlElement, "ChangeGuid", standardGroupData.ChangeGuid);
            WriteAttributeDateTimeOffset(xmlElement, "Timestamp", standardGroupData.Timestamp);

            return result;
        }

        public override object CreateData()
        {
             return new StandardGroup();
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var standardGroup = (StandardGroup)item;

            base.ParseElement(parent, element, item);

            ReadAttributeGuid(element, "Guid", v => standardGroup.Guid = v);
            ReadAttributeGuid(element, "ChangeGuid", v => standardGroup.ChangeGuid = v);
            ReadAttributeDateTimeOffset(element, "Timestamp", v => standardGroup.Timestamp = v);
        }
    }
}
