/*
 * Shared base for the device XML readers and writers. It holds the element and attribute names of
 * the format, helpers that build setting elements keyed by a name attribute, and helpers that read
 * such settings back by key with typed conversion and defaults. LoadScalesAndSpectrums fills a
 * MeasureValue from a zone node: each Spectrums/Spectrum becomes a Spectrum, and scale values come
 * from ScalesValues/ScalesValue or, when none of those is usable, from ScalesValues/ScaleValue. A
 * scale with the date id supplies the timestamp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Lorvenex.Data.Math;
using Lorvenex.Data.Model;

namespace Lorvenex.Data.Xml.Conversion
{
    public class XmlDeviceWriter
    {
        #region Constants

        protected const string TrueValue = "True";
        protected const string FalseValue = "False";

        protected const string XmlSpectrums = "Spectrums";
        protected const string XmlSpectrum = "Spectrum";

        protected const string XmlValues = "Values";
        protected const string XmlValue = "Value";

        protected const string XmlScalesValues = "ScalesValues";
        protected const string XmlScaleValue = "ScaleValue";
        protected const string XmlScalesValue = "ScalesValue";

        protected const string XmlHeaders = "Headers";
        protected const string XmlHeader = "Header";
        protected const string XmlSettings = "Settings";
        protected const string XmlSetting = "Setting";
        protected const string XmlName = "Name";
        /// <summary>
        /// Xmlname is the attribute holding a setting's key, while XmlName is used elsewhere as one
        /// such key.
        /// </summary>
        protected const string Xmlname = "name";
        protected const string XmlDate = "Date";
        protected const string XmlType = "Type";
        protected const string XmlStartValue = "StartValue";
        protected const string XmlResolution = "Resolution";
        protected const string XmlZone = "Zone";
        protected const string XmlScaleId = "ScaleId";

        protected const string XmlAvg = "Avg";
        protected const string XmlMin = "Min";
        protected const string XmlMax = "Max";
        protected const string XmlPos = "pos";
        protected const string XmlDisplayPos = "displaypos";

        protected const string XmlParameterSets = "ParameterSets";
        protected const string XmlParameterSet = "ParameterSet";
        protected const string XmlParameter = "Parameter";
        protected const string XmlId = "Id";

        protected const string XmlStandard = "Standard";
        protected const string XmlParameter1 = "Parameter1";
        protected const string XmlParameter3 = "Parameter3";
        protected const string XmlParameter4 = "Parameter4";
        protected const string XmlParameter5 = "Parameter5";
        protected const string XmlCatalog1 = "Catalog1";
        protected const string XmlCatalog3 = "Catalog3";
        protected const string XmlCatalog4 = "Catalog4";
        protected const string XmlCatalog5 = "Catalog5";

        protected const string XmlDeviceSerialNo = "DeviceSerialNumber";
        protected const string XmlDeviceCatalogNo = "DeviceCatalogNumber";

        protected const string XmlIsSFactorSource = "SFactorSource";
        protected const string XmlMeasureDate = "MeasureDate";

        protected const string XmlCheckzones = "Checkzones";
        protected const string XmlCheckzone = "Checkzone";
        protected const string XmlCheckzoneSettings = "CZSettings";
        /// <summary>
        /// These two names differ only in letter case, and XPath matching is case-sensitive, so
        /// both spellings must stay exactly as they are.
        /// </summary>
        protected const string XmlCheckzoneSetting = "czSettings";

        protected const string XmlTestserie = "Testserie";
        protected const string XmlDefTimestamp = "DefTimestamp";
        protected const string XmlAbsolute = "Absolute";
        protected const string XmlMeasureMode = "MeasureMode";
        protected const string XmlDifference = "Difference";

        protected const string XmlTrafoSource = "TrafoSource";
        protected const string XmlTargetDeviceGroup = "TargetDeviceGroup";
        protected const string XmlForceCompensated = "ForceCompensated";

        /// <summary>
        /// These keys contain spaces, so they only work as name-attribute values and not as element
        /// names.
        /// </summary>
        protected const string XmlFluoroLimitControl = "Fluoro Limit Control";
        protected const string XmlFluoroLimit = "Fluoro Limit";
        
        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the property or its Value is null, so no empty setting element is
        /// built.
        /// </summary>
        protected XElement CreateSetting(string name, InheritancePropertyEnum value)
        {
            if (value == null || value.Value == null)
            {
                return null;
            }
            return CreateSetting(name, value.Value);
        }

        /// <summary>
        /// The cast to object forces the general overload whatever the type of Value is.
        /// </summary>
        protected XElement CreateSetting(string name, UserTypeValue value)
        {
            if (value == null)
            {
                return null;
            }
            return CreateSetting(name, (object)value.Value);
        }

        /// <summary>
        /// Builds &lt;Setting name="key"&gt;value&lt;/Setting&gt; under the overridable element
        /// name. LINQ to XML formats simple values itself, so a short from ToBool is written as 0
        /// or 1.
        /// </summary>
        protected XElement CreateSetting(string name, object value)
        {
            return new XElement(GetSettingsElementName(), new object[]
            {
                new XAttribute(Xmlname, name),
                value
            });
        }

        /// <summary>
        /// Writes 1 or 0, the form the readers here accept as true only for "1".
        /// </summary>
        protected short ToBool(bool value)
        {
            if (!value)
            {
                return 0;
            }
            return 1;
        }

        protected string ToBoolString(bool value)
        {
            if (!value)
            {
                return FalseValue;
            }
            return TrueValue;
        }

        /// <summary>
        /// Any non-zero value gives "True"; for example, both 2 and -1 give "True".
        /// </summary>
        protected string ToBoolString(short value)
        {
            return ToBoolString(value != 0);
        }

        protected virtual string GetSettingsElementName()
        {
            return XmlSetting;
        }

        /// <summary>
        /// Returns the text of the first element, in sequence order, whose name attribute matches
        /// elementName ignoring case. Elements with no name attribute or an empty one are skipped.
        /// If nothing matches it returns null, which the typed readers below turn into their
        /// defaults.
        /// </summary>
        protected string GetContent(IEnumerable<XElement> elements, string elementName)
        {
            return (from a in elements.Select(delegate(XElement element)
            {
                return new { element, name = element.Attribute(Xmlname) };
            })
                    where a.name != null && !string.IsNullOrEmpty(a.name.Value) && string.Compare(a.name.Value, elementName, StringComparison.InvariantCultureIgnoreCase) == 0
                    select a).Select(a => a.element.Value).FirstOrDefault();
        }

        /// <summary>
        /// Missing or empty text gives false. "1" or "True" in any case gives true, and any other
        /// text, such as "yes", gives false.
        /// </summary>
        protected bool GetBoolContent(IEnumerable<XElement> elements, string elementName)
        {
            string content = GetContent(elements , elementName);
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            return "1" == content || content.Equals(TrueValue, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Follows the same rule as GetBoolContent, but returns null for missing or empty text.
        /// </summary>
        protected bool? TryGetBoolContent(IEnumerable<XElement> elements, string elementName)
        {
            string content = GetContent(elements, elementName);
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }
            return new bool?("1" == content || content.Equals(TrueValue, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// XmlConvert expects the invariant XML number form, such as "1.5"; text such as "1,5"
        /// throws FormatException instead of returning the default.
        /// </summary>
        protected float? GetFloatContent(IEnumerable<XElement> elements, string elementName, float? defaultValue)
        {
            string content = GetContent(elements, elementName);
            if (string.IsNullOrEmpty(content))
            {
                return defaultValue;
            }
            return new float?(XmlConvert.ToSingle(content));
        }

        /// <summary>
        /// Parses as double and narrows to float; when no default is passed, missing text gives 0.
        /// </summary>
        protected float GetFloatContent(IEnumerable<XElement> elements, string elementName, float defaultValue = 0f)
        {
            string content = GetContent(elements, elementName);
            if (string.IsNullOrEmpty(content))
            {
                return defaultValue;
            }
            return (float)XmlConvert.ToDouble(content);
        }

        /// <summary>
        /// Text that is not an integer, or is out of range, throws from XmlConvert instead of
        /// returning the default.
        /// </summary>
        protected int GetIntContent(IEnumerable<XElement> elements, string elementName, int defaultValue)
        {
            string content = GetContent(elements, elementName);
            if (string.IsNullOrEmpty(content))
            {
                return defaultValue;
            }
            return XmlConvert.ToInt32(content);
        }

        protected string GetStringContent(IEnumerable<XElement> elements, string elementName, string defaultValue)
        {
            string content = GetContent(elements, elementName);
            if (!string.IsNullOrEmpty(content))
            {
                return content;
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns null only when the setting is absent. Present text, even empty text, is true
        /// only when it is exactly "1", so "True" gives false here.
        /// </summary>
        private bool? GetBoolNullableContent(IEnumerable<XElement> elements, string elementName)
        {
            string content = GetContent(elements, elementName);
            if (content == null)
            {
                return null;
            }
            return new bool?("1" == content);
        }

        /// <summary>
        /// Applies one boolean setting to a set of flag bits. If the setting is absent, flag is
        /// returned unchanged; "1" sets the bits of value, and any other text clears them. For
        /// example, flag 0101 with value 0010 gives 0111 for "1" and 0101 for "0".
        /// </summary>
        protected TSettingsFlag GetEnumValue(IEnumerable<XElement> xmlSettings, string name, TSettingsFlag flag, TSettingsFlag value)
        {
            bool? boolNullableContent = this.GetBoolNullableContent(xmlSettings, name);
            if (!boolNullableContent.HasValue)
            {
                return flag;
            }
            if (boolNullableContent.Value)
            {
                return flag | value;
            }
            return flag & ~value;
        }

        /// <summary>
        /// Spectra and scales are read only from direct child lists of valuesNode. The timestamp is
        /// assigned only when a usable date is found, so otherwise the existing one is kept.
        /// </summary>
        protected void LoadScalesAndSpectrums(XElement valuesNode, MeasureValue measureValue)
        {
            if (valuesNode == null)
            {
                throw new ArgumentNullException("valuesNode");
            }
            if (measureValue == null)
            {
                throw new ArgumentNullException("measureValue");
            }
            IEnumerable<XElement> xPathElements = valuesNode.XPathSelectElements(string.Format("{0}/{1}", XmlSpectrums, XmlSpectrum));
            foreach (XElement current in xPathElements)
            {
                // These explicit attribute casts throw when Type, Resolution or StartValue is
                // missing or not an integer, which aborts the whole load. A 0 falls back to the
                // defaults of GetResolution and GetStartValue.
                int type = (int)current.Attribute(XmlType);
                // Every Value descendant, at any depth, adds one float in document order.
                float[] values = (from c in current.Descendants(XmlValue)
                                  select (float)c).ToArray<float>();
                Spectrum spectrum = new Spectrum(type);
                spectrum.Resolution = GetResolution((int)current.Attribute(XmlResolution));
                spectrum.StartValue = GetStartValue((int)current.Attribute(XmlStartValue));
                spectrum.Load(values);
                if (spectrum.HasData)
                {
                    measureValue.AddSpectrum(spectrum);
                }
            }
            // Check if the list contains scale values in element "ScalesValue"
            IList<XElement> values2 = valuesNode.XPathSelectElements(string.Format("{0}/{1}", XmlScalesValues, XmlScalesValue)).ToList();
            List<ScaleValue> list = (from t in (from d in values2
                                                select new
                                                {
                                                    element = d,
                                                    scale = GetScaleValueFromElement(d)
                                                })
                                     where t.scale != null
                                     select t.scale).ToList();
            // The ScaleValue spelling is tried only when no ScalesValue element yields a usable
            // scale. values2 is replaced at that point, so the date is then searched among the
            // ScaleValue elements.
            if (!list.Any())
            {
                // Load from element "ScaleValue"
                values2 = valuesNode.XPathSelectElements(string.Format("{0}/{1}", XmlScalesValues, XmlScaleValue)).ToList();
                list = (from t in (from d in values2
                                   select new
                                   {
                                       element = d,
                                       scale = GetScaleValueFromElement(d)
                                   })
                        where t.scale != null
                        select t.scale).ToList();
            }
            DateTime dateTime = GetDateTime(values2);
            measureValue.Items.AddRange(list);
            if (dateTime != DateTime.MinValue)
            {
                measureValue.TimestampWithOffset = dateTime;
            }
        }

        /// <summary>
        /// Takes the first element that has an id or ScaleId equal to NumberRange.ScaleIdDate and a
        /// present, non-zero Avg. It reads Avg as an OLE Automation date: the integer part counts
        /// days and the fraction is the time of day, so .5 means noon. The result is marked Local.
        /// With no match it yields default DateTime, which equals DateTime.MinValue, the value the
        /// caller checks.
        /// </summary>
        private DateTime GetDateTime(IList<XElement> xPathElements)
        {
            return (from e in (from e in xPathElements
                               where (e.Attribute("id") != null || e.Attribute(XmlScaleId) != null) && GetScaleId(e) == NumberRange.ScaleIdDate
                               select e).Select(delegate(XElement e)
                               {
                                   return e.Element(XmlAvg);
                               })
                    where e != null && (double)e != 0d
                    select e).Select(delegate(XElement e)
                    {
                        return DateTime.SpecifyKind(DateTime.FromOADate((double)e), DateTimeKind.Local);
                    }).FirstOrDefault();
        }

        /// <summary>
        /// Returns null instead of throwing for an element that cannot be read, so one malformed
        /// entry only drops itself. Avg is required, while Min, Max, pos and displaypos stay unset
        /// when missing.
        /// </summary>
        private ScaleValue GetScaleValueFromElement(XElement element)
        {
            if (element == null)
            {
                return null;
            }
            ScaleValue result;
            try
            {
                XElement avgElement = element.Element(XmlAvg);
                XElement maxElement = element.Element(XmlMax);
                XElement minElement = element.Element(XmlMin);
                XAttribute posAttribute = element.Attribute(XmlPos);
                XAttribute displayPosAttribute = element.Attribute(XmlDisplayPos);
                if (avgElement == null)
                {
                    result = null;
                }
                else
                {
                    float avg = (float)avgElement;
                    // An average of exactly 999.9 drops the element.
                    if (avg == 999.9f)
                    {
                        result = null;
                    }
                    else
                    {
                        // With neither id attribute present, GetScaleId throws, and the catch
                        // below turns that into null.
                        ScaleValue scaleValue = new ScaleValue(GetScaleId(element), avg);
                        if (minElement != null)
                        {
                            scaleValue.MinValue = new float?((float)minElement);
                        }
                        if (maxElement != null)
                        {
                            scaleValue.MaxValue = new float?((float)maxElement);
                        }
                        if (posAttribute != null)
                        {
                            scaleValue.TransferPosition = new int?((int)posAttribute);
                        }
                        if (displayPosAttribute != null)
                        {
                            scaleValue.DisplayPosition = new int?((int)displayPosAttribute);
                        }
                        result = scaleValue;
                    }
                }
            }
            catch
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// A start value of 0 becomes 400; any other value, negatives included, is kept.
        /// </summary>
        protected int GetStartValue(int res)
        {
            if (res != 0)
            {
                return res;
            }
            return 400;
        }

        /// <summary>
        /// A resolution of 0 becomes 10; other values pass through.
        /// </summary>
        protected int GetResolution(int res)
        {
            if (res != 0)
            {
                return res;
            }
            return 10;
        }

        /// <summary>
        /// The lowercase id wins when both attributes exist. With neither, the cast of a null
        /// attribute throws ArgumentNullException.
        /// </summary>
        protected int GetScaleId(XElement element)
        {
            XAttribute xAttribute = element.Attribute("id");
            if (xAttribute != null)
            {
                return (int)xAttribute;
            }
            return (int)element.Attribute(XmlScaleId);
        }

        #endregion
    }
}
