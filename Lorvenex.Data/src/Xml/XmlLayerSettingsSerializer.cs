using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Serializes a LayerSettings collection under the element name "LayerSettings" and adds no
    /// attributes of its own.
    /// </summary>
    [Serializer]
    public class XmlLayerSettingsSerializer: XmlDataValueCollectionSerializer
    {
        public XmlLayerSettingsSerializer(): base("LayerSettings", typeof(LayerSettings))
        {

        }

        /// <summary>
        /// 작성
        /// </summary>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var layerSettings = (LayerSettings)element;
            // With full documentation an empty Description gets a note for the base write, and the
            // collection's own value is put back afterwards.
            var description = layerSettings.Description;
            if (formatOption == FormatOption.FullDocumented && string.IsNullOrEmpty(description))
                layerSettings.Description = "Layer Settings";

            var baseElement = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            layerSettings.Description = description;
            return baseElement;
        }

        /// <summary>
        /// 생성
        /// </summary>
        public override object CreateData()
        {
            return new LayerSettings();
        }

        /// <summary>
        /// Nothing is read beyond what the base parse handles, so all stored values come from the
        /// base collection.
        /// </summary>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var layerSettings = (LayerSettings)item;
            base.ParseElement(parent, element, item);

        }
    }
}
