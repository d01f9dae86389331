/*
 * Serializes a StandardGroupCollection as a top-level "StandardGroups" element through the
 * collection base, marked for serializer versions 1 and 2. Its only addition is a version
 * attribute. The attribute is written after the base output and read before the base parses the
 * element.
 */
using System.Collections;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    [SerializerVersion(1)]
    [SerializerVersion(2)]
    public class XmlStandardGroupCollectionSerializer : XmlDataValueCollectionSerializer
    {
        public XmlStandardGroupCollectionSerializer() : base("StandardGroups", typeof(StandardGroupCollection))
        {
        }

        public override bool IsTopLevelParser => true;

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var result = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var coll = (StandardGroupCollection)element;
            WriteAttributeVersion(xmlElement, coll.Version);

            return result;
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var sgc = (StandardGroupCollection)item;

            // Reading the version first means the collection's Version is already set while the
            // base parse runs.
            ReadAttributeVersion(element, v => sgc.Version = v);
            
            base.ParseElement(parent, element, item);
        }

        public override object CreateData()
        {
            return new StandardGroupCollection();
        }
    }
}
