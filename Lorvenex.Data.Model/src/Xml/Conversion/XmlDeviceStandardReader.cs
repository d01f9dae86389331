/*
 * Reads a measurement standard and its measured values out of an XML document for one device
 * family. The static Load overloads check their input and wrap an XContainer in a reader; the
 * private constructor leaves them as the only way to get one. ToStruct finds the standard element,
 * reads the settings, then the parameter sets, and may expand device-format parameters using the
 * tolerance method it just read, before adding the name, id and timestamp. ToMeasureValues turns
 * each values element into a MeasureValue once and caches the list. While it does so it records
 * the value flagged as s-factor source, which GetSFactorSource returns.
 */
using System;
using System.Xml;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections.Generic;
using Lorvenex.Data;
using Lorvenex.Data.Math;

namespace Lorvenex.Data.Xml.Conversion
{
    /// <summary>
    /// The tag and attribute names (XmlStandard, XmlSettings, Xmlname and the rest) and the content
    /// helpers such as GetFloatContent are not declared here, so they come from XmlDeviceWriter or
    /// a type above it.
    /// </summary>
    public class XmlDeviceStandardReader : XmlDeviceWriter
    {
        public XContainer Document { get; private set; }
        public DeviceFamily DeviceFamily { get; private set; }
        /// <summary>
        /// Read on every ToStruct call, so changing it after Load affects the next conversion.
        /// </summary>
        public bool ReadingFromDeviceFormat { get; set; }

        /// <summary>
        /// Cache for ToMeasureValues; null means the values elements have not been read yet.
        /// </summary>
        private List<MeasureValue> measureValues = null;
        /// <summary>
        /// Set only as a side effect of ToMeasureValue. If several values elements carry the flag,
        /// the last one read wins. If none does, it stays null.
        /// </summary>
        private MeasureValue sfactorSource;

        private XmlDeviceStandardReader()
        {
        }

        /// <summary>
        /// Loads the whole file with XDocument.Load, so a missing file or malformed XML throws from
        /// there before any family check.
        /// </summary>
        public static XmlDeviceStandardReader Load(DeviceFamily family, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                // An empty string also ends here, as ArgumentNullException rather than
                // ArgumentException.
                throw new ArgumentNullException("fileName");
            }
            var document = XDocument.Load(fileName);
            // A reader loaded from a file always starts with ReadingFromDeviceFormat false; a
            // caller can set the property afterwards.
            return XmlDeviceStandardReader.Load(family, document, false);
        }

        public static XmlDeviceStandardReader Load(DeviceFamily family, XContainer document, bool deviceFormat = false)
        {
            // Only one family is accepted, so any other non-null family fails the same way as
            // null.
            if (family == null || family != DeviceFamily.BYKmacFamily)
            {
                throw new ArgumentException("DeviceFamily not supported");
            }
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            return new XmlDeviceStandardReader { Document = document, DeviceFamily = family, ReadingFromDeviceFormat = deviceFormat };
        }

