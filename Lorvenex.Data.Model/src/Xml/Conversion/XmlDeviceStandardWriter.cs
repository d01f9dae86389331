/*
 * Builds an XDocument that describes a standard, its settings, its tolerance parameters and its
 * measured values, for the device family BYKmacFamily. The public ToXml overloads take one of
 * three inputs: a single standard with an optional group, which is wrapped into a StandardFascade;
 * a fascade directly; or an already built TStandard. A fascade is first flattened into a TStandard
 * through BYKmacConversion. Every path ends in the TStandard-based builder, which writes the
 * identity attributes, a settings element, a parameter-set element and one values element per
 * measure value. The deviceFormat flag is passed down unchanged and decides whether scale names
 * are looked up and which parameter items and temperature settings are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Math;
using Lorvenex.Data.Model;

namespace Lorvenex.Data.Xml.Conversion
{
    /// <summary>
    /// One instance can write many documents, because its only field is the read-only dictionary
    /// and every call builds its own XDocument.
    /// </summary>
    public class XmlDeviceStandardWriter : XmlDeviceWriter
    {
        /// <summary>
        /// Read only by the scale-list writer, to attach long and short scale names when
        /// deviceFormat is set. It may be null, and then scale values are written with only their
        /// id and average, even in device format.
        /// </summary>
        readonly IPhysicalDeviceDictionary deviceDictionary; 

        /// <summary>
        /// The dictionary is stored as given, without a null check. See the field for what a null
        /// dictionary means.
        /// </summary>
        public XmlDeviceStandardWriter(IPhysicalDeviceDictionary deviceDictionary)
        {
            this.deviceDictionary = deviceDictionary;
        }
        
        /// <summary>
        /// Creates an XML representation of the given parameters.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <param name="value">The value.</param>
        /// <returns>An XML representation of the given data.</returns>
        /// <exception cref="System.ArgumentNullException">standard</exception>
        public XDocument ToXml(DeviceFamily family, Standard group, Standard standard, MeasureValue value, bool deviceFormat = true)
        {
            // Only standard is checked here. group may be null. family is checked by the overload
            // this call forwards to, so an unsupported family fails with ArgumentException after
            // the fascade has been built.
            if (standard is null)
            {
                throw new ArgumentNullException("standard");
            }
            // With no group, the cursor holds just the standard. With a group, it holds the group
            // first and the standard second, and in both cases the standard is the part created
            // with the true flag. The fascade always uses DeviceFamily.DefaultFamilies, whatever
            // family was passed in.
            var fascade = group is null
                ? new StandardFascade(StandardFascadeType.Standard, new StandardFascadeCursor(new[]
                    {
                        new StandardFascadeCursorPart(standard, true)
                    }), DeviceFamily.DefaultFamilies, false)
                : new StandardFascade(StandardFascadeType.Standard, new StandardFascadeCursor(new[]
                    {
                        new StandardFascadeCursorPart(group), new StandardFascadeCursorPart(standard, true)
                    }), DeviceFamily.DefaultFamilies, false);
            // value may be null. The forwarded overload then writes no values element and no trafo
            // catalog setting.
            return ToXml(family, fascade, value, deviceFormat);
        }

        /// <summary>
        /// Creates an XML representation of the given parameters.
        /// </summary>
        /// <param name="standardFascade">The standard fascade.</param>
        /// <param name="value">The value.</param>
        /// <returns>An XML representation of the given data.</returns>
        /// <exception cref="System.ArgumentNullException">standardFascade</exception>
        public XDocument ToXml(DeviceFamily family, StandardFascade standardFascade, MeasureValue value, bool deviceFormat = true)
        {
            // A null family is rejected with the same ArgumentException as any family other than
            // BYKmacFamily, not with ArgumentNullException.
            if (standardFascade is null)
            {
                throw new ArgumentNullException("standardFascade");
            }
            if (family is null || family != DeviceFamily.BYKmacFamily)
            {
                throw new ArgumentException("DeviceFamily not supported");
            }
            var document = new XDocument();
            // A single value is wrapped in a one-item list, so one builder serves both overloads.
            // A null value becomes a null list rather than a list holding null, and the builders
            // treat that as having no values.
            XElement element =
                ToXmlElement(standardFascade, value != null ? new List<MeasureValue> {value} : null, deviceFormat);
            document.Add(element);
            return document;
        }
        
        /// <summary>
        /// Creates an XML representation of the given parameters.
        /// </summary>
        /// <param name="standardFascade">The standard fascade.</param>
        /// <param name="values">The values.</param>
        /// <returns>An XML representation of the given data.</returns>
        /// <exception cref="System.ArgumentNullException">standardFascade</exception>
        public XDocument ToXml(DeviceFamily family, StandardFascade standardFascade, IEnumerable<MeasureValue> values, bool deviceFormat = true)
        {
            // Same checks and document shape as the single-value overload. values may be null or
            // empty. If more than one value carries a nonzero TrafoCatalogNumber, the settings
            // builder throws FormatException and no document is returned.
            if (standardFascade is null)
            {
                throw new ArgumentNullException("standardFascade");
            }
            if (family is null || family != DeviceFamily.BYKmacFamily)
            {
                throw new ArgumentException("DeviceFamily not supported");
            }
            var document = new XDocument();
            XElement element =
                ToXmlElement(standardFascade, values, deviceFormat);
            document.Add(element);
            return document;
        }

        /// <summary>
        /// Skips the family check and the fascade conversion and writes the TStandard as given. No
        /// S-factor source is marked and no S-factor percentage is supplied.
        /// </summary>
        public XDocument ToXml(TStandard standard, IEnumerable<MeasureValue> values, bool deviceFormat = true)
        {
            var document = new XDocument();
            XElement element =
                ToXmlElement(ref standard, values, null, deviceFormat, null);
            document.Add(element);
            return document;
        }
        
        /// <summary>
        /// Creates the Xml element.
        /// </summary>
        /// <param name="standard">The standard settings.</param>
        /// <param name="values">The values.</param>
        private XElement ToXmlElement(ref TStandard standard, IEnumerable<MeasureValue> values, MeasureValue sfactorSource, bool deviceFormat, float? sFactorPercentage)
        {
            // Writes one element in a fixed order: name and id attributes when set, the definition
            // timestamp always, then the settings element, the parameter-set element and one
            // values element per measure value. The name is left out when empty and the id when it
            // equals Guid.Empty, so a default TStandard gets only the timestamp attribute.
            var settings = new XElement(XmlStandard);
       
            if (!String.IsNullOrEmpty(standard.Name))
            {
                settings.Add(new XAttribute(XmlName, standard.Name));
            }
            if (standard.Guid != Guid.Empty)
            {
                settings.Add(new XAttribute(XmlId, standard.Guid));
            }
            settings.Add(new XAttribute(XmlDefTimestamp, standard.Timestamp));
            // The standard and its Settings are passed by ref into the settings builder. The
            // parameter builder on the next line then reads Settings.ToleranceMethode.
            settings.Add(ToXmlElement(ref standard, ref standard.Settings, values, deviceFormat));
            // The tolerance method is passed with the parameters because it selects how they are
            // converted to device form when deviceFormat is set.
            settings.Add(ToXmlElement(standard.Parameter, sFactorPercentage, deviceFormat, standard.Settings.ToleranceMethode));
            if (values != null)
            {
                foreach (MeasureValue value in values)
                {
                    // Every value element is built with the same settings, so all values are
                    // recalculated with the standard's illuminant/observer and fluorescence limit.
                    XElement xSettings = ToXmlElement(value, sfactorSource, standard.Settings, deviceFormat);
                    settings.Add(xSettings);
                }
            }
            return settings;
        }
        
        /// <summary>
        /// Creates the Xml element.
        /// </summary>
        /// <param name="standard">The standard fascade.</param>
        /// <param name="values">The values.</param>
        private XElement ToXmlElement(StandardFascade standard, IEnumerable<MeasureValue> values, bool deviceFormat)
        {
            // Flattens a fascade into the TStandard layout and then hands off to the TStandard
            // builder. Identity comes from the cursor's current standard, settings and parameters
            // come from BYKmacConversion, then come the measurement counts, and the S-factor
            // source and percentage come from the tolerance settings.
            if (standard is null)
            {
                throw new ArgumentNullException("standard");
            }
            TStandard std = new TStandard();
            var settings = new XElement(XmlStandard);
            // Without a current standard, the TStandard keeps its default name, Guid and
            // timestamp, so the element gets no name or id attribute.
            if (standard.Cursor.CurrentStandard != null)
            {
                if (!String.IsNullOrEmpty(standard.Cursor.CurrentStandard.Name))
                {
                    std.Name = standard.Cursor.CurrentStandard.Name;
                }
                if (standard.Cursor.CurrentStandard.Guid != Guid.Empty)
                {
                    std.Guid = standard.Cursor.CurrentStandard.Guid;
                }
                std.Timestamp = standard.Cursor.CurrentStandard.Timestamp;
            }
            // Settings come from the conversion; below, only defCountMeasure is overwritten, and
            // only when a count exists.
            std.Settings = BYKmacConversion.ConvertSettings(standard);
            // The parameter starts with every float set to the float-null marker. A tolerance that
            // ConvertParameter does not fill stays null, and IsValidTolerance later leaves it out
            // of the XML.
            TParameter par =TParameter.Create();            
            par.MakeFloatNull();
            // Parameters are always converted in device form here; deviceFormat keeps the
            // caller's value for the rest of this method, including the ToXmlElement call at the
            // end.
            BYKmacConversion.ConvertParameter(standard, ref par, true) ; 
            std.Parameter = par; 
            // Counts are copied only when present. Otherwise they stay at their defaults, and the
            // settings builder, which writes a count only when it is above 0, leaves them out.
            if (standard.CountMeasureStandard != null)
            {
                std.CountMeasureStd = standard.CountMeasureStandard.Value;
            }
            if (standard.CountMeasure != null)
            {
                std.CountMeasure = standard.CountMeasure.Value;
                // The measurement count is also stored in the settings as a short. By default the
                // cast keeps only the low 16 bits, so 40000 would become -25536.
                std.Settings.defCountMeasure = (short)standard.CountMeasure.Value;
            }
            // A measured value is later flagged as S-factor source only if its Guid equals this
            // value's Guid. If any link in the tolerance-settings chain is null, no value is
            // flagged.
            MeasureValue sfactorsSource = null;
            if (standard.ToleranceSettings?.SFactorsSettings?.AutoCalcSFactorsSource != null)
            {
                sfactorsSource = standard.ToleranceSettings.SFactorsSettings.AutoCalcSFactorsSource.GetReferencedMeasureValue();
            }
            float? sFactorPercentage = null;
            if (standard.ToleranceSettings?.Angle15?.SFactorPercentage != null && standard.ToleranceSettings.Angle15.SFactorPercentage.HasValue)
            {
                sFactorPercentage = standard.ToleranceSettings.Angle15.SFactorPercentage.Value;
            }
            return ToXmlElement(ref std, values, sfactorsSource, deviceFormat, sFactorPercentage);
        }

        /// <summary>
        /// Writes one measured value: optional device identity attributes, its spectra, and a
        /// scales element. The scales element holds the recalculated scale values plus a date entry
        /// and, when an emission spectrum exists, an integrated-emission entry.
        /// </summary>
        private XElement ToXmlElement(MeasureValue value, MeasureValue sfactorSource, TSettings settings,
            bool deviceFormat)
        {
            var element = new XElement(XmlValues);
            // The catalog number is written only when positive, the serial number only when
            // non-empty and the trafo flag only when it has a value. Missing data therefore leaves
            // the attribute out instead of writing a default.
            if (value.CatalogNumber > 0)
            {
                element.Add(new XAttribute(XmlDeviceCatalogNo, value.CatalogNumber));
            }
            if (!String.IsNullOrEmpty(value.SerialNumber))
            {
                element.Add(new XAttribute(XmlDeviceSerialNo, value.SerialNumber));
            }
            if (value.IsTrafoSource.HasValue)
            {
                element.Add(new XAttribute(XmlTrafoSource, value.IsTrafoSource.Value));
            }
            // Matching is by Guid, so value need not be the same object as sfactorSource.
            if (sfactorSource != null && sfactorSource.Guid == value.Guid)
            {
                element.Add(new XAttribute(XmlIsSFactorSource, true));
            }
            XElement xSpectrums = ToXmlElement(value.GetSpectrums());
            element.Add(xSpectrums);

            // Scale values are recalculated from the measurement rather than read back, using the
            // standard's illuminant/observer. The fluorescence flag passed in is true only when
            // fluorescenceLimitOn equals exactly 1.
            List<ScaleValue> values = MeasureValueOperations.RecalculatScaleValues(value,
                settings.IlluminantObserver, settings.fluorescenceLimitOn == 1, settings.fluorescenceLimit);
            // The timestamp is stored as an OLE Automation date of the local time, cast to float.
            // That is the number of days since 30 December 1899, with the time of day as a
            // fraction; for example, noon on 1 January 1900 gives 2.5.
            values.Add(new ScaleValue(NumberRange.ScaleIdDate, (float)value.TimestampWithOffset.LocalDateTime.ToOADate()));
            Spectrum sem = value.GetCEmSpecData();
            if (sem != null)
            {
                // Added only when the value has emission spectrum data; otherwise the scales
                // element has no integrated-emission entry.
                float emissionWithMethode = BYKmacMath.Instance.GetIntEmission(sem);
                values.Add(new ScaleValue(NumberRange.ScaleIdIntEmission, emissionWithMethode));                
            }            
            
            // The caller's deviceFormat decides whether long and short scale names are attached.
            XElement xExtrScales = ToXmlElement(values, deviceFormat);
            element.Add(xExtrScales);

            return element;
        }

        /// <summary>
        /// Computes a sparkle grade with BYKmacMath from the Value fields of the two scale values
        /// and appends it under the given id. If either scale value is null, nothing is added and
        /// the list stays unchanged.
        /// </summary>
        private void CalcAndAddSparkleGrade(List<ScaleValue> values, ScaleValue si, ScaleValue sa, int id)
        {
            if (si is null || sa is null)
            {
                return;
            }
            float sg = BYKmacMath.Instance.GetSparkleGrade(si.Value, sa.Value);
            values.Add(new ScaleValue(id, sg));
        }

        /// <summary>
        /// Returns null for a null list. XElement.Add ignores null content, so the caller then gets
        /// no scales element.
        /// </summary>
        private XElement ToXmlElement(List<ScaleValue> values, bool deviceFormat = false)
        {
            if (values == null)
            {
                return null;
            }
            
            // Each scale becomes one element with an id attribute and an average child. longname
            // and shortname are added only in device format, with a dictionary, and when a scale
            // is found for the id. The XElement constructor drops the null attributes the
            // conditionals produce in the other cases.
            return new XElement(XmlScalesValues,
                values.Select(sv => new {sv, scale = deviceFormat && deviceDictionary != null ? deviceDictionary.GetDeviceScale(sv.Id.Value) : null })
                    .Select(a => new XElement(XmlScalesValue, 
                        new XAttribute("id", a.sv.Id), 
                        deviceFormat && a.scale != null ? new XAttribute("longname", a.scale.LongName) : null,
                        deviceFormat && a.scale != null ? new XAttribute("shortname", a.scale.ShortName) : null,
                        new XElement(XmlAvg, a.sv.Value))));
        }
        
        /// <summary>
        /// Writes one spectrum element per spectrum, in the given order, and returns an empty
        /// spectra element for an empty sequence. data must not be null, because foreach
        /// dereferences it.
        /// </summary>
        private XElement ToXmlElement(IEnumerable<Spectrum> data)
        {
            XElement values = new XElement(XmlSpectrums);
            foreach (Spectrum spectrum in data)
            {

                var valuesElement = new XElement(XmlSpectrum,
                    new XAttribute(XmlType, spectrum.Id),
                    new XAttribute(XmlStartValue, spectrum.StartValue),
                    new XAttribute(XmlResolution, spectrum.Resolution));
                // Each entry of GetValues becomes its own value child, in sequence order. Start
                // value and resolution are stored once as attributes rather than per value.
                var valueElements = spectrum.GetValues().Select(v => new XElement(XmlValue, v));
                valuesElement.Add(valueElements);
                values.Add(valuesElement);
            }
            return values;
        }

        /// <summary>
        /// Converts a <see cref="TParameter"/> into a Xml element. 
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private XElement ToXmlElement(TParameter parameter, float? sFactorPercentage, bool deviceFormat, TToleranceMethode toleranceMethod)
        {
            // When deviceFormat is set, the parameter is first converted to device form according
            // to the tolerance method. Then a CalcSFactorsOnDevice attribute is written, true only
            // when calcSFactorsOnDevice is 1, followed by ten named parameter sets. The
            // GetParameter overload used for each set follows the type of the field passed.
            XElement parameterData = new XElement(XmlParameterSets);
            
            if (deviceFormat)
            {
                BYKmacWrapper.ConvertTParameterToDeviceFormat(toleranceMethod, ref parameter);
            }
            
            parameterData.Add(new XAttribute("CalcSFactorsOnDevice", parameter.calcSFactorsOnDevice == 1));
            // ps_45asN15 is written under the name "45as-15". The set names are fixed strings, so
            // renaming a field does not change the XML.
            parameterData.Add(GetParameter(parameter.ps_45asN15, "45as-15", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_45as15, "45as15", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_45as25, "45as25", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_45as45, "45as45", deviceFormat));            
            parameterData.Add(GetParameter(parameter.ps_45as75, "45as75", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_45as110, "45as110", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_all, "all", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_E15, "E15", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_E45, "E45", deviceFormat));
            parameterData.Add(GetParameter(parameter.ps_E75, "E75", deviceFormat));
            return parameterData;
        }

        /// <summary>
        /// Converts a settings instance into a Xml element.
        /// </summary>
        /// <param name="data">The settings instance.</param>
        private XElement ToXmlElement(ref TStandard std, ref TSettings data, IEnumerable<MeasureValue> values, bool deviceFormat)
        {
            // Writes the settings element as a flat list of named settings built by CreateSetting,
            // most of them on/off values taken from bit flags in the settings. Counts appear only
            // when above 0. The trafo catalog number appears only when exactly one measured value
            // carries one.
            XElement settingsData = new XElement(XmlSettings);

            settingsData.Add(CreateSetting("Statistic Display", BYKmacConversion.ConvertStatisticDisplay(data.Average)));
            settingsData.Add(CreateSetting("SMC", data.smc));
            if (std.CountMeasureStd > 0)
            {
                settingsData.Add(CreateSetting("Count measure std", std.CountMeasureStd));
            }
            if (std.CountMeasure > 0)
            {
                settingsData.Add(CreateSetting("Count measure", std.CountMeasure));
            }
            settingsData.Add(CreateSetting(XmlFluoroLimitControl, ToBoolString(data.fluorescenceLimitOn)));
            settingsData.Add(CreateSetting(XmlFluoroLimit, data.fluorescenceLimit));
            settingsData.Add(CreateSetting("Temp Control", ToBoolString(data.TempControl)));
            // Temperature alarm limits are written when temperature control is on, or always
            // outside device format, and in both cases only if both limits are nonzero. For
            // example, TempControl 0 in device format writes neither limit, and a minimum of 0
            // with a maximum of 40 writes neither in any format.
            if (data.TempControl != 0 || !deviceFormat)
            {
                if (data.TempAlarmMin != 0 && data.TempAlarmMax != 0)
                {
                    settingsData.Add(CreateSetting("Temp Alarm min", BYKmacConversion.ConvertTemperature(data.TempAlarmMin)));
                    settingsData.Add(CreateSetting("Temp Alarm max", BYKmacConversion.ConvertTemperature(data.TempAlarmMax)));
                }
            }
            settingsData.Add(CreateSetting("Ill / Obs", BYKmacConversion.ConvertIlluminationObserver(data.IlluminantObserver)));
            settingsData.Add(CreateSetting("Tolerance Methode", BYKmacConversion.ConvertToleranceMethodeToString(data.ToleranceMethode)));
            settingsData.Add(CreateSetting("Display Angle -15", ToBool((data.DisplayAnglesFlag & TDisplayAngles.DA_n15) != 0)));
            settingsData.Add(CreateSetting("Display Angle 15", ToBool((data.DisplayAnglesFlag & TDisplayAngles.DA_15) != 0)));
            settingsData.Add(CreateSetting("Display Angle 25", ToBool((data.DisplayAnglesFlag & TDisplayAngles.DA_25) != 0)));
            settingsData.Add(CreateSetting("Display Angle 45", ToBool((data.DisplayAnglesFlag & TDisplayAngles.DA_45) != 0)));
            settingsData.Add(CreateSetting("Display Angle 75", ToBool((data.DisplayAnglesFlag & TDisplayAngles.DA_75) != 0)));
            settingsData.Add(CreateSetting("Display Angle 110", ToBool((data.DisplayAnglesFlag & TDisplayAngles.DA_110) != 0)));
            // Flop and dmax test with == against the flag, while the other flags test with != 0.
            // For a single-bit flag both give the same result; for a multi-bit flag, == needs all
            // of its bits set.
            settingsData.Add(CreateSetting("Flop", ToBool((data.DisplayScaleFlag & TScaleDisplay.Flop) == TScaleDisplay.Flop)));
            settingsData.Add(CreateSetting("dmax", ToBool((data.DisplayScaleFlag & TScaleDisplay.dMax) == TScaleDisplay.dMax)));
            settingsData.Add(CreateSetting("LORVENEX 15", ToBool((data.EffectFlag & TEffectFlag.LORVENEX15) != 0)));
            settingsData.Add(CreateSetting("LORVENEX 45", ToBool((data.EffectFlag & TEffectFlag.LORVENEX45) != 0)));
            settingsData.Add(CreateSetting("LORVENEX 75", ToBool((data.EffectFlag & TEffectFlag.LORVENEX75) != 0)));
            settingsData.Add(CreateSetting("Glint 25", ToBool((data.EffectFlag & TEffectFlag.GLINT25) != 0)));
            settingsData.Add(CreateSetting("Glint 45", ToBool((data.EffectFlag & TEffectFlag.GLINT45) != 0)));
            settingsData.Add(CreateSetting("Glint 75", ToBool((data.EffectFlag & TEffectFlag.GLINT75) != 0)));
            settingsData.Add(CreateSetting("Graininess", ToBool((data.EffectFlag & TEffectFlag.G) != 0)));
            settingsData.Add(CreateSetting("Diffuse coarseness", ToBool((data.EffectFlag & TEffectFlag.DC) != 0)));
            settingsData.Add(CreateSetting("Coarseness", ToBool((data.EffectFlag & TEffectFlag.C) != 0)));
            settingsData.Add(CreateSetting("dStotal", ToBool((data.EffectFlag & TEffectFlag.dSTotal) != 0)));
            settingsData.Add(CreateSetting("dEAvg", ToBool((data.DisplayScaleFlag & TScaleDisplay.dEAvg) != 0)));
            settingsData.Add(CreateSetting("dEtotal", ToBool((data.DisplayScaleFlag & TScaleDisplay.dETotal) != 0)));
            settingsData.Add(CreateSetting("dSEtotal", ToBool((data.DisplayScaleFlag & TScaleDisplay.dSETotal) != 0)));
            settingsData.Add(CreateSetting("Display Lab", ToBool((data.DisplayScaleFlag & TScaleDisplay.Lab) != 0)));
            settingsData.Add(CreateSetting("Display LCh", ToBool((data.DisplayScaleFlag & TScaleDisplay.LCh) != 0)));
            settingsData.Add(CreateSetting("passFail_dE", ToBool((data.Flag & TSettingsFlag.PassFaildE) != 0)));
            settingsData.Add(CreateSetting("passFail_dEAvg", ToBool((data.Flag & TSettingsFlag.PassFaildEAvg) != 0)));
            settingsData.Add(CreateSetting("passFail_dEtotal", ToBool((data.Flag & TSettingsFlag.PassFaildEtotal) != 0)));
            settingsData.Add(CreateSetting("passFail_dG", ToBool((data.Flag & TSettingsFlag.PassFaildG) != 0)));
            settingsData.Add(CreateSetting("passFail_dS", ToBool((data.Flag & TSettingsFlag.PassFaildS) != 0)));
            settingsData.Add(CreateSetting("passFail_dSEtotal", ToBool((data.Flag & TSettingsFlag.PassFaildSEtotal) != 0)));
            settingsData.Add(CreateSetting("passFail_dStotal", ToBool((data.Flag & TSettingsFlag.PassFaildStotal) != 0)));
            settingsData.Add(CreateSetting("passFail_LabCh", ToBool((data.Flag & TSettingsFlag.PassFailLabCh) != 0)));
            if (values != null)
            {
                // A zero catalog number counts as none, just like null. The query is deferred and
                // runs twice, once for Count and again for First. Example: values with null, 0 and
                // 1234 give a count of 1 and write "Trafo CatNo" 1234. Values with 1234 and 5678
                // throw FormatException.
                IEnumerable<MeasureValue> withTrafoSource = values.Where(m =>
                    m.TrafoCatalogNumber.HasValue && m.TrafoCatalogNumber != default(int));
                int countTrafoSource = withTrafoSource.Count();
                if (countTrafoSource > 1)
                {
                    throw new FormatException("Only one Trafo Source allowed.");
                }
                else if (countTrafoSource == 1)
                {
                    MeasureValue value = withTrafoSource.First();
                    settingsData.Add(CreateSetting("Trafo CatNo", value.TrafoCatalogNumber.Value));   
                }
                
            }
            return settingsData;
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="parameterSet">The parameter set.</param>
        /// <param name="name">The name.</param>
        private XElement GetParameter(TParameterSet parameterSet, String name, bool deviceFormat)
        {

            // Writes one parameter set under the given name, with one item per tolerance that is
            // not the float-null marker. Item names are fixed short labels such as "mL", "War" or
            // "stdErr_dE".
            XElement parameter = new XElement(XmlParameterSet);
            parameter.Add(new XAttribute(Xmlname, name));
            if (IsValidTolerance(parameterSet.mL, deviceFormat))
            {
                parameter.Add(GetParameterItem("mL", GetFloatValue(parameterSet.mL, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pL, deviceFormat))
            {
                parameter.Add(GetParameterItem("pL", GetFloatValue(parameterSet.pL, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.ma, deviceFormat))
            {
                parameter.Add(GetParameterItem("ma", GetFloatValue(parameterSet.ma, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pa, deviceFormat))
            {
                parameter.Add(GetParameterItem("pa", GetFloatValue(parameterSet.pa, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.mb, deviceFormat))
            {
                parameter.Add(GetParameterItem("mb", GetFloatValue(parameterSet.mb, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pb, deviceFormat))
            {
                parameter.Add(GetParameterItem("pb", GetFloatValue(parameterSet.pb, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.mC, deviceFormat))
            {
                parameter.Add(GetParameterItem("mC", GetFloatValue(parameterSet.mC, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pC, deviceFormat))
            {
                parameter.Add(GetParameterItem("pC", GetFloatValue(parameterSet.pC, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.mH, deviceFormat))
            {
                parameter.Add(GetParameterItem("mH", GetFloatValue(parameterSet.mH, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pH, deviceFormat))
            {
                parameter.Add(GetParameterItem("pH", GetFloatValue(parameterSet.pH, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("War", GetFloatValue(parameterSet.warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("Failed", GetFloatValue(parameterSet.failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.sigma, deviceFormat))
            {
                parameter.Add(GetParameterItem("s", GetFloatValue(parameterSet.sigma, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.gL, deviceFormat))
            {
                parameter.Add(GetParameterItem("gL", GetFloatValue(parameterSet.gL, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.ga, deviceFormat))
            {
                parameter.Add(GetParameterItem("ga", GetFloatValue(parameterSet.ga, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.gb, deviceFormat))
            {
                parameter.Add(GetParameterItem("gb", GetFloatValue(parameterSet.gb, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.gC, deviceFormat))
            {
                parameter.Add(GetParameterItem("gC", GetFloatValue(parameterSet.gC, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.gH, deviceFormat))
            {
                parameter.Add(GetParameterItem("gH", GetFloatValue(parameterSet.gH, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.gE, deviceFormat))
            {
                parameter.Add(GetParameterItem("gE", GetFloatValue(parameterSet.gE, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.stdErr, deviceFormat))
            {
                parameter.Add(GetParameterItem("stdErr_dE", GetFloatValue(parameterSet.stdErr, deviceFormat)));   
            }
            // The last four fields are written only outside device format and go out as stored,
            // which is what GetFloatValue would return there anyway.
            if (!deviceFormat && IsValidTolerance(parameterSet.rotationAngle, deviceFormat))
            {
                parameter.Add(GetParameterItem("rotationAngle", parameterSet.rotationAngle));   
            }
            if (!deviceFormat && IsValidTolerance(parameterSet.coo, deviceFormat))
            {
                parameter.Add(GetParameterItem("coo", parameterSet.coo));   
            }
            if (!deviceFormat && IsValidTolerance(parameterSet.loo, deviceFormat))
            {
                parameter.Add(GetParameterItem("loo", parameterSet.loo));   
            }
            if (!deviceFormat && IsValidTolerance(parameterSet.sFactorPercentage, deviceFormat))
            {
                parameter.Add(GetParameterItem("sFactorPercentage", parameterSet.sFactorPercentage));   
            }
            return parameter;
        }

        /// <summary>
        /// Only the float-null marker counts as missing. Zero and negative tolerances are valid and
        /// get written.
        /// </summary>
        private bool IsValidTolerance(float value, bool deviceFormat)
        {
            return !NumberRange.IsFloatNull(value);
        }

        /// <summary>
        /// Outside device format the value passes through unchanged, including the float-null
        /// marker.
        /// </summary>
        private float GetFloatValue(float value, bool deviceFormat)
        {
            // null values from the device are not send, but 0. The csv data in the xml must be the same. -> convert null to 0.
            if (deviceFormat && NumberRange.IsFloatNull(value))
            {
                return 0f;
            }
            return value;
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="parameterSet">The parameter set.</param>
        /// <param name="name">The name.</param>
        private XElement GetParameter(TParameterSetAll parameterSet, String name, bool deviceFormat)
        {

            // Writes the "all" set using the same item labels as the per-angle sets, so a reader
            // must map the labels back through this table. For example, p_Grain_warning goes out
            // as "pL", n_Grain_warning as "mL", dEavg_warning as "War" and XValue_failed as
            // "stdErr_dE".
            XElement parameter = new XElement(XmlParameterSet);
            parameter.Add(new XAttribute(Xmlname, name));
            if (IsValidTolerance(parameterSet.p_Grain_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("pL", GetFloatValue(parameterSet.p_Grain_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.n_Grain_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("mL", GetFloatValue(parameterSet.n_Grain_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.p_Grain_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("pa", GetFloatValue(parameterSet.p_Grain_failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.n_Grain_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("ma", GetFloatValue(parameterSet.n_Grain_failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pro_Grain_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("pb", GetFloatValue(parameterSet.pro_Grain_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pro_Grain_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("mb", GetFloatValue(parameterSet.pro_Grain_failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.tol_G, deviceFormat))
            {
                parameter.Add(GetParameterItem("pC", GetFloatValue(parameterSet.tol_G, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pro_Warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("pH", GetFloatValue(parameterSet.pro_Warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pro_Failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("mH", GetFloatValue(parameterSet.pro_Failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dEavg_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("War", GetFloatValue(parameterSet.dEavg_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dEavg_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("Failed", GetFloatValue(parameterSet.dEavg_failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dETotal_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("s", GetFloatValue(parameterSet.dETotal_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dETotal_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("gL", GetFloatValue(parameterSet.dETotal_failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dSTotal_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("ga", GetFloatValue(parameterSet.dSTotal_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dSTotal_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("gb", GetFloatValue(parameterSet.dSTotal_failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dSETotal_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("gC", GetFloatValue(parameterSet.dSETotal_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.dSETotal_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("gH", GetFloatValue(parameterSet.dSETotal_failed, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.XValue_warning, deviceFormat))
            {
                parameter.Add(GetParameterItem("gE", GetFloatValue(parameterSet.XValue_warning, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.XValue_failed, deviceFormat))
            {
                parameter.Add(GetParameterItem("stdErr_dE", GetFloatValue(parameterSet.XValue_failed, deviceFormat)));   
            }            
            return parameter;
        }
        
        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="parameterSet">The parameter set.</param>
        /// <param name="name">The name.</param>
        private XElement GetParameter(TParameterSetTexture parameterSet, String name, bool deviceFormat)
        {

            // Uses the same labelling scheme for texture sets, with six labels only:
            // pro_warning_tol_S as "pC", pro_failed_tol_S as "mC", tol_Grade as "pH", tol_GF as
            // "mH", warning_tol_S as "War" and failed_tol_S as "Failed".
            XElement parameter = new XElement(XmlParameterSet);
            parameter.Add(new XAttribute(Xmlname, name));
            if (IsValidTolerance(parameterSet.pro_warning_tol_S, deviceFormat))
            {
                parameter.Add(GetParameterItem("pC", GetFloatValue(parameterSet.pro_warning_tol_S, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.pro_failed_tol_S, deviceFormat))
            {
                parameter.Add(GetParameterItem("mC", GetFloatValue(parameterSet.pro_failed_tol_S, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.tol_Grade, deviceFormat))
            {
                parameter.Add(GetParameterItem("pH", GetFloatValue(parameterSet.tol_Grade, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.tol_GF, deviceFormat))
            {
                parameter.Add(GetParameterItem("mH", GetFloatValue(parameterSet.tol_GF, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.warning_tol_S, deviceFormat))
            {
                parameter.Add(GetParameterItem("War", GetFloatValue(parameterSet.warning_tol_S, deviceFormat)));
            }
            if (IsValidTolerance(parameterSet.failed_tol_S, deviceFormat))
            {
                parameter.Add(GetParameterItem("Failed", GetFloatValue(parameterSet.failed_tol_S, deviceFormat)));
            }
            return parameter;
        }

        /// <summary>
        /// Gets the parameter item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        private XElement GetParameterItem(String name, double value)
        {
            // The value becomes the element text, widened to double when a float is passed, and
            // the label goes into the Xmlname attribute. For example, ("pL", 1.5f) gives an
            // XmlParameter element with text 1.5 and name pL.
            XElement item = new XElement(XmlParameter, value);
            item.Add(new XAttribute(Xmlname, name));
            return item;
        }
    }
}
