/*
 * Maps DeviceFamilySettings to a "DeviceFamilySettings" element. The inherited collection handling
 * covers Id, Name, Description and the child values, and this class adds Enabled, FamilyId and the
 * AdditionalFamilies list of guids.
 */
namespace Lorvenex.Data.Xml
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Linq;

    [Serializer]
    public class XmlDeviceFamilySettingsSerializer : XmlDataValueCollectionSerializer
    {
        public XmlDeviceFamilySettingsSerializer()
            : base("DeviceFamilySettings", typeof(DeviceFamilySettings))
        {
        }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            // The base result is the list of collection items and is returned unchanged; returning
            // anything else would change the child values handed back to the caller.
            IEnumerable result = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var dataValue = (DeviceFamilySettings)element;
            WriteAttributeBool(xmlElement, "Enabled", dataValue.IsEnabled);
            WriteAttributeGuid(xmlElement, "FamilyId", dataValue.FamilyId);
            WriteAttributeGuids(xmlElement, "AdditionalFamilies", dataValue.AdditionalFamilies);
            return result;
        }

        public override object CreateData()
        {
            return new DeviceFamilySettings();
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            // Casting before the base call makes an item of the wrong type fail before any
            // attribute is applied.
            var deviceSettings = (DeviceFamilySettings)item;
            base.ParseElement(parent, element, item);
            ReadAttributeGuid(element, "FamilyId", v => deviceSettings.FamilyId = v);
            ReadAttributeBool(element, "Enabled", v => deviceSettings.IsEnabled = v);
            // AdditionalFamilies is replaced by the list the reader passes, not merged with the
            // existing value.
            this.ReadAttributeGuids(element, "AdditionalFamilies", v => deviceSettings.AdditionalFamilies = v);
        }
    }
}
