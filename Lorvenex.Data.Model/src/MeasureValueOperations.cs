/*
 * Derives, converts and averages measurement records. Recalculation keeps the raw device scale
 * values and adds sparkle grades and color scale values computed from them. Copy makes a deep copy
 * by serializing to XML and parsing the result back, and every conversion and averaging method
 * works on such a copy or on a newly built record. Trafo conversion subtracts or adds difference
 * spectra and effect scale values stored in a standard. Compensation adds or removes correction
 * spectra. The parameter helpers map a caller's index through TranslateParameterIndex before
 * reading or writing the tag item.
 */
using Lorvenex.Data.Math;
using Lorvenex.Data.Math.SpectroGuide;
using Lorvenex.Data.Math.SpectroProfiler;
using Lorvenex.Data.Model;
using Lorvenex.Properties;
using Lorvenex.Data.Services;
using Lorvenex.Data.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Lorvenex.Data
{
    public static class MeasureValueOperations
    {
        public static void RemoveCalculatedScaleValues(MeasureValue measureValue)
        {
            // ToList takes a snapshot of the non-raw scale values before any removal, so the
            // record's collection is not changed while it is still being enumerated; values
            // without an Id are skipped because removal works by Id.
            foreach (ScaleValue item in measureValue.GetScaleValues().Where(value => !NumberRange.IsRawDeviceScale(value)).ToList())
            {
                if (item.Id.HasValue)
                    measureValue.RemoveScaleValue(item.Id.Value);
            }
        }

        public static void RecalculatAndSetScaleValues(MeasureValue measureValue, TIlluminationObserver illuminationObserver, bool fluoLimitOn, float? fluoLimit)
        {
            // Each recalculated value replaces any existing value with the same Id, so raw values
            // come back unchanged and calculated ones are overwritten or added.
            foreach (ScaleValue item in RecalculatScaleValues(measureValue, illuminationObserver, fluoLimitOn, fluoLimit))
            {
                measureValue.ReplaceScaleValue(item);
            }
        }

        public static List<ScaleValue> RecalculatScaleValues(MeasureValue measureValue, TIlluminationObserver illuminationObserver, bool fluoLimitOn, float? fluoLimit)
        { 
            // With the limit switched on, a value is required; with it switched off, fluoLimit is
            // ignored and the default limit is used further down.
            if (fluoLimitOn && !fluoLimit.HasValue)
                throw new ArgumentNullException("fluoLimit");

            // Only raw device scale values are carried over, so earlier calculated values are
            // rebuilt rather than reused.
            List< ScaleValue> ret = new List<ScaleValue>(measureValue.GetScaleValues().Where(NumberRange.IsRawDeviceScale));

            // A sparkle grade that the device already delivered is kept; one is computed only when
            // it is absent and both its intensity and its area are present.
            if (ret.All(v => v.Id != NumberRange.ScaleIdSparkleGrade15))
                CalcAndAddSparkleGrade(ret, measureValue.GetSparkleInt15(), measureValue.GetSparkleArea15(), NumberRange.ScaleIdSparkleGrade15);

            if (ret.All(v => v.Id != NumberRange.ScaleIdSparkleGrade45))
                CalcAndAddSparkleGrade(ret, measureValue.GetSparkleInt45(), measureValue.GetSparkleArea45(), NumberRange.ScaleIdSparkleGrade45);

            if (ret.All(v => v.Id != NumberRange.ScaleIdSparkleGrade75))
                CalcAndAddSparkleGrade(ret, measureValue.GetSparkleInt75(), measureValue.GetSparkleArea75(), NumberRange.ScaleIdSparkleGrade75);

            UserTypeValue illuminationObserverValue = BYKmacConversion.ConvertIlluminationObserver(illuminationObserver);

            // When the illumination/observer cannot be converted, the result holds only the raw
            // values and sparkle grades, with no color values.
            if (illuminationObserverValue == null)
                return ret;

            float fluo = BYKmacWrapper.DefaultLimitFluoro;

            if (fluoLimitOn)
            {
                fluo = (float)fluoLimit;
            }

            foreach (ScaleValue colorItem in BYKmacMath.Instance.GetColor(measureValue, illuminationObserverValue, fluo).GetScaleValues())
            {                
                // A color value replaces any entry in the list with the same Id, so the list ends
                // up with a single entry per color Id.
                ScaleValue remove = ret.FirstOrDefault(s => s.Id == colorItem.Id);

                if (remove != null)
                    ret.Remove(remove);

                ret.Add(colorItem);
            }

            return ret;
        }

        public static string MeasureValueAsString(MeasureValue measureValue)
        {
            if (measureValue == null)
            {
                throw new ArgumentNullException("measureValue");
            }

            // The record is written as unformatted XML text; MeasureValueFromString reads this
            // form back, and Copy relies on that round trip.
            return XmlElementWriters.Default.ToXmlDocument(measureValue, XmlOption.ByMeasureValueSetting, FormatOption.NoFormat, false).ToString(SaveOptions.DisableFormatting);
        }

        public static MeasureValue MeasureValueFromString(string content)
        {
            if (content == null)
            {
                return null;
            }

            // A null string gives null, but malformed text makes XDocument.Parse throw rather than
            // return null.
            XDocument document = XDocument.Parse(content);
            XmlElementParser parser = XmlElementParsers.Default;
            return (MeasureValue)parser.Load(document);
        }

        public static bool HasEffectValues(this MeasureValue measureValue)
        {
            List<int?> ids = measureValue.GetScaleValues().Select(s => s.Id).ToList();
            // All seven effect Ids (sparkle intensity and area at 15, 45 and 75, and graininess)
            // must be present; one missing Id makes the result false.
            return ids.Contains(NumberRange.ScaleIdSparkleInt15)
                && ids.Contains(NumberRange.ScaleIdSparkleInt45)
                && ids.Contains(NumberRange.ScaleIdSparkleInt75)
                && ids.Contains(NumberRange.ScaleIdSparkleArea15)
                && ids.Contains(NumberRange.ScaleIdSparkleArea45)
                && ids.Contains(NumberRange.ScaleIdSparkleArea75)
                && ids.Contains(NumberRange.ScaleIdGraininess);
        }

        public static MeasureValue Copy(MeasureValue source, bool newGuid = true)
        {
            // The XML round trip yields an independent object graph, so later changes to the copy
            // leave the source untouched.
            MeasureValue copy = MeasureValueFromString(MeasureValueAsString(source));

            // With newGuid false, the copy keeps the source's Guid; ToTrafo uses this to keep the
            // trafo master's identity.
            if (newGuid)
                copy.Guid = Guid.NewGuid();

            return copy;
        }

        public static MeasureValue ConvertTrafoMode(MeasureValue measureValue, MeasureValue standardSpectrum, bool revert, bool withCorrSpec = false)
        {
            MeasureValue measureValueCopy = Copy(measureValue);
            if (standardSpectrum == null)
            {
                throw new ArgumentException("spectrum");
            }
            // A standard without trafo mode leaves the values unchanged, apart from the fresh Guid
            // given by Copy.
            if (!standardSpectrum.GetHasTrafoMode())
            {
                return measureValueCopy;
            }
            // These are the base angle ids; each mod number shifts them into a spectrum group, and
            // +3000 gives the matching trafo difference spectrum, so angle 45 in group 1000 is
            // read from 1045 and its trafo spectrum from 4045.
            int[] values = new int[] { -15, 15, 25, 45, 75, 110 };
            foreach (int modNumber in withCorrSpec ? new int[] { 0, 1000, 2000 } : new int[] { 0 })
            {
                foreach(int value in values)
                {
                    int id = value + modNumber;
                    // Any trafo difference spectrum held by the measurement itself is dropped
                    // first, so the result never carries one.
                    Spectrum existingSpec = measureValueCopy.GetSpectrum(id + 3000);
                    if (existingSpec != null)
                    {
                        measureValueCopy.RemoveSpectrum(existingSpec.Id.Value);
                    }
                    // The base group (offset 0) always passes, because its largest id is 110; ids
                    // in groups 1000 and 2000 start at 985, so those spectra are converted only
                    // when the measurement is compensated.
                    if(id <= 110 || measureValueCopy.IsCompensated() == true)
                    {
                        Spectrum standardSpec = standardSpectrum.GetSpectrum(id + 3000);
                        Spectrum measureSpec = measureValueCopy.GetSpectrum(id);
                        if (measureSpec != null && standardSpec != null)
                        {
                            float[] specValsNew = measureSpec.GetValues();
                            float[] standardSpecVals = standardSpec.GetValues();
                            if (specValsNew.Length != standardSpecVals.Length)
                            {
                                throw new ArgumentException("Different scan length not allowed for trafo mode conversion.");
                            }
                            for (int i = 0; i < specValsNew.Length; i++)
                            {
                                // The standard's difference is subtracted to convert, or added
                                // back to revert; a measured 0.50 with a standard value of 0.02
                                // becomes 0.48, and reverting 0.48 gives 0.50 again.
                                specValsNew[i] = revert ? specValsNew[i] + standardSpecVals[i] : specValsNew[i] - standardSpecVals[i];
                            }
                            // The spectrum is rebuilt under the same id with the new values and
                            // the measured spectrum's start value and resolution.
                            measureValueCopy.RemoveSpectrum(id);
                            Spectrum transformedSpec = new Spectrum(id, specValsNew);
                            transformedSpec.Resolution = measureSpec.Resolution;
                            transformedSpec.StartValue = measureSpec.StartValue;
                            measureValueCopy.AddSpectrum(transformedSpec);
                        }
                    }    
                }
            }

            // The seven effect scale values are shifted by the standard's matching trafo scale
            // values in the same direction as the spectra.
            ConvertTrafoMode(NumberRange.ScaleIdSparkleInt15, NumberRange.ScaleIdTrafoSparkleInt15, measureValueCopy, standardSpectrum, revert);
            ConvertTrafoMode(NumberRange.ScaleIdSparkleInt45, NumberRange.ScaleIdTrafoSparkleInt45, measureValueCopy, standardSpectrum, revert);
            ConvertTrafoMode(NumberRange.ScaleIdSparkleInt75, NumberRange.ScaleIdTrafoSparkleInt75, measureValueCopy, standardSpectrum, revert);
            ConvertTrafoMode(NumberRange.ScaleIdSparkleArea15, NumberRange.ScaleIdTrafoSparkleArea15, measureValueCopy, standardSpectrum, revert);
            ConvertTrafoMode(NumberRange.ScaleIdSparkleArea45, NumberRange.ScaleIdTrafoSparkleArea45, measureValueCopy, standardSpectrum, revert);
            ConvertTrafoMode(NumberRange.ScaleIdSparkleArea75, NumberRange.ScaleIdTrafoSparkleArea75, measureValueCopy, standardSpectrum, revert);
            ConvertTrafoMode(NumberRange.ScaleIdGraininess, NumberRange.ScaleIdTrafoGraininess, measureValueCopy, standardSpectrum, revert);

            return measureValueCopy;
        }

        private static void ConvertTrafoMode(int id, int trafoId, MeasureValue spectrum, MeasureValue standardSpectrum, bool revert)
        {
            ScaleValue scaleValue1 = spectrum.GetScaleValue(id);
            ScaleValue scaleValue2 = standardSpectrum.GetScaleValue(trafoId);
            // A missing value or a value marked as float-null on either side leaves the measured
            // value as it is.
            if (scaleValue1 == null || scaleValue2 == null || NumberRange.IsFloatNull(scaleValue1.Value) || NumberRange.IsFloatNull(scaleValue2.Value))
            {
                return;
            }
            // The adjusted value is assigned to the scale value fetched from the copy, which
            // ConvertTrafoMode then returns.
            scaleValue1.Value = revert ? scaleValue1.Value + scaleValue2.Value : scaleValue1.Value - scaleValue2.Value;
        }

        public static MeasureValue ToTrafo(MeasureValue trafoMaster, MeasureValue deviceSpectrum, bool withCorrSpec = false, bool labVersion = false)
        {
            if (trafoMaster == null || deviceSpectrum == null)
            {
                return null;
            }
            // The master's Guid is kept, while the device fields copied below and the
            // TrafoCatalogNumber make the record belong to the device.
            MeasureValue trafoValue = Copy(trafoMaster, false);
            trafoValue.CatalogNumber = deviceSpectrum.CatalogNumber;
            trafoValue.SerialNumber = deviceSpectrum.SerialNumber;
            trafoValue.TimestampWithOffset = deviceSpectrum.TimestampWithOffset;
            trafoValue.TrafoCatalogNumber = trafoMaster.CatalogNumber;
            trafoValue.IsTrafoSource = false;
            int[] values = new int[] { -15, 15, 25, 45, 75, 110 };
            int[] modNumbers = withCorrSpec ? new int[] { 0, 1000, 2000 } : new int[] { 0 };

            // For this device group the correction spectra and the corr spec scale value are
            // always stripped; outside the lab version the result then has no difference spectra
            // or trafo scale values computed.
            if (DeviceGroup.IsBYKmac(deviceSpectrum.GetDeviceInfo()))
            {
                RemoveCabCEmSpectrums(trafoValue);

                if (!labVersion) // LORVENEX-mac i trafoMaster.is_trafo_source = 0/FALSE/false
                    return trafoValue;
            }

            foreach (int modNumber in modNumbers)
            {
                foreach (int value in values)
                {
                    int measurementAngleId = value + modNumber;
                    int trafoId = measurementAngleId + 3000;
                    // The trafo spectrum is removed even when no new difference can be computed,
                    // so a stale one from the master copy never remains.
                    trafoValue.RemoveSpectrum(trafoId);
                    Spectrum trafoMasterSpectrum = trafoMaster.GetSpectrum(measurementAngleId);
                    Spectrum deviceSpectrum2 = deviceSpectrum.GetSpectrum(measurementAngleId);
                    if (trafoMasterSpectrum != null && deviceSpectrum2 != null)
                    {
                        if (trafoMasterSpectrum.GetValues() == null || deviceSpectrum2.GetValues() == null)
                        {
                            throw new ArgumentException("Missing values in trafo mode.");
                        }
                        float[] masterValues = trafoMasterSpectrum.GetValues();
                        float[] values2 = deviceSpectrum2.GetValues();
                        if (trafoMasterSpectrum.GetValues().Length != deviceSpectrum2.GetValues().Length)
                        {
                            throw new ArgumentException("Different scan length not allowed for trafo mode.");
                        }
                        List<float> trafoDifferences = new List<float>();
                        for (int i = 0; i < masterValues.Length; i++)
                        {
                            // Each difference is device minus master: master values [10, 20] and
                            // device values [11, 19] at angle 45 give trafo spectrum 3045 with [1,
                            // -1].
                            trafoDifferences.Add(values2[i] - masterValues[i]);
                        }
                        Spectrum trafoSpectrum = new Spectrum(trafoId, trafoDifferences);
                        trafoSpectrum.Resolution = trafoMasterSpectrum.Resolution;
                        trafoSpectrum.StartValue = trafoMasterSpectrum.StartValue;
                        trafoValue.AddSpectrum(trafoSpectrum);
                    }
                }
            }
            // Effect scale values get the same device minus master difference, stored under their
            // trafo Ids.
            CalcTrafoDifferenz(NumberRange.ScaleIdSparkleInt15, NumberRange.ScaleIdTrafoSparkleInt15, trafoMaster, deviceSpectrum, trafoValue);
            CalcTrafoDifferenz(NumberRange.ScaleIdSparkleInt45, NumberRange.ScaleIdTrafoSparkleInt45, trafoMaster, deviceSpectrum, trafoValue);
            CalcTrafoDifferenz(NumberRange.ScaleIdSparkleInt75, NumberRange.ScaleIdTrafoSparkleInt75, trafoMaster, deviceSpectrum, trafoValue);
            CalcTrafoDifferenz(NumberRange.ScaleIdSparkleArea15, NumberRange.ScaleIdTrafoSparkleArea15, trafoMaster, deviceSpectrum, trafoValue);
            CalcTrafoDifferenz(NumberRange.ScaleIdSparkleArea45, NumberRange.ScaleIdTrafoSparkleArea45, trafoMaster, deviceSpectrum, trafoValue);
            CalcTrafoDifferenz(NumberRange.ScaleIdSparkleArea75, NumberRange.ScaleIdTrafoSparkleArea75, trafoMaster, deviceSpectrum, trafoValue);
            CalcTrafoDifferenz(NumberRange.ScaleIdGraininess, NumberRange.ScaleIdTrafoGraininess, trafoMaster, deviceSpectrum, trafoValue);

            return trafoValue;
        }

        private static void CalcAndAddSparkleGrade(List<ScaleValue> values, ScaleValue si, ScaleValue sa, int id)
        {
            // Without both intensity and area no grade can be formed, so nothing is added for that
            // angle.
            if (si == null || sa == null)
                return;
            
            float grade = BYKmacMath.Instance.GetSparkleGrade(si.Value, sa.Value);

            values.Add(new ScaleValue(id, grade));

        }

        private static void CalcTrafoDifferenz(int id, int trafoId, MeasureValue trafoMaster, MeasureValue deviceSpectrum, MeasureValue result)
        {
            ScaleValue scaleValue1 = trafoMaster.GetScaleValue(id);
            ScaleValue scaleValue2 = deviceSpectrum.GetScaleValue(id);
            // When either record lacks the value, the result keeps whatever the master copy held
            // under the trafo Id.
            if (scaleValue1 == null || scaleValue2 == null)
            {
                return;
            }
            result.ReplaceScaleValue(new ScaleValue(trafoId, scaleValue2.Value - scaleValue1.Value));
        }

        private static void RemoveCabCEmSpectrums(MeasureValue measureValue)
        {
            if (measureValue == null)
                return;

            int[] values = new int[] { -15, 15, 25, 45, 75, 110 };
            // Groups 1000 and 2000 hold the correction spectra; ids missing from the record are
            // passed to RemoveSpectrum as well.
            foreach (int modeNumber in new int[] { 1000, 2000 })
            {
                foreach (int value in values)
                {
                    measureValue.RemoveSpectrum(value + modeNumber);
                }
            }
            measureValue.RemoveScaleValue(NumberRange.ScaleIdCorrSpec);
        }

        /// <summary>
        /// Wenn der Standard nicht anliegt: Mittelwert D65/10degree Grenzwert 33% Default
        /// </summary>
        public static MeasureValue ToAverage(IEnumerable<MeasureValue> measureValues, StandardFascade standard)
        {
            if (standard == null)
            {
                return ToAverage(measureValues, IllObsEnum.D65_10, 0.33f);
            }

            // With a standard present, its own illumination/observer and fluorescence limit are
            // used; both must have values.
            return ToAverage(measureValues, standard.IllObs.Value, standard.FluoroLimit.Value);
        }

        public static MeasureValue ToAverageSpectroGuide(IEnumerable<MeasureValue> measureValues, StandardFascade standard, MeasureValue target)
        {
            return ToAverageSolidColorInternal(measureValues, standard, target, DeviceFamily.SpectroGuideFamily);
        }

        public static MeasureValue ToAverageSpectroProfiler(IEnumerable<MeasureValue> measureValues, StandardFascade standard, MeasureValue target)
        {
            return ToAverageSolidColorInternal(measureValues, standard, target, DeviceFamily.SpectroProfilerFamily);
        }

        private static MeasureValue ToAverageSolidColorInternal(IEnumerable<MeasureValue> measureValues, StandardFascade standard, MeasureValue target, DeviceFamily deviceFamily)
        {
            // The input is enumerated once into a list, which is used both for averaging and for
            // the sample copies below.
            List<MeasureValue> values = measureValues.ToList();
            MeasureValue result = ToAverageNonLorvenexMac(values);

            // Appearance files linked to the averaged record are deleted through a repository
            // bound to that record before their information entries are cleared.
            MeasureValueAppearanceFileRepository repository = new MeasureValueAppearanceFileRepository(result);
            foreach (AppearanceFileInformation item in result.GetAppearanceFileInformations())
            {
                repository.DeleteAppearanceFile(item.Guid);
            }

            result.ClearAppearanceFileInformations();
            result.RemoveMeasureValue(1);
            result.RemoveMeasureValue(2);
            result.RemoveMeasureValue(3);

            result.ClearMeasurementsFromSample();

            // Only the profiler family keeps the individual measurements as samples of the average
            // and computes its solid color values from them; difference values against the target
            // then overwrite entries with the same Id.
            if (deviceFamily == DeviceFamily.SpectroProfilerFamily)
            {
                foreach (MeasureValue value in values)
                {
                    MeasureValue copy = Copy(value); // preventing circular references
                    // Each sample copy has its own samples cleared, so samples are never nested
                    // more than one level deep.
                    copy.ClearMeasurementsFromSample();
                    result.AddMeasurementToSample(copy);
                }

                SolidColorMath.CalculateSolidColorValuesWithSamples(standard, result, target, false, deviceFamily, false, false, false, false, result.GetMeasurementsFromSample().ToList());

                foreach (ScaleValue value in AppearanceMath.Instance.GetDifferenceValues(standard, target, result))
                {
                    result.ReplaceScaleValue(value);
                }
            }
            else
            {
                SolidColorMath.CalculateSolidColorValues(standard, result, target, false, deviceFamily, false, false, false, false);
            }

            return result;
        }

        public static MeasureValue ToAverageSpectroProfiler(IEnumerable<MeasureValue> measureValues, StandardFascade standard)
        {
            return ToAverageSpectroProfiler(measureValues, standard, standard.GetSolidColorSettings(DeviceFamily.SpectroProfilerFamily).ValueSettings.DefaultToleranceGroup.GetSingleOrTrafoSource());
        }

        public static MeasureValue ToAverageSpectroGuide(IEnumerable<MeasureValue> measureValues, StandardFascade standard)
        {
            return ToAverageSpectroGuide(measureValues, standard, standard.GetSolidColorSettings(DeviceFamily.SpectroGuideFamily).ValueSettings.DefaultToleranceGroup.GetSingleOrTrafoSource());
        }

        public static MeasureValue ToAverageNonLorvenexMac(IEnumerable<MeasureValue> measureValues)
        {
            if (measureValues == null)
                return null;

            IList<MeasureValue> measureValueList = (measureValues as IList<MeasureValue> ?? measureValues.ToList());

            int count = measureValueList.Count;

            if (count == 0)
                return null;

            // A single input, or inputs that all reduce to one distinct instance, give a copy with
            // a new Guid instead of an averaged record.
            if (count == 1)
                return Copy(measureValueList.First());

            List<MeasureValue> distinctMeasureValues = measureValueList.Distinct().ToList();

            count = distinctMeasureValues.Count;

            if (count == 1)
                return Copy(distinctMeasureValues.First());

            MeasureValue ret = new MeasureValue(Guid.NewGuid());
            ret.Name = Lorvenex.Properties.Resources.CaptionStatisticEnumAverage;

            // Every spectrum id found in any measurement is averaged, dividing only by the number
            // of measurements that contain that id: [2, 4] and [4, 8] at angle 45 give [3, 6],
            // even when a third measurement has no angle 45.
            foreach (int angleId in distinctMeasureValues.SelectMany(d => d.GetSpectrums()).Where(d => d.Id.HasValue).Select(d => d.Id.Value).Distinct().ToList())
            {
                Spectrum spectrum = ret.GetOrCreateSpectrum(angleId);
                List<Spectrum> measurementSpectrums = distinctMeasureValues.Select(s => s.GetSpectrum(angleId)).Where(s => s != null).ToList();

                spectrum.StartValue = measurementSpectrums.First().StartValue;
                spectrum.Resolution = measurementSpectrums.First().Resolution;

                // The first spectrum fixes the length; any spectrum of a different length aborts
                // the whole average with an exception.
                float[] values = new float[measurementSpectrums.First().GetValues().Length];

                foreach (Spectrum measurementSpectrum in measurementSpectrums)
                {
                    float[] subValues = measurementSpectrum.GetValues();
                    if (subValues.Length != values.Length)
                    {
                        throw new InvalidOperationException("Spectrums do not match in size");
                    }

                    for (int i = 0; i < subValues.Length; ++i)
                    {
                        values[i] += subValues[i];
                    }
                }

                for (int i = 0; i < values.Length; ++i)
                {
                    values[i] /= measurementSpectrums.Count;
                }

                foreach (float value in values)
                {
                    spectrum.AddValue(value);
                }
            }

            // Scale values are averaged only when every distinct measurement has at least one;
            // otherwise the average carries only spectra, the date and the identity fields.
            if (distinctMeasureValues.Count(s => s.GetScaleValues().Any()) == count)
            {
                foreach (int scaleId in distinctMeasureValues.SelectMany(d => d.GetScaleValues()).Where(s => s.Id.HasValue).Select(s => s.Id.Value).Distinct().ToList())
                {
                    List<float> scaleValues = distinctMeasureValues.SelectMany(s => s.GetScaleValues()).Where(v => v.Id == scaleId).Select(d => d.Value).ToList();
                    // Each Id is summarized over the measurements that contain it: values 1, 2 and
                    // 6 give average 3, minimum 1 and maximum 6, plus their standard deviation.
                    ScaleValue scaleValue = new ScaleValue(scaleId, scaleValues.Average()) { MaxValue = scaleValues.Max(), MinValue = scaleValues.Min(), StdDev = scaleValues.StdDev() };
                    ret.Items.Add(scaleValue);
                }
            }

            // The date is set to now as an OLE automation date, overwriting any averaged date
            // value.
            ret.ReplaceScaleValue(new ScaleValue(NumberRange.ScaleIdDate, (float)(DateTime.Now.ToOADate())));
            ret.TimestampWithOffset = DateTime.Now;

            // damit es nm Display geht
            ret.SerialNumber = distinctMeasureValues.Where(d => !string.IsNullOrEmpty(d.SerialNumber)).Select(d => d.SerialNumber).FirstOrDefault();
            // Serial and catalog numbers come from the first measurement that has a non-empty or
            // non-zero one; if none has one, the defaults remain.
            ret.CatalogNumber = distinctMeasureValues.Where(d => d.CatalogNumber != 0).Select(d => d.CatalogNumber).FirstOrDefault();

            return ret;
        }

        public static MeasureValue ToAverage(IEnumerable<MeasureValue> measureValues, UserTypeValue illumination, float fluoroLimit)
        {
            MeasureValue ret = ToAverageNonLorvenexMac(measureValues);

            if (ret == null)
                return null;

            // A null flag from GetFluoroFlag counts as not fluorescent, so the stored value is
            // always 1 or 0.
            bool fluo = BYKmacMath.Instance.GetFluoroFlag(ret, illumination, fluoroLimit) == true;
            ret.ReplaceScaleValue(new ScaleValue(NumberRange.ScaleIdFluoro, fluo ? 1 : 0));

            return ret;
        }

        public static MeasureValue ToUncompensated(MeasureValue measureValue)
        {
            MeasureValue ret = Copy(measureValue, newGuid: true);
            ChangeCompensated(ret, false);
            // The corr spec scale value is dropped only in the uncompensated direction;
            // ToCompensated leaves scale values as they are.
            ret.RemoveScaleValue(NumberRange.ScaleIdCorrSpec);
            return ret;
        }

        public static MeasureValue ToCompensated(MeasureValue measureValue)
        {
            MeasureValue ret = Copy(measureValue, newGuid: true);
            ChangeCompensated(ret, true);
            return ret;
        }

        private static void ChangeCompensated(MeasureValue measureValue, bool compensated)
        {
            // Both directions need the record to pass CanToUncompensated, so compensating also
            // throws when it fails.
            if (!measureValue.CanToUncompensated())
                throw new InvalidOperationException("Operation not allowed: missing CAB_Spec and CEm_Spec.");

            Spectrum CAB_Spec = measureValue.GetSpectrum(1045);
            Spectrum CEm_Spec = measureValue.GetSpectrum(2045);

            foreach (int value in new int[] { -15, 15, 25, 45, 75, 110 })
            {
                Spectrum rawSpec = measureValue.GetSpectrum(value);

                if (rawSpec == null)
                    continue;

                // An angle's own correction spectra (angle+1000 and angle+2000) are used when
                // present; otherwise those at 1045 and 2045 serve for every angle, so angle 15
                // without 1015 uses 1045.
                Spectrum CAB = measureValue.GetSpectrum(value + 1000) ?? CAB_Spec;
                Spectrum CEm = measureValue.GetSpectrum(value + 2000) ?? CEm_Spec;

                float[] rawSpecValues = rawSpec.GetValues();
                float[] cabValues = CAB.GetValues();
                float[] cemValues = CEm.GetValues();

                if (cemValues.Length != rawSpecValues.Length || cabValues.Length != rawSpecValues.Length)
                    throw new ArgumentException("Corr change not allowed: different scan length.");
                
                for (int i = 0; i < rawSpecValues.Length; i++)
                {
                    // Uncompensating subtracts both corrections and compensating adds them: raw 50
                    // with CAB 2 and CEm 1 becomes 47 or 53.
                    rawSpecValues[i] = compensated == false ? rawSpecValues[i] - cabValues[i] - cemValues[i] :
                                       rawSpecValues[i] + cabValues[i] + cemValues[i];
                }

                Spectrum uncorrspec = new Spectrum(rawSpec.Id.Value, rawSpecValues) { Resolution = rawSpec.Resolution, StartValue = rawSpec.StartValue };

                // Only the raw angle spectra are replaced; the correction spectra stay in the
                // record.
                measureValue.RemoveSpectrum(rawSpec.Id.Value);
                measureValue.AddSpectrum(uncorrspec);
            }
        }

        public static DataTagValue GetParameter(this MeasureValue measureValue, int index)
        {
            CheckThis(measureValue);
            // The caller's index is translated before lookup, so parameter indexes and stored item
            // ids differ.
            return measureValue.GetItem<DataTagValue>(index.TranslateParameterIndex());
        }

        public static DataTagValue GetOrCreateParameter(this MeasureValue measureValue, int index)
        {
            CheckThis(measureValue);
            DataTagValue result = measureValue.GetItem<DataTagValue>(index.TranslateParameterIndex());

            if (result == null)
            {
                // A missing parameter is created under the translated id and added to the record,
                // so later calls find the same item.
                result = new DataTagValue(index.TranslateParameterIndex());
                measureValue.Items.Add(result);
            }

            return result;
        }

        public static void SetParameter(this MeasureValue measureValue, int index, string catalog, string value)
        {
            CheckThis(measureValue);

            measureValue.SetValueTag(index.TranslateParameterIndex(), catalog, value);
        }

        public static void SetParameterValue(this MeasureValue measureValue, int index, string value)
        {
            CheckThis(measureValue);

            // Setting only the value or only the catalog creates the parameter on demand and
            // leaves the other field unchanged.
            measureValue.GetOrCreateParameter(index).Value = value;
        }

        public static void SetParameterCatalog(this MeasureValue measureValue, int index, string catalog)
        {
            CheckThis(measureValue);

            measureValue.GetOrCreateParameter(index).Catalog = catalog;
        }

        public static void SetParameter(this MeasureValue measureValue, int index, DataTagValue value)
        {
            CheckThis(measureValue);

            measureValue.Replace(index.TranslateParameterIndex(), value);
        }

        public static string GetParameterValue(this MeasureValue measureValue, int index, string defaultValue = null)
        {
            CheckThis(measureValue);

            // A missing parameter value gives defaultValue, which is null when none is passed.
            string result = measureValue.GetValueTag(index.TranslateParameterIndex());

            if (result == null)
                return defaultValue;

            return result;
        }

        private static void CheckThis(MeasureValue measureValue)
        {
            // Extension methods can be called on a null receiver, so the parameter helpers check
            // it explicitly and throw ArgumentNullException.
            if (measureValue == null)
            {
                throw new ArgumentNullException("measureValue");
            }
        }
    }
}