        /// <summary>
        /// Same as the overload above, but it takes the one supported family instead of checking a
        /// caller's.
        /// </summary>
        public static XmlDeviceStandardReader Load(XContainer document, bool deviceFormat = false)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            return new XmlDeviceStandardReader { Document = document, DeviceFamily = DeviceFamily.BYKmacFamily, ReadingFromDeviceFormat=deviceFormat };
        }

        /// <summary>
        /// Gives null when the document has no standard element, instead of the
        /// InvalidOperationException from ToStruct.
        /// </summary>
        public TStandard? ToStructPossiblyEmpty()
        {
            var standardNode = Document.XPathSelectElement(XmlStandard);
            // ToStruct repeats the XPath lookup itself, so the first result is only used for the
            // null check.
            return standardNode == null ? default(TStandard?) : ToStruct();
        }
        
        public TStandard ToStruct()
        {
            var standardNode = Document.XPathSelectElement(XmlStandard);

            if (standardNode == null)
            {
                throw new InvalidOperationException("Invalid document format.");
            }

            var standard = new TStandard();
            // Runs before any tag is read. Each PopulateParameterSet call passes a field's current
            // value as the fallback, so whatever this leaves stays in place for tags the document
            // lacks.
            standard.Parameter.MakeFloatNull();
            // Single throws unless exactly one settings element exists anywhere below the standard
            // element.
            var settingsNode = standardNode.Descendants(XmlSettings).Single();
            // Both ref arguments point into the same struct, so a write through standard.Settings
            // inside the callee and a write through settings change the same storage.
            LoadStandardSettings(settingsNode, ref standard, ref standard.Settings);
            var parameterSetsNode = standardNode.Descendants(XmlParameterSets).Single();
            // Settings must be loaded first, because the conversion below reads the tolerance
            // method that they set.
            LoadStandardParameter(parameterSetsNode, ref standard.Parameter);

            if (ReadingFromDeviceFormat)
            {
                // Im Gerätexportformat werden für die Parameter (DataPoints) nur die wichtigste Werte angegeben, die restlichen werden
                // aus der Berechnungstoleranzmethode berechnet.
                BYKmacWrapper.ConvertTParameterToFullFormat(standard.Settings.ToleranceMethode, ref standard.Parameter);
            }


            // The string cast of a missing attribute gives null, so a standard without a name
            // attribute gets a null Name.
            standard.Name = (string)standardNode.Attribute(XmlName);
            var xmlStandardGuid = standardNode.Attribute(XmlId);
            if (xmlStandardGuid != null)
            {
                // The Guid cast parses the attribute text and throws if it is not a valid Guid.
                standard.Guid = (Guid)xmlStandardGuid;
            }
            else
            {
                // A new id is made on every call, so converting the same document twice gives two
                // different Guids.
                standard.Guid = Guid.NewGuid();
            }

            var xmlTimestamp = standardNode.Attribute(XmlDefTimestamp);
            if (xmlTimestamp != null)
            {
                // The DateTime cast parses the attribute as an XML date-time and throws on text it
                // cannot read; without the attribute, Timestamp keeps its default.
                standard.Timestamp = ((DateTime)xmlTimestamp);
            }
            return standard;
        }

        public MeasureValue GetSFactorSource()
        {
            // sfactorSource is only filled while the values are read, so reading them here is what
            // gives the result meaning.
            if(measureValues == null)
            {
                ToMeasureValues();
            }
            return sfactorSource;
        }

        public IEnumerable<MeasureValue> ToMeasureValues()
        {
            // Later calls return the same list instance, and sfactorSource from the first read
            // stays as it was.
            if (measureValues != null)
            {
                return measureValues;
            }
            measureValues = new List<MeasureValue>();
            // ToList takes a snapshot of the matching elements before any of them is converted.
            foreach (XElement valuesNode in Document.XPathSelectElements(string.Format("{0}/{1}", XmlStandard, XmlValues)).ToList())
            {
                measureValues.Add(ToMeasureValue(valuesNode));
            }
            return measureValues;
        }

        private MeasureValue ToMeasureValue(XElement valuesNode)
        {
            var measureValue = new MeasureValue();
            // The id is always generated here and never taken from the document.
            measureValue.Guid = Guid.NewGuid();

            var xmlTrafoSource = valuesNode.Attribute(XmlTrafoSource);
            if (xmlTrafoSource != null)
            {
                measureValue.IsTrafoSource = (bool)xmlTrafoSource;
            }

            var xmlSerial = valuesNode.Attribute(XmlDeviceSerialNo);
            if (xmlSerial != null)
            {
                // Whitespace around the serial number is dropped; an empty attribute stays empty.
                measureValue.SerialNumber = NormalizeTrim((string)xmlSerial);
            }
            var xmlCatalog = valuesNode.Attribute(XmlDeviceCatalogNo);
            if (xmlCatalog != null)
            {
                // int.Parse throws if the trimmed catalog text is empty or not an integer, and
                // that error passes out of ToMeasureValues.
                measureValue.CatalogNumber = int.Parse(NormalizeTrim((string)xmlCatalog));
            }

            var xmlIsSFactorSource = valuesNode.Attribute(XmlIsSFactorSource);
            // The XAttribute bool cast follows XML boolean rules, so "1" and "0" are accepted here
            // as well as "true" and "false".
            if(xmlIsSFactorSource != null && (bool)xmlIsSFactorSource)
            {
                sfactorSource = measureValue;
            }
            LoadScalesAndSpectrums(valuesNode, measureValue);
            return measureValue;
        }

        private void LoadStandardParameter(XElement parameterSetsNode, ref TParameter parameter)
        {
            // A null node can only come from a caller, since ToStruct passes the result of Single.
            if (parameterSetsNode == null)
            {
                throw new ArgumentNullException("parameterSetsNode");
            }
            var xParamSet = parameterSetsNode;
            if (xParamSet == null)
            {
                throw new ArgumentOutOfRangeException("Kein Parameterset angegeben!");
            }
            // Descendants collects parameter set elements at any depth below the node, not only
            // its direct children.
            var xmlParameterSets = xParamSet.Descendants(XmlParameterSet).ToList();

            // bool.Parse accepts only "true" or "false", in any letter case, and throws on "1". A
            // flag whose attribute is missing or false is never set, so flags already present in
            // CalcFlag remain.
            if (xParamSet.Attribute("Weighted") != null && bool.Parse(xParamSet.Attribute("Weighted").Value))
            {
                parameter.CalcFlag |= TParameterCalcFlag.Weighted;
            }
            if (xParamSet.Attribute("ColorCode") != null && bool.Parse(xParamSet.Attribute("ColorCode").Value))
            {
                parameter.CalcFlag |= TParameterCalcFlag.ColorCode;
            }
            if (xParamSet.Attribute("Symmetrisch") != null && bool.Parse(xParamSet.Attribute("Symmetrisch").Value))
            {
                parameter.CalcFlag |= TParameterCalcFlag.Symmetrisch;
            }
            if (xParamSet.Attribute("CalcSFactorsOnDevice") != null)
            {
                // Stored as 1 or 0; without the attribute, the field keeps whatever value it had.
                parameter.calcSFactorsOnDevice = (short)(bool.Parse(xParamSet.Attribute("CalcSFactorsOnDevice").Value) ? 1 : 0);
            }

            // C# picks the PopulateParameterSet overload at compile time from the type of each ref
            // field. A name that matches no element leaves its field untouched.
            PopulateParameterSet(xmlParameterSets, "45as-15", ref parameter.ps_45asN15);
            PopulateParameterSet(xmlParameterSets, "45as15", ref parameter.ps_45as15);
            PopulateParameterSet(xmlParameterSets, "45as25", ref parameter.ps_45as25);
            PopulateParameterSet(xmlParameterSets, "45as45", ref parameter.ps_45as45);
            PopulateParameterSet(xmlParameterSets, "45as75", ref parameter.ps_45as75);
            PopulateParameterSet(xmlParameterSets, "45as110", ref parameter.ps_45as110);
            PopulateParameterSet(xmlParameterSets, "E15", ref parameter.ps_E15);
            PopulateParameterSet(xmlParameterSets, "E45", ref parameter.ps_E45);
            PopulateParameterSet(xmlParameterSets, "E75", ref parameter.ps_E75);
            PopulateParameterSet(xmlParameterSets, "all", ref parameter.ps_all);
        }
        
        private void LoadStandardSettings(XElement settingsNode, ref TStandard standard, ref TSettings settings)
        {
            if (settingsNode == null)
            {
                throw new ArgumentNullException("settingsNode");
            }

            try
            {
                // Every lookup below searches this one list of setting elements by tag name.
                var xmlSettings = settingsNode.Descendants(XmlSetting).ToList();

                settings.smc = ToBool(GetBoolContent(xmlSettings, "SMC"));

                // -1 stands for an absent tag, so a stored count of 0 is still accepted and only a
                // negative result is ignored.
                int countValue = GetIntContent(xmlSettings, "Count measure std", -1);
                if (countValue >= 0)
                {
                    standard.CountMeasureStd = countValue;
                }
                countValue = GetIntContent(xmlSettings, "Count measure", -1);
                if (countValue >= 0)
                {
                    standard.CountMeasure = countValue;
                    // Narrowed to short as well; in the default unchecked context a count of 40000
                    // would become -25536.
                    standard.Settings.defCountMeasure = (short)countValue;
                }

                // Nullable result: fluorescenceLimitOn is only changed when the tag is present.
                var fluoroLimitControl = TryGetBoolContent(xmlSettings, XmlFluoroLimitControl);
                if(fluoroLimitControl.HasValue)
                {
                    settings.fluorescenceLimitOn = ToBool(fluoroLimitControl.Value);
                }
                // Passing null as the fallback makes an absent limit come back as null, which
                // keeps the existing value.
                var fluoroLimit = GetFloatContent(xmlSettings, XmlFluoroLimit, null);
                if(fluoroLimit.HasValue)
                {
                    settings.fluorescenceLimit = fluoroLimit.Value;
                }
                var tempControl = GetBoolContent(xmlSettings, "Temp Control");
                settings.TempControl = ToBool(tempControl);
                var tempAlarmMin = GetContent(xmlSettings, "Temp Alarm min");
                // Empty text and the literal "0" both leave the alarm unset. "0.0" is not equal to
                // "0", so it is still converted.
                if (!string.IsNullOrEmpty(tempAlarmMin)&&tempAlarmMin!="0")
                {
                    settings.TempAlarmMin = BYKmacConversion.ConvertTemperature(tempAlarmMin);
                }
                var tempAlarmMax = GetContent(xmlSettings, "Temp Alarm max");
                if (!string.IsNullOrEmpty(tempAlarmMax) && tempAlarmMax != "0")
                {
                    settings.TempAlarmMax = BYKmacConversion.ConvertTemperature(tempAlarmMax);
                }
                var toleranceMethode = GetContent(xmlSettings, "Tolerance Methode");
                // Read whether or not ReadingFromDeviceFormat is set; ToStruct relies on it
                // afterwards for the full-format conversion.
                settings.ToleranceMethode = BYKmacConversion.ConvertToleranceMethodeToEnum(toleranceMethode);

                var illuminationObserver = GetContent(xmlSettings, "Ill / Obs");
                settings.IlluminantObserver = BYKmacConversion.ConvertIlluminationObserverToEnum(illuminationObserver);

                var average = GetContent(xmlSettings, "Statistic Display");
                settings.Average = BYKmacConversion.ConvertStatisticDisplay(average);

                // The bit values must match TEffectFlag. They do not follow the order of the tags,
                // for example dStotal is 512 and LORVENEX 15 is 256. A missing or false tag
                // contributes 0.
                settings.EffectFlag = (TEffectFlag)((GetBoolContent(xmlSettings, "LORVENEX 15") ? 256 : 0)
                    | (GetBoolContent(xmlSettings, "LORVENEX 45") ? 128 : 0)
                    | (GetBoolContent(xmlSettings, "LORVENEX 75") ? 64 : 0)
                    | (GetBoolContent(xmlSettings, "Glint 25") ? 32 : 0)
                    | (GetBoolContent(xmlSettings, "Glint 45") ? 16 : 0)
                    | (GetBoolContent(xmlSettings, "Glint 75") ? 8 : 0)
                    | (GetBoolContent(xmlSettings, "Graininess") ? 4 : 0)
                    | (GetBoolContent(xmlSettings, "dStotal") ? 512 : 0)
                    | (GetBoolContent(xmlSettings, "Diffuse coarseness") ? 2 : 0)
                    | (GetBoolContent(xmlSettings, "Coarseness") ? 1 : 0));

                // Angle bits follow tag order from 1 to 32. For example, -15 and 45 shown gives 1
                // | 8 = 9.
                settings.DisplayAnglesFlag = (TDisplayAngles)((GetBoolContent(xmlSettings, "Display Angle -15") ? 1 : 0)
                    | (GetBoolContent(xmlSettings, "Display Angle 15") ? 2 : 0)
                    | (GetBoolContent(xmlSettings, "Display Angle 25") ? 4 : 0)
                    | (GetBoolContent(xmlSettings, "Display Angle 45") ? 8 : 0)
                    | (GetBoolContent(xmlSettings, "Display Angle 75") ? 16 : 0)
                    | (GetBoolContent(xmlSettings, "Display Angle 110") ? 32 : 0));

                // These bits do not follow tag order: Lab is 1, LCh 2, Flop 4, dmax 8, dEtotal 16,
                // dSEtotal 32, dEAvg 64. For example, Display Lab and dEtotal both true gives 17.
                settings.DisplayScaleFlag = (TScaleDisplay)((GetBoolContent(xmlSettings, "dEAvg") ? 64 : 0)
                   | (GetBoolContent(xmlSettings, "dEtotal") ? 16 : 0)
                   | (GetBoolContent(xmlSettings, "dmax") ? 8 : 0)
                   | (GetBoolContent(xmlSettings, "dSEtotal") ? 32 : 0)
                   | (GetBoolContent(xmlSettings, "Flop") ? 4 : 0)
                   | (GetBoolContent(xmlSettings, "Display Lab") ? 1 : 0)
                   | (GetBoolContent(xmlSettings, "Display LCh") ? 2 : 0));

                // Each GetEnumValue call gets the result of the one before as its input, so this
                // chain of assignments carries the bits forward from Default.
                settings.Flag = TSettingsFlag.Default;
                settings.Flag = GetEnumValue(xmlSettings, "passFail_dE", settings.Flag, TSettingsFlag.PassFaildE);
                settings.Flag = GetEnumValue(xmlSettings, "passFail_dS", settings.Flag, TSettingsFlag.PassFaildS);
                settings.Flag = GetEnumValue(xmlSettings, "passFail_LabCh", settings.Flag, TSettingsFlag.PassFailLabCh);
                settings.Flag = GetEnumValue(xmlSettings, "passFail_dEAvg", settings.Flag, TSettingsFlag.PassFaildEAvg);
                settings.Flag = GetEnumValue(xmlSettings, "passFail_dEtotal", settings.Flag, TSettingsFlag.PassFaildEtotal);
                settings.Flag = GetEnumValue(xmlSettings, "passFail_dStotal", settings.Flag, TSettingsFlag.PassFaildStotal);
                settings.Flag = GetEnumValue(xmlSettings, "passFail_dSEtotal", settings.Flag, TSettingsFlag.PassFaildSEtotal);
                settings.Flag = GetEnumValue(xmlSettings, "passFail_dG", settings.Flag, TSettingsFlag.PassFaildG);
            }
            catch (Exception ex)
            {
                // Any failure inside the block is rethrown as FormatException with the original as
                // inner exception; the null check above stays outside it.
                throw new FormatException("Invalid XML format for Settings", ex);
            }
        }

        private void PopulateParameterSet(IEnumerable<XElement> xmlParameterSets, string name, ref TParameterSet p)
        {
            // Takes the first element whose name attribute equals the name exactly, comparing with
            // case.
            var xmlParameterSet = xmlParameterSets.FirstOrDefault(e => e.Attribute(Xmlname).Value == name);
            if (xmlParameterSet == null)
            {
                return;
            }

            // Elements reads only the direct parameter children of the matched set.
            var parameters = xmlParameterSet.Elements(XmlParameter).ToList();

            p.mL = GetFloatContent(parameters, "mL", p.mL);
            p.pL = GetFloatContent(parameters, "pL", p.pL);
            p.ma = GetFloatContent(parameters, "ma", p.ma);
            p.pa = GetFloatContent(parameters, "pa", p.pa);
            p.mb = GetFloatContent(parameters, "mb", p.mb);
            p.pb = GetFloatContent(parameters, "pb", p.pb);
            p.mC = GetFloatContent(parameters, "mC", p.mC);
            p.pC = GetFloatContent(parameters, "pC", p.pC);
            p.mH = GetFloatContent(parameters, "mH", p.mH);
            p.pH = GetFloatContent(parameters, "pH", p.pH);
            p.warning = GetFloatContent(parameters, "War", p.warning);
            p.failed = GetFloatContent(parameters, "Failed", p.failed);
            p.sigma = GetFloatContent(parameters, "s", p.sigma);
            p.gL = GetFloatContent(parameters, "gL", p.gL);
            p.ga = GetFloatContent(parameters, "ga", p.ga);
            p.gb = GetFloatContent(parameters, "gb", p.gb);
            p.gC = GetFloatContent(parameters, "gC", p.gC);
            p.gH = GetFloatContent(parameters, "gH", p.gH);
            p.gE = GetFloatContent(parameters, "gE", p.gE);
            p.stdErr = GetFloatContent(parameters, "stdErr_dE", p.stdErr);
            p.rotationAngle = GetFloatContent(parameters, "rotationAngle", p.rotationAngle);
            p.coo = GetFloatContent(parameters, "coo", p.coo);
            p.loo = GetFloatContent(parameters, "loo", p.loo);
            // Unlike the other fields, this one falls back to 1 and not to its previous value, so
            // a set without the tag always gets 1.
            p.sFactorPercentage = GetFloatContent(parameters, "sFactorPercentage", 1f);
        }

        private void PopulateParameterSet(IEnumerable<XElement> xmlParameterSets, string name, ref TParameterSetTexture p)
        {
            var xmlParameterSet = xmlParameterSets.FirstOrDefault(e => e.Attribute(Xmlname).Value == name);
            if (xmlParameterSet == null)
            {
                return;
            }

            var parameters = xmlParameterSet.Elements(XmlParameter).ToList();

            // The texture sets reuse the general tag names for other fields: pC and mC hold the
            // warning and failed S percentages, pH and mH the grade tolerances.
            p.pro_warning_tol_S = GetFloatContent(parameters, "pC", p.pro_warning_tol_S);
            p.pro_failed_tol_S = GetFloatContent(parameters, "mC", p.pro_failed_tol_S);
            p.tol_Grade = GetFloatContent(parameters, "pH", p.tol_Grade);
            p.tol_GF = GetFloatContent(parameters, "mH", p.tol_GF);
            p.warning_tol_S = GetFloatContent(parameters, "War", p.warning_tol_S);
            p.failed_tol_S = GetFloatContent(parameters, "Failed", p.failed_tol_S);

            p.stdErr = GetFloatContent(parameters, "stdErr_dE", p.stdErr);
        }

        private void PopulateParameterSet(IEnumerable<XElement> xmlParameterSets, string name, ref TParameterSetAll p)
        {
            var xmlParameterSet = xmlParameterSets.FirstOrDefault(e => e.Attribute(Xmlname).Value == name);
            if (xmlParameterSet == null)
            {
                return;
            }

            var parameters = xmlParameterSet.Elements(XmlParameter).ToList();

            // Here as well the general tag names are reused: pL, mL, pa, ma, pb and mb carry the
            // grain limits, and the tags from pC onward fill the remaining totals.
            p.p_Grain_warning = GetFloatContent(parameters, "pL", p.p_Grain_warning);
            p.n_Grain_warning = GetFloatContent(parameters, "mL", p.n_Grain_warning);
            p.p_Grain_failed = GetFloatContent(parameters, "pa", p.p_Grain_failed);
            p.n_Grain_failed = GetFloatContent(parameters, "ma", p.n_Grain_failed);
            p.pro_Grain_warning = GetFloatContent(parameters, "pb", p.pro_Grain_warning);
            p.pro_Grain_failed = GetFloatContent(parameters, "mb", p.pro_Grain_failed);
            p.tol_G = GetFloatContent(parameters, "pC", p.tol_G);
            // Single.Epsilon is the smallest positive float, so zero or any negative tolerance
            // becomes 1. For example, pC = 0 gives tol_G = 1, while 0.5 is kept.
            if (p.tol_G <= Single.Epsilon)
            {
                p.tol_G = 1;
            }
            p.pro_Warning = GetFloatContent(parameters, "pH", p.pro_Warning);
            p.pro_Failed = GetFloatContent(parameters, "mH", p.pro_Failed);
            p.dEavg_warning = GetFloatContent(parameters, "War", p.dEavg_warning);
            p.dEavg_failed = GetFloatContent(parameters, "Failed", p.dEavg_failed);
            p.dETotal_warning = GetFloatContent(parameters, "s", p.dETotal_warning);
            p.dETotal_failed = GetFloatContent(parameters, "gL", p.dETotal_failed);
            p.dSTotal_warning = GetFloatContent(parameters, "ga", p.dSTotal_warning);
            p.dSTotal_failed = GetFloatContent(parameters, "gb", p.dSTotal_failed);
            p.dSETotal_warning = GetFloatContent(parameters, "gC", p.dSETotal_warning);
            p.dSETotal_failed = GetFloatContent(parameters, "gH", p.dSETotal_failed);
            p.XValue_warning = GetFloatContent(parameters, "gE", p.XValue_warning);
            p.XValue_failed = GetFloatContent(parameters, "stdErr_dE", p.XValue_failed);
        }

        private string NormalizeTrim(string value)
        {
            // Null and empty input come back as they are; any other text loses leading and
            // trailing whitespace.
            return String.IsNullOrEmpty(value) ? value : value.Trim();
        }
    }
}
