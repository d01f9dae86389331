/*
 * Serializes a ValueToleranceGroup through the collection base and adds one Guid attribute,
 * GroupId. Both directions run the base first and then handle GroupId. The base's returned
 * children are passed through unchanged.
 */
namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlValueToleranceGroupSerializer : XmlDataValueCollectionSerializer
    {
        public XmlValueToleranceGroupSerializer() : base("ValueToleranceGroup", typeof(ValueToleranceGroup))
        {
        }

        public override System.Collections.IEnumerable WriteElement(System.Xml.Linq.XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var result = base.WriteElement(xmlElement, element, xmlOption, formatOption);

            var dataValue = (ValueToleranceGroup)element;

            WriteAttributeGuid(xmlElement, "GroupId", dataValue.GroupId);

            return result;
        }

        public override object CreateData()
        {
            return new ValueToleranceGroup();
        }

        public override void ParseElement(object parent, System.Xml.Linq.XElement element, object item)
        {
            var group = (ValueToleranceGroup)item;

            base.ParseElement(parent, element, item);

            // GroupId is the last value set during parsing, after all base handling has finished.
            ReadAttributeGuid(element, "GroupId", v => group.GroupId = v);
        }
    }
}
