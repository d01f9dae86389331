/*
 * Maps a ScaleTolerance to and from XML attributes, on top of the shared data-value handling in
 * the base serializer. Writing and parsing both call the base first. They then handle five float
 * limits, the symmetry flag, an optional mode and a factor, in the same order. The mode is stored
 * as text through a pair of ConvertMode overloads that invert each other for the four named modes.
 * With FullDocumented output, the object's Description is replaced by a resource text keyed on its
 * Id before the base write.
 */
using Lorvenex.Data.Resources;
using System.Collections;
using System.Xml;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlScaleToleranceSerializer : XmlDataValueBaseSerializer
    {
        public XmlScaleToleranceSerializer()
        : base("ScaleTolerance", typeof(ScaleTolerance))
        { }

        public override IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var dataValue = (ScaleTolerance)element;

            if (formatOption == FormatOption.FullDocumented)
            {
                // This assigns to the tolerance object itself, so the new Description stays on it
                // after serialization. Example: Id 3 looks up "ScaleTolerance_Description_3".
                dataValue.Description = SerializerDescriptions.ResourceManager.GetString("ScaleTolerance_Description_" + dataValue.Id);
            }

            base.WriteElement(xmlElement, element, xmlOption, formatOption);

            WriteAttributeFloat(xmlElement, xmlOption, "MaxFailed", dataValue.MaxFailed);
            WriteAttributeFloat(xmlElement, xmlOption, "MaxWarning", dataValue.MaxWarning);
            WriteAttributeFloat(xmlElement, xmlOption, "Target", dataValue.Target);
            WriteAttributeFloat(xmlElement, xmlOption, "MinWarning", dataValue.MinWarning);
            WriteAttributeFloat(xmlElement, xmlOption, "MinFailed", dataValue.MinFailed);
            WriteAttributeBool(xmlElement, "IsSymmetric", dataValue.IsSymmetric);
            // An unset Mode is omitted entirely rather than written as a default.
            if (dataValue.Mode.HasValue)
            {
                WriteAttributeString(xmlElement, "Mode", ConvertMode(dataValue.Mode.Value));
            }
            WriteAttributeFloat(xmlElement, xmlOption, "Factor", dataValue.Factor);
            
            // The base call's return value is not passed on; null is returned.
            return null;
        }

        public override object CreateData()
        {
            return new ScaleTolerance();
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var dataValue = (ScaleTolerance)item;

            // Base attributes are read first, then each named attribute is copied onto the
            // tolerance through its setter callback.
            base.ParseElement(parent, element, item);

            ReadAttributeFloat(element, "MaxFailed", v => dataValue.MaxFailed = v);
            ReadAttributeFloat(element, "MaxWarning", v => dataValue.MaxWarning = v);
            ReadAttributeFloat(element, "Target", v => dataValue.Target = v);
            ReadAttributeFloat(element, "MinWarning", v => dataValue.MinWarning = v);
            ReadAttributeFloat(element, "MinFailed", v => dataValue.MinFailed = v);
            ReadAttributeBool(element, "IsSymmetric", v => dataValue.IsSymmetric = v);
            // The text goes through ConvertMode(string), so unrecognized text becomes Absolute
            // rather than failing the parse.
            ReadAttributeString(element, "Mode", v => dataValue.Mode = ConvertMode(v));
            ReadAttributeFloat(element, "Factor", v => dataValue.Factor = v);
        }

        /// <summary>
        /// Compares against the same strings the writer emits, so both directions stay in step. Other
        /// modes are read by their enum name; any unknown text, including an empty attribute, reads
        /// as Absolute.
        /// </summary>
        private ScaleToleranceMode ConvertMode(string mode)
        {
            if (mode == ConvertMode(ScaleToleranceMode.Absolute))
            {
                return ScaleToleranceMode.Absolute;
            }
            else if (mode == ConvertMode(ScaleToleranceMode.Percental))
            {
                return ScaleToleranceMode.Percental;
            }
            else if (mode == ConvertMode(ScaleToleranceMode.Relative))
            {
                return ScaleToleranceMode.Relative;
            }
            else if (mode == ConvertMode(ScaleToleranceMode.PercentalRelative))
            {
                return ScaleToleranceMode.PercentalRelative;
            }
            else
            {
                // Enum.TryParse is case-sensitive here and also accepts numeric text. Example:
                // "relative" matches no branch and fails TryParse, giving Absolute. "2" yields the
                // enum value 2 even if no member is defined for it.
                return System.Enum.TryParse(mode, out ScaleToleranceMode other) ? other : ScaleToleranceMode.Absolute;
            }
        }
        /// <summary>
        /// Unlisted enum values are written by their enum name.
        /// </summary>
        private string ConvertMode(ScaleToleranceMode mode)
        {
            // The four explicit texts equal the members' names, so for these the output also
            // equals ToString.
            switch (mode)
            {
                case ScaleToleranceMode.Absolute:
                    return "Absolute";
                case ScaleToleranceMode.Relative:
                    return "Relative";
                case ScaleToleranceMode.Percental:
                    return "Percental";
                case ScaleToleranceMode.PercentalRelative:
                    return "PercentalRelative";
                default:
                    return mode.ToString();
            }
        }
    }
}
