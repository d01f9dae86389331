/*
 * Maps DataValueCollection to a "DataValueCollection" element whose children may be any
 * DataValueBase; the protected constructor lets the device settings serializers reuse it under
 * their own element name.
 */
namespace Lorvenex.Data.Xml
{
    using Lorvenex.Internal;

    [Serializer]
    public class XmlDataValueCollectionSerializer : XmlDataValueCollectionBaseSerializer<DataValueBase>
    {
        public XmlDataValueCollectionSerializer()
            : base("DataValueCollection", typeof(DataValueCollection))
        {
        }

        protected XmlDataValueCollectionSerializer(string elementName, System.Type elementType)
            : base(elementName, elementType)
        {
        }


        public override object CreateData()
        {
            return new DataValueCollection();
        }
    }
}
