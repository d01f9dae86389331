/*
 * Reads and writes a LayerSetting as an XML element named "LayerSetting". WriteElement has the
 * base class write first, then adds ColorName, Vendor, Code and Velocity as attributes, and adds
 * Scale only when it has a value. ParseElement runs the base parse first and then reads the same
 * five attributes back onto the LayerSetting it is given.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    /// <summary>
    /// Layer Setting Serializer
    /// </summary>
    [Serializer]
    public class XmlLayerSettingSerializer: XmlDataValueCollectionSerializer
    {
        /// <summary>
        /// Layer Setting Serializer
        /// </summary>
        public XmlLayerSettingSerializer() : base("LayerSetting", typeof(LayerSetting))
        {

        }

        /// <summary>
        /// 작성
        /// </summary>
        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var layerSetting = (LayerSetting)element;
            // With full documentation an empty Description gets a note for the base write, and the
            // object's own value is put back afterwards.
            var description = layerSetting.Description;
            if (formatOption == FormatOption.FullDocumented && string.IsNullOrEmpty(description))
                layerSetting.Description = "Layer Setting";

            var baseElement = base.WriteElement(xmlElement, element, xmlOption, formatOption);
            layerSetting.Description = description;

            WriteAttributeString(xmlElement, "ColorName", layerSetting.ColorName);
            WriteAttributeString(xmlElement, "Vendor", layerSetting.Vendor);
            WriteAttributeString(xmlElement, "Code", layerSetting.Code);
            WriteAttributeFloat(xmlElement, xmlOption, "Velocity", layerSetting.Velocity);

            // A null Scale writes no Scale attribute at all, unlike Velocity, which is a
            // non-nullable float and is always written.
            if (layerSetting.Scale != null)
                WriteAttributeInt32(xmlElement, "Scale", layerSetting.Scale.Value);

            return baseElement;
        }

        /// <summary>
        /// 생성
        /// </summary>
        public override object CreateData()
        {
            // The new LayerSetting starts with Scale null and Velocity zero, since its constructor
            // sets nothing.
            return new LayerSetting();
        }

        /// <summary>
        /// 요소 파싱
        /// </summary>
        public override void ParseElement(object parent, XElement element, object item)
        {
            var layerSetting = (LayerSetting)item;
            // The base parse runs before the layer attributes are read, so their setters run after
            // whatever the base applies.
            base.ParseElement(parent, element, item);

            // These attribute names match the ones written in WriteElement, so an element written
            // here can be read back by this method.
            ReadAttributeString(element, "ColorName", v => layerSetting.ColorName = v);
            ReadAttributeString(element, "Vendor", v => layerSetting.Vendor = v);
            ReadAttributeString(element, "Code", v => layerSetting.Code = v);
            ReadAttributeFloat(element, "Velocity", v => layerSetting.Velocity = v);
            ReadAttributeInt32(element, "Scale", v => layerSetting.Scale = v);
        }
    }
}
