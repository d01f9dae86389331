/*
 * Maps DeviceSettings to a "DeviceSettings" element. The inherited collection handling covers Id,
 * Name, Description and the child values, and this class adds Enabled and DeviceId.
 */
namespace Lorvenex.Data.Xml
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;

    [Serializer]
    public class XmlDeviceSettingsSerializer : XmlDataValueCollectionSerializer
    {
        public XmlDeviceSettingsSerializer()
            : base("DeviceSettings", typeof(DeviceSettings))
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            // The base result is the list of collection items and is returned unchanged, so the
            // child values still reach the caller.
            IEnumerable result = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DeviceSettings)element;
            WriteAttributeBool(xmlElement, "Enabled", dataValue.IsEnabled);
            WriteAttributeGuid(xmlElement, "DeviceId", dataValue.DeviceId);
            return result;
        }

        public override object CreateData()
        {
            return new DeviceSettings();
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // Casting before the base call makes an item of the wrong type fail before any
            // attribute is applied.
            var deviceSettings = (DeviceSettings)item;
            base.ParseElement(parent, element, item);
            ReadAttributeGuid(element, "DeviceId", v => deviceSettings.DeviceId = v);
            ReadAttributeBool(element, "Enabled", v => deviceSettings.IsEnabled = v);
        }
    }
}
