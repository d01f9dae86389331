/*
 * Serializes CheckZoneSettings as a "CheckZoneSettings" element. The base collection serializer
 * runs first, then the Guid, Position and ToleranceGroupId attributes are written or read under
 * the same names.
 */
using System.Collections;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml {
    [Serializer]
    public class XmlCheckZoneSettingsSerializer : XmlDataValueCollectionSerializer {
        public XmlCheckZoneSettingsSerializer() : base("CheckZoneSettings", typeof(CheckZoneSettings)) {
        }

        /// <summary>
        /// The base result is captured before the attributes are written and returned unchanged, so
        /// any child items from the base are kept.
        /// </summary>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption) {
            var result = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            var settings = (CheckZoneSettings)element;
            WriteAttributeGuid(xmlElement, "Guid", settings.Guid);
            WriteAttributeInt32(xmlElement, "Position", settings.Position);
            WriteAttributeGuid(xmlElement, "ToleranceGroupId", settings.ToleranceGroupId);
            return result;
        }

        public override object CreateData() {
            return new CheckZoneSettings();
        }

        public override void ParseElement(object parent, XElement element, object item) {
            var settings = (CheckZoneSettings)item;
            base.ParseElement(parent, element, item);
            ReadAttributeGuid(element, "Guid", v => settings.Guid = v);
            ReadAttributeInt32(element, "Position", v => settings.Position = v);
            ReadAttributeGuid(element, "ToleranceGroupId", v => settings.ToleranceGroupId = v);
        }
    }
}
