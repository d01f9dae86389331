/*
 * Binds the "StandardData" element to StandardData through the collection serializer. CreateData
 * supplies a new empty instance.
 */
namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlStandardDataSerializer : XmlDataValueCollectionSerializer
    {
        public XmlStandardDataSerializer()
        : base("StandardData", typeof(StandardData))
        {
        }

        public override object CreateData()
        {
            return new StandardData();
        }
    }
}
