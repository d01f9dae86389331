/*
 * Binds the "Settings" element to Settings through the collection serializer. CreateData returns a
 * new empty instance for parsing to fill.
 */
namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlSettingsSerializer : XmlDataValueCollectionSerializer
    {
        public XmlSettingsSerializer() : base("Settings", typeof(Settings))
        {
        }

        public override object CreateData()
        {
            return new Settings();
        }
    }
}
