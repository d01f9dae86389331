/*
 * Turns a test-series XML document into a MeasureSeries. Load parses a file, or wraps an XDocument
 * already in memory, and stores it with the device family. ToMeasureSeries then reads series-wide
 * flags and limits from Settings/Setting, and builds one MeasureValue per Checkzone. Settings are
 * found by their name attribute through the inherited GetContent. The spectra and scale values of
 * each zone come from the inherited LoadScalesAndSpectrums.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Lorvenex.Data.Xml.Conversion
{
    /// <summary>
    /// Document is set only by Load, so ToMeasureSeries needs a reader created through Load.
    /// </summary>
    public class XmlDeviceTestSeriesReader : XmlDeviceWriter
    {
        #region Properties
        public XDocument Document
        {
            get;
            private set;
        }

        public DeviceFamily DeviceFamily
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// A null or empty path throws before any file access. The DTD is parsed, but with no
        /// resolver external references are not fetched, and whitespace-only text is dropped. The
        /// reader is disposed once the whole document is loaded.
        /// </summary>
        public static XmlDeviceTestSeriesReader Load(DeviceFamily family, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Parse,
                XmlResolver = null,
                IgnoreWhitespace = true
            };
            XDocument document;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                document = XDocument.Load(reader);
            }
            return Load(family, document);
        }

        /// <summary>
        /// Stores the given document reference and family as they are, with no validation beyond
        /// the null check.
        /// </summary>
        public static XmlDeviceTestSeriesReader Load(DeviceFamily family, XDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            return new XmlDeviceTestSeriesReader
            {
                Document = document,
                DeviceFamily = family
            };
        }

        /// <summary>
        /// Returns null rather than an empty series when there is no root or no
        /// Checkzones/Checkzone element. Each call builds a new series with a fresh Guid.
        /// </summary>
        public MeasureSeries ToMeasureSeries()
        {
            if (Document.Root == null)
            {
                return null;
            }
            IEnumerable<XElement> xPathElements = Document.Root.XPathSelectElements(string.Format("{0}/{1}", XmlCheckzones, XmlCheckzone));
            if (xPathElements == null || !xPathElements.Any())
            {
                return null;
            }
            MeasureSeries measureSeries = new MeasureSeries(Guid.NewGuid());
            // Load temperature value
            IList<XElement> xmlSettings = Document.Root.XPathSelectElements(string.Format("{0}/{1}", XmlSettings, XmlSetting)).ToList();
            // Lookups match the name attribute case-insensitively and give null when absent; a
            // flag counts as set only for the exact text "1".
            string temperatureControlText = GetContent(xmlSettings, "Temp Control");
            measureSeries.SetTemperatureControl("1" == temperatureControlText);

            string smcText = GetContent(xmlSettings, "SMC");
            measureSeries.SetSMC("1" == smcText);

            string tempAlarmMin = GetContent(xmlSettings, "Temp Alarm min");
            // Only the exact text "0" leaves this alarm limit unset.
            if (tempAlarmMin != "0")
            {
                measureSeries.SetTempAlarmMin(TemperatureEnum.Instance.FindValue(tempAlarmMin));
            }
            string tempAlarmMax = GetContent(xmlSettings, "Temp Alarm max");
            if (tempAlarmMax != "0")
            {
                measureSeries.SetTempAlarmMax(TemperatureEnum.Instance.FindValue(tempAlarmMax));
            }

            string fluoroLimitControlText = GetContent(xmlSettings,  XmlFluoroLimitControl);
            measureSeries.SetFluoroLimitControl("1" == fluoroLimitControlText);

            string fluoroLimitText = GetContent(xmlSettings, XmlFluoroLimit);
            if (!string.IsNullOrEmpty(fluoroLimitText))
            {
                float fluoroLimit;
                // Parsed with the invariant culture, independent of the process culture; a failed
                // parse leaves it unset.
                if (float.TryParse(fluoroLimitText, NumberStyles.Float, CultureInfo.InvariantCulture, out fluoroLimit))
                {
                    measureSeries.SetFluoroLimit(fluoroLimit); 
                }
            }

            // Zones are added in document order.
            foreach (XElement current in xPathElements)
            {
                measureSeries.Items.Add(LoadMeasureValue(current));
            }
            return measureSeries;
        }

        /// <summary>
        /// Reads the zone name, scan length and measure count from the zone's CZSettings/czSettings
        /// items, then fills spectra and scale values. int.TryParse means missing or non-integer
        /// text leaves a count unset; for example "12" sets 12 while "12.5" sets nothing.
        /// </summary>
        internal MeasureValue LoadMeasureValue(XElement zoneElement)
        {
            MeasureValue measureValue = new MeasureValue(Guid.NewGuid());
            IEnumerable<XElement> xPathElements = zoneElement.XPathSelectElements(string.Format("{0}/{1}", XmlCheckzoneSettings, XmlCheckzoneSetting));
            measureValue.Name = GetContent(xPathElements, XmlName);
            string scanLengthText = GetContent(xPathElements, "Scanlength");
            int scanlength;
            if (!string.IsNullOrEmpty(scanLengthText) && int.TryParse(scanLengthText, out scanlength))
            {
                measureValue.SetScanLength(scanlength);
            }
            string countMeasureText = GetContent(xPathElements, "Count measure");
            int countMeasure;
            if (!string.IsNullOrEmpty(countMeasureText) && int.TryParse(countMeasureText, out countMeasure))
            {
                measureValue.SetCountMeasure(countMeasure);
            }
            LoadScalesAndSpectrums(zoneElement, measureValue);
            return measureValue;
        }
    }
}
