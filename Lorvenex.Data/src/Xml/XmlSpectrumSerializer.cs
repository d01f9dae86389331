/*
 * Serializes a Spectrum through the float-collection base and adds integer StartValue and
 * Resolution attributes. With the default format option, float child values returned by the base
 * are packed into one semicolon-separated Values attribute and dropped from the returned children.
 * Other format options keep them as children. Parsing reads the same attributes, and any Values
 * text is appended to the spectrum after the base has parsed.
 */
using Lorvenex.Data.Resources;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Lorvenex.Data.Xml
{
    [Serializer]
    public class XmlSpectrumSerializer : XmlFloatCollectionSerializer
    {
        public XmlSpectrumSerializer() : base("Spectrum", typeof(Spectrum))
        {
        }

        public override System.Collections.IEnumerable WriteElement(XElement xmlElement, object element, XmlOption xmlOption, FormatOption formatOption)
        {
            var spectrumData = (Spectrum)element;

            if (formatOption == FormatOption.FullDocumented)
            {
                // A negative Id uses a fixed key suffix instead of the number.
                spectrumData.Description = SerializerDescriptions.ResourceManager.GetString("Spectrum_Description_" + (spectrumData.Id < 0 ? "M15" : spectrumData.Id.ToString()));
            }

            // Materialized once so the base sequence is not enumerated again by the filtering
            // below.
            var values = base.WriteElement(xmlElement, element, xmlOption, formatOption)
                .Cast<object>()
                .ToList();

            WriteAttributeInt32(xmlElement, "StartValue", spectrumData.StartValue);
            WriteAttributeInt32(xmlElement, "Resolution", spectrumData.Resolution);

            if(formatOption == default(FormatOption))
            {
                var floatValues = values
                    .OfType<DataValueFloat>()
                    .ToList();

                // XmlConvert formats independently of culture. Example: values 1.5 and 2 give
                // "1.5;2".
                WriteAttributeString(xmlElement, "Values", string.Join(";", floatValues.Select(f => XmlConvert.ToString(f.Value))));

                // Only the packed float values are removed; any other child objects are still
                // returned for writing.
                return values.Except(floatValues);
            }

            return values;
        }

        public override object CreateData()
        {
            return new Spectrum();
        }

        public override void ParseElement(object parent, XElement element, object item)
        {
            var spectrum = (Spectrum)item;

            base.ParseElement(parent, element, item);

            ReadAttributeInt32(element, "StartValue", v => spectrum.StartValue = v);
            ReadAttributeInt32(element, "Resolution", v => spectrum.Resolution = v);
            ReadAttributeString(element, "Values", v => LoadValuesAttribute(spectrum, v));
        }

        /// <summary>
        /// Empty entries are skipped, since XmlConvert.ToSingle rejects them with a
        /// FormatException; an empty attribute adds no values.
        /// </summary>
        private void LoadValuesAttribute(Spectrum spectrum, string content)
        {
            // Entries are converted lazily and added one at a time. A malformed entry therefore
            // throws only after the entries before it have been added.
            var values = content.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).Select(f => XmlConvert.ToSingle(f));
            foreach (var value in values)
            {
                spectrum.AddValue(value);
            }
        }
    }
}
