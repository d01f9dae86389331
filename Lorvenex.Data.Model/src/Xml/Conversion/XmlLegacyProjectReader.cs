/*
 * Reads legacy analysis project XML into a Project model. Load wraps a file or XDocument in a
 * reader; ToProject then reads the AnalysisProject root, checks the major version, turns each
 * project setting into a typed setting and builds one MeasureSeriesGroup per standard container.
 * Each group gets its standard, with version-specific conversions applied to the standard data for
 * older files, plus one MeasureSeries per header, whose zones become MeasureValues. Every project,
 * series and value gets a fresh Guid, so loading the same file twice yields different ids.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.Xml.XPath;
using Lorvenex.Data.Math;
using System.Xml;

namespace Lorvenex.Data.Xml.Conversion
{
    public class XmlLegacyProjectReader : XmlDeviceWriter
    {
        protected const string XmlAnalysisProject = "AnalysisProject";
        protected const string XmlVersion = "Version";

        /// <summary>
        /// Major versions 0 to 3 are accepted; CheckVersion compares only the major part.
        /// </summary>
        private static int MaxCompatibleVersion = 3;
        private static int MinCompatibleVersion = 0;

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <value>The document.</value>
        public XDocument Document
        {
            get; private set;
        }

        /// <summary>
        /// Loads the specified file name.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns></returns>
        public static XmlLegacyProjectReader Load(string fileName)
        {
            // Empty names are also rejected with ArgumentNullException; otherwise XDocument.Load
            // reads the file, and its parse errors propagate.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            return Load(XDocument.Load(fileName));
        }

        /// <summary>
        /// Loads the specified document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        public static XmlLegacyProjectReader Load(XDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // Parsing is deferred until ToProject; Load only checks for null.
            return new XmlLegacyProjectReader() { Document = document };
        }

        /// <summary>
        /// Converts to a project.
        /// </summary>
        /// <returns></returns>
        public Project ToProject()
        {
            // The path is relative to the document node, so it matches only a root element named
            // AnalysisProject.
            var analysisProjectXml = Document.XPathSelectElement(XmlAnalysisProject);

            if (analysisProjectXml == null) { throw new InvalidOperationException("Invalid document format."); }

            var model = new Project(Guid.NewGuid());

            // Legacy projects are always given this fixed device family; the same family is passed
            // to the standard reader.
            model.DeviceFamilyId = DeviceFamily.BYKmacFamily.Id;

            // Check version
            var version = new Version(analysisProjectXml.Attribute(XName.Get(XmlVersion)).Value);
            // The attribute parsed just above must have at least two parts: new Version throws on
            // "3" but accepts "3.0"; majors above 3 then throw InvalidDataException.
            CheckVersion(version);

            foreach (var projectSetting in analysisProjectXml.XPathSelectElements(string.Format("{0}/{1}", XmlSettings, XmlSetting)))
            {
                string value = projectSetting.Value;

                // to figure out the type it would be nice if the setting itself had any sort of type information
                int intSettingValue;

                // Types are tried in the order int, float, exact "true"/"false", then raw string:
                // "12" becomes int 12, "1.5" a float, and "True" stays a string because the
                // comparison is case-sensitive.
                if (int.TryParse(value, out intSettingValue))
                {
                    model.Settings.SetSetting(projectSetting.Attribute(Xmlname).Value, intSettingValue);
                }
                else
                {
                    float floatSettingValue;

                    // The current culture decides the decimal separator, so "1.5" only parses as a
                    // float where '.' is that separator; otherwise it falls through and is kept as
                    // a string.
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out floatSettingValue))
                    {
                        model.Settings.SetSetting(projectSetting.Attribute(Xmlname).Value, floatSettingValue);
                    }
                    else if (value == "true")
                    {
                        model.Settings.SetSetting(projectSetting.Attribute(Xmlname).Value, true);
                    }
                    else if (value == "false")
                    {
                        model.Settings.SetSetting(projectSetting.Attribute(Xmlname).Value, false);
                    }
                    else
                    {
                        model.Settings.SetSetting(projectSetting.Attribute(Xmlname).Value, value);
                    }
                }
            }

            // parse the measure series groups
            foreach (var standardContainer in analysisProjectXml.XPathSelectElements(string.Format("{0}/{1}", "StandardContainers", "StandardContainer")))
            {
                // Containers are added in document order, one group each.
                model.Items.Add(LoadMeasureSeriesGroups(standardContainer, version));
            }

            return model;
        }

        private void CheckVersion(Version version)
        {
            if (version.Major > XmlLegacyProjectReader.MaxCompatibleVersion)
            {
                throw new InvalidDataException(Lorvenex.Properties.Resources.ProjectVersionTooNew);
            }

            if (version.Major < XmlLegacyProjectReader.MinCompatibleVersion)
            {
                throw new InvalidDataException(Lorvenex.Properties.Resources.ProjectVersionTooOld);
            }
        }

        private MeasureSeriesGroup LoadMeasureSeriesGroups(XElement standardContainer, Version version)
        {
            var measureSeriesGroup = new MeasureSeriesGroup();

            var standardReader = XmlDeviceStandardReader.Load(DeviceFamily.BYKmacFamily, standardContainer, false);
            var standardData = standardReader.ToStructPossiblyEmpty();
            // When ToStructPossiblyEmpty yields no value, the group is built without a standard
            // but still receives its measure series.
            if (standardData.HasValue)
            {
                var data = standardData.Value;
                // Majors 0 and 1 get only the first conversion, 2 gets both in this order, and 3
                // gets only the second.
                if (version.Major == 2 || version.Major == 1 || version.Major == 0) ConvertFromVersion012(data);
                if (version.Major == 3 || version.Major == 2) ConvertFromVersion3_0(data);

                var measuredValues = standardReader.ToMeasureValues();

                var standardModel = BYKmacConversion.ConvertStandard(ref data,
                    measuredValues, standardReader.GetSFactorSource());

                // Only the first setting whose first attribute equals XmlForceCompensated counts;
                // values other than TrueValue and FalseValue leave the default tolerance group
                // unchanged.
                var forceCompensatedNode = standardContainer.XPathSelectElements(string.Format("{0}/{1}/{2}", XmlStandard, XmlSettings, XmlSetting))
                    .FirstOrDefault(e => e.FirstAttribute.Value == XmlForceCompensated);
                if (forceCompensatedNode != null)
                {
                    if (forceCompensatedNode.Value == TrueValue)
                    {
                        standardModel.ValueSettings.DefaultToleranceGroup.Data.SetForceCompensated(true);
                    }
                    else if (forceCompensatedNode.Value == FalseValue)
                    {
                        standardModel.ValueSettings.DefaultToleranceGroup.Data.SetForceCompensated(false);
                    }
                }

                // The group keeps the current standard of the converted model's cursor, not the
                // model itself.
                measureSeriesGroup.Standard = standardModel.Cursor.CurrentStandard;
            }

            // Headers are read even without a standard, each becoming one series.
            foreach (var measureSeriesElement in standardContainer.XPathSelectElements(string.Format("{0}/{1}", XmlHeaders, XmlHeader)))
            {
                measureSeriesGroup.Items.Add(LoadMeasureSeries(measureSeriesElement));
            }

            return measureSeriesGroup;
        }

        private void ConvertFromVersion3_0(TStandard data)
        {
            // Applies only to the dEeDIN_mod and dEeFord tolerance methods; all other methods pass
            // through untouched.
            if (data.Settings.ToleranceMethode == TToleranceMethode.dEeDIN_mod || data.Settings.ToleranceMethode == TToleranceMethode.dEeFord)
            {
                var param = data.Parameter;
                ConvertFromVersion3_0(param.ps_45asN15, param.ps_45as15);
                ConvertFromVersion3_0(param.ps_45as25, param.ps_45as15);
                ConvertFromVersion3_0(param.ps_45as45, param.ps_45as15);
                ConvertFromVersion3_0(param.ps_45as75, param.ps_45as15);
                ConvertFromVersion3_0(param.ps_45as110, param.ps_45as15);
            }
        }
        private void ConvertFromVersion3_0(TParameterSet parameterSet, TParameterSet angle15ParameterSet)
        {
            // Copies gL, ga, gb, gC and gH from the set given as angle15ParameterSet; no other
            // field of parameterSet is touched.
            parameterSet.gL = angle15ParameterSet.gL;
            parameterSet.ga = angle15ParameterSet.ga;
            parameterSet.gb = angle15ParameterSet.gb;
            parameterSet.gC = angle15ParameterSet.gC;
            parameterSet.gH = angle15ParameterSet.gH;
        }

        private void ConvertFromVersion012(TStandard data)
        {
            var param = data.Parameter;
            ConvertFromVersion12(data.Settings.ToleranceMethode, param.ps_45asN15);
            ConvertFromVersion12(data.Settings.ToleranceMethode, param.ps_45as15);
            ConvertFromVersion12(data.Settings.ToleranceMethode, param.ps_45as25);
            ConvertFromVersion12(data.Settings.ToleranceMethode, param.ps_45as45);
            ConvertFromVersion12(data.Settings.ToleranceMethode, param.ps_45as75);
            ConvertFromVersion12(data.Settings.ToleranceMethode, param.ps_45as110);
        }

        private void ConvertFromVersion12(TToleranceMethode toleranceMethode, TParameterSet parameterSet)
        {
            // Only the three Comb tolerance methods are remapped. Order matters because sigma and
            // mC are read before being overwritten: with sigma 30, mC 2 and pC 5, the set ends
            // with rotationAngle 30, sigma SigmaLCH, coo 2 and mC -5.
            if (toleranceMethode == TToleranceMethode.dEeComb || toleranceMethode == TToleranceMethode.dEcComb || toleranceMethode == TToleranceMethode.dEpComb)
            {
                parameterSet.rotationAngle = parameterSet.sigma;
                parameterSet.sigma = NumberRange.SigmaLCH;
                parameterSet.coo = parameterSet.mC;
                parameterSet.mC = -parameterSet.pC;
            }
        }

        private MeasureSeries LoadMeasureSeries(XElement seriesXml)
        {
            // deserialize the measure series
            var series = new MeasureSeries(Guid.NewGuid());

            // The name and date attributes are required, and a missing one throws
            // NullReferenceException; the date is parsed with the current culture.
            series.Name = seriesXml.Attribute(XName.Get(XmlName)).Value;

            series.Timestamp = Convert.ToDateTime(seriesXml.Attribute(XName.Get(XmlDate)).Value);

            // deserialize the series settings
            foreach (var settingElement in seriesXml.XPathSelectElements("Settings/Setting"))
            {
                var name = settingElement.Attribute(XName.Get(Xmlname));

                // Settings without a name attribute, or whose name matches neither prefix, are
                // skipped.
                if (name != null)
                {
                    if (name.Value.StartsWith(XmlParameter))
                    {
                        int index;

                        // The remainder left after removing the prefix must be an integer index;
                        // names whose remainder does not parse are ignored.
                        if (int.TryParse(name.Value.Replace(XmlParameter, ""), out index))
                        {
                            series.SetParameterValue(index, settingElement.Value);
                        }
                    }
                    else if (name.Value.StartsWith("Catalog"))
                    {
                        int catalog;

                        // Catalogs follow the same scheme: "Catalog3" sets catalog 3.
                        if (int.TryParse(name.Value.Replace("Catalog", ""), out catalog))
                        {
                            series.SetParameterCatalog(catalog, settingElement.Value);
                        }
                    }
                }
            }

            // Each zone element becomes one MeasureValue; its Values child must exist because its
            // attributes are read unconditionally.
            foreach (var valueElement in seriesXml.XPathSelectElements(XmlZone))
            {
                var value = new MeasureValue(Guid.NewGuid());

                value.Name = valueElement.Attribute(XName.Get(XmlName)).Value;

                var valuesElement = valueElement.Element(XName.Get(XmlValues));

                // Device Serial Number
                var deviceSerialNo = valuesElement.Attribute(XName.Get(XmlDeviceSerialNo));
                if (deviceSerialNo != null)
                {
                    value.SerialNumber = deviceSerialNo.Value.Trim();
                }

                // Device Catalog Number
                var deviceCatalogNo = valuesElement.Attribute(XName.Get(XmlDeviceCatalogNo));
                int catalogNo;
                // A catalog number that is missing or not an integer leaves CatalogNumber unset.
                if (deviceCatalogNo != null && int.TryParse(deviceCatalogNo.Value, out catalogNo))
                {
                    value.CatalogNumber = catalogNo;
                }

                LoadScalesAndSpectrums(valuesElement, value);

                // Force compensation
                var forceCompensatedAttr = valueElement.Attribute(XName.Get(XmlForceCompensated));
                // Only an exact "true" or "false" sets the flag; any other value, or a missing
                // attribute, leaves it untouched.
                if (forceCompensatedAttr != null && forceCompensatedAttr.Value == "true")
                {
                    value.SetForceCompensated(true);
                }
                else if (forceCompensatedAttr != null && forceCompensatedAttr.Value == "false")
                {
                    value.SetForceCompensated(false);
                }

                series.Items.Add(value);
            }

            return series;
        }
    }
}
