/*
 * Binds the "SourceGuids" element to SourceGuids through the shared collection serializer.
 * CreateData supplies a new empty instance.
 */
namespace Lorvenex.Data.Xml
{
    using Lorvenex.Internal;

    [Serializer]
    public class XmlSourceGuidsSerializer : XmlDataValueCollectionSerializer
    {
        public XmlSourceGuidsSerializer()
        : base("SourceGuids", typeof(SourceGuids))
        {
        }

        public override object CreateData()
        {
            return new SourceGuids();
        }
    }
}
