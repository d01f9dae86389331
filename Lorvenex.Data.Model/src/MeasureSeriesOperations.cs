/*
 * Turns a MeasureSeries into compact XML text and back, using the default XML writers and parsers.
 * Copy chains both directions and then gives the result a new Guid.
 */
using System;
using Lorvenex.Data.Xml;
using System.Xml.Linq;

namespace Lorvenex.Data {
    public static class MeasureSeriesOperations {
        public static string MeasureSeriesAsString(MeasureSeries measureSeries) {
            if (measureSeries == null) {
                throw new ArgumentNullException("measureSeries");
            }

            var xDoc = XmlElementWriters.Default.ToXmlDocument(measureSeries);
            return xDoc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Null content returns null rather than throwing, while text that is not valid XML makes
        /// XDocument.Parse throw.
        /// </summary>
        public static MeasureSeries MeasureSeriesFromString(string content) {
            if (content == null) {
                return null;
            }

            var xDoc = XDocument.Parse(content);
            return (MeasureSeries)XmlElementParsers.Default.Load(xDoc);
        }

        public static MeasureSeries Copy(MeasureSeries source) {
            // A null source throws inside MeasureSeriesAsString. The fresh Guid keeps the copy
            // distinct from the source.
            MeasureSeries ret = MeasureSeriesFromString(MeasureSeriesAsString(source));
            ret.Guid = Guid.NewGuid();
            return ret;
        }
    }
}
