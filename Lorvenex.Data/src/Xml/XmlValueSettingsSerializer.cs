/*
 * Binds the "ValueSettings" element to ValueSettings through the collection serializer. CreateData
 * returns a new empty instance.
 */
namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlValueSettingsSerializer : XmlDataValueCollectionSerializer
    {
        public XmlValueSettingsSerializer()
        : base("ValueSettings", typeof(ValueSettings))
        {
        }

        public override object CreateData()
        {
            return new ValueSettings();
        }
    }
}
