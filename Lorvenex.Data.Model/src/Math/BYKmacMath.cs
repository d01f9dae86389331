/*
 * Converts measurement objects into native colour structs, runs them through BYKmacWrapper, and
 * turns the results back into colour values, differences, S-factors, SMC selections and pass/fail
 * states. Spectra always pass through FillRawSpectrum first. It sets the Angles bit mask, which
 * later decides which angles are trimmed from the settings, filled into results or given
 * S-factors. Tolerance limits come from GetLorvenexMacTolerance and feed GetStatusSingleValues,
 * then GetMeasureState, then the series state, with SetMeasureStates sending each device family to
 * its own evaluator. The Kubelka-Munk tinting strength, sRGB, colouring factor and unit conversion
 * code needs no wrapper call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Data.Model.CloudRunner;
using Lorvenex.Data.Model.FilmThickness;
using Lorvenex.Data.Model.MicroGloss;
using Lorvenex.Data.Model.WaveScan;
using Lorvenex.Data.Services;
using Microsoft.Extensions.Logging;
using static System.String;

namespace Lorvenex.Data.Math
{
    /// <summary>
    /// Stateless calculation facade over the native colour wrapper. It is reached only through
    /// Instance, and every public method works on the arguments it is given.
    /// </summary>
    public class BYKmacMath
    {
        #region Parameter

        /// <summary>
        /// Number of values copied into each native spectrum slot. It matches the indices 0..30
        /// that GetWavescanTS derives from 400..700 in steps of 10, so every step has exactly one
        /// value. Both FillRawSpectrum loops copy this count, whatever the managed length.
        /// </summary>
        private const int SpectrumValueCount = 31;

        /// <summary>
        /// The only spectrum id GetIntEmission accepts. Both GetColor overloads look up this id to
        /// decide whether an emission value and a fluorescence flag are computed at all.
        /// </summary>
        private const int CEmSpectrumId = 2045;

        /// <summary>
        /// Id of the second spectrum the fluorescence check needs. GetColor passes it to
        /// FillRawSpectrum in the CAb position, together with the CEm spectrum, to build the
        /// reference colour that is compared with the measured one.
        /// </summary>
        private const int UncorrectedSpectrumId = 1045;

        /// <summary>
        /// Device scale id under which GetLabOnlyScaleValues yields the integrated emission. It is
        /// resolved through GetDeviceScale, while the metamerism and VCI values use the index scale
        /// lookup.
        /// </summary>
        private const int IntEmissionScaleId = 1766;

        #endregion

        #region Singleton

        /// <summary>
        /// The static constructor builds the single instance once, before first use, so Instance is
        /// never null.
        /// </summary>
        static BYKmacMath() { Instance = new BYKmacMath(); }

        /// <summary>
        /// Several members call through Instance instead of this: GetMetamerieIndex, both Prepare
        /// methods, and the static GetStatusSingleValues. The last has no this and needs the
        /// instance to reach the non-static GetLorvenexMacTolerance.
        /// </summary>
        public static BYKmacMath Instance { get; }

        #endregion

        #region Construction

        /// <summary>
        /// Private, so code outside the class cannot create a second object, and the static
        /// constructor's call is the only one. The logger is created once from GetType() and kept
        /// for the object's lifetime.
        /// </summary>
        private BYKmacMath() { Logger = Lorvenex.Logging.LoggerManager.CreateLogger(GetType()); }

        #endregion

        /// <summary>
        /// Within this class it is used only to record a rejected spectrum id or a spectrum length
        /// mismatch. Each time, the entry is written just before the matching ArgumentException is
        /// thrown, so the log and the exception always come together.
        /// </summary>
        protected Lorvenex.Logging.ILorvenexLogger Logger { get; }

        #region Delta E

        /// <summary>
        /// Takes plus/minus tolerance pairs for three colour components and returns one combined
        /// limit. isLab picks the a/b pair; otherwise the C/h pair is used. NaN inputs count as 0,
        /// so a missing component adds nothing.
        /// </summary>
        public float CalculateDe(bool isLab, double pdL, double mdL, double pda, double mda, double pdb, double mdb, double pdc, double mdc, double pdh, double mdh)
        {
            // All ten tolerances are normalised, even though only six reach CalculateInnerDE.
            // isLab then decides whether the a/b pair or the C/h pair is dropped, so a NaN in the
            // dropped pair has no effect either way.
            pdL = ZeroIfNan(pdL);
            mdL = ZeroIfNan(mdL);
            pda = ZeroIfNan(pda);
            mda = ZeroIfNan(mda);
            pdb = ZeroIfNan(pdb);
            mdb = ZeroIfNan(mdb);
            pdc = ZeroIfNan(pdc);
            mdc = ZeroIfNan(mdc);
            pdh = ZeroIfNan(pdh);
            mdh = ZeroIfNan(mdh);

            float de;
            // Example: with isLab false, pdc 0.5 and mdc -0.3 become the second component, giving
            // max(0.3, 0.5) = 0.5. pda and mda are ignored completely, whatever values they hold.
            if(isLab)
            {
                de = CalculateInnerDE(pdL, mdL, pda, mda, pdb, mdb);
            }
            else
            {
                de = CalculateInnerDE(pdL, mdL, pdc, mdc, pdh, mdh);
            }

            return de;
        }

        /// <summary>
        /// Infinities are not NaN and pass through unchanged. An infinite tolerance therefore makes
        /// CalculateDe infinite instead of being ignored the way a NaN is.
        /// </summary>
        private double ZeroIfNan(double value)
        {
            return double.IsNaN(value) ? 0d : value;
        }

        /// <summary>
        /// Only the minus side is made absolute before the maximum is taken, so a negative plus
        /// value never wins. Example: pdL -1 and mdL -0.2 give 0.2 for L. Squares and the root are
        /// computed in double and narrowed to float only at the end.
        /// </summary>
        private float CalculateInnerDE(double pdL, double mdL, double pd1, double md1, double pd2, double md2)
        {
            // Each component uses the larger of |minus| and plus, and the three are then combined
            // as a vector length. Example: L(-0.6, 0.4) gives 0.6, a(-0.5, 0.8) gives 0.8, b(0, 0)
            // gives 0, so the result is sqrt(0.36 + 0.64) = 1.0.
            return (float)System.Math.Sqrt(System.Math.Pow(System.Math.Max(System.Math.Abs(mdL), pdL), 2) + System.Math.Pow(System.Math.Max(System.Math.Abs(md1), pd1), 2) + System.Math.Pow(System.Math.Max(System.Math.Abs(md2), pd2), 2));
        }

        /// <summary>
        /// Only the spectrum with id CEmSpectrumId is accepted. Any other id is logged and rejected
        /// with ArgumentException.
        /// </summary>
        public float GetIntEmission(Spectrum spectrumCEm)
        {
            // Checked before the id test, so a null argument is reported as ArgumentNullException
            // and not as a NullReferenceException on .Id.
            if(spectrumCEm == null)
            {
                throw new ArgumentNullException(nameof(spectrumCEm));
            }

            if(spectrumCEm.Id != CEmSpectrumId)
            {
                Logger.LogError(Format("BYKmacMath::GetIntEmission: Invalid id '{0}' for spectrum.", spectrumCEm.Id));
                // The single-string ArgumentException constructor takes a message, so the
                // parameter name ends up as the message text and ParamName stays empty.
                throw new ArgumentException(nameof(spectrumCEm));
            }

            // Uses the single-spectrum FillRawSpectrum overload. It copies exactly
            // SpectrumValueCount values and has neither the length checks nor the angle bit mask
            // of the per-angle overload used by the colour methods.
            var rawSpectrum = TSpectrum.Create();
            FillRawSpectrum(ref rawSpectrum, spectrumCEm);
            // The native struct goes to the wrapper by ref. The float it returns is passed on
            // without scaling or range check, and GetColor stores it on both the raw colour and
            // the result.
            return BYKmacWrapper.CalcIntEmission(ref rawSpectrum);
        }

        #endregion

        #region Transformation

        /// <summary>
        /// Throws ArgumentNullException for a null spectrum. illObsValue must carry an enum value,
        /// because .Value is read without a null check.
        /// </summary>
        public System.Tuple<float, float, float> CalcXYZ(Spectrum spectrum, UserTypeValue illObsValue)
        {
            if(spectrum == null)
            {
                throw new ArgumentNullException(nameof(spectrum));
            }

            // Same single-spectrum fill as GetIntEmission. A managed spectrum with fewer than
            // SpectrumValueCount values throws IndexOutOfRangeException here, and values beyond
            // that count are not copied.
            var rawSpectrum = TSpectrum.Create();
            FillRawSpectrum(ref rawSpectrum, spectrum);
            // The cast keeps the numeric enum value, so the user-type value must carry the same
            // number as the intended TIlluminationObserver member. No mapping table sits in
            // between.
            return BYKmacWrapper.CalcXYZFromSpectrum(ref rawSpectrum, (TIlluminationObserver)illObsValue.EnumValue.Value);
        }

        /// <summary>
        /// http://de.wikipedia.org/wiki/Farbmetrik#Umrechnung_CIEXYZ_.E2.86.92_sRGB
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        public System.Tuple<float, float, float> CalcSRgb(float X, float Y, float Z)
        {
            // ReSharper disable once InconsistentNaming
            float Compound(float value)
            {
                // Below the threshold the channel is scaled linearly; above it the power curve is
                // used. Sign and Abs keep negative, out-of-gamut channels symmetric instead of
                // producing NaN from a fractional power.
                if(System.Math.Abs(value) <= 0.0031308)
                {
                    // Example: 0.002 gives 12.92 × 0.002 = 0.02584, and -0.002 gives -0.02584. The
                    // linear part is odd-symmetric, like the curve below.
                    return 12.92f * value;
                }

                // Traced example: 0.5 gives 0.5^(1/2.4) ≈ 0.7492. Subtracting 0.055 gives 0.6942,
                // and multiplying by 1.055 gives about 0.732. Sign and Abs make -0.5 give about
                // -0.732.
                return (float)(System.Math.Sign(value) * 1.055 * (System.Math.Pow(System.Math.Abs(value), 1d / 2.4) - 0.055));
            }

            // Konvertierung von XYZ-Farbraum auf RGB-Farbraum
            var x = X / 100f;
            // The inputs are taken on the 0..100 scale, and dividing by 100 brings them to 0..1
            // before the matrix. Example: X, Y, Z of 0, 50, 0 give y 0.5. The rows below then give
            // R ≈ -0.769, G ≈ 0.938 and B ≈ -0.102.
            var y = Y / 100f;
            var z = Z / 100f;
            // Linear RGB from the well-known XYZ to linear sRGB matrix. As the example above
            // shows, results outside 0..1 are kept, and nothing later clamps them to the
            // displayable range.
            var R = 3.2404542f * x - 1.5371385f * y - 0.4985314f * z;
            var G = -0.969266f * x + 1.8760108f * y + 0.0415560f * z;
            var B = 0.0556434f * x - 0.2040259f * y + 1.0572252f * z;
            // Kompandierung von RGB-Farbraum nach sRGB
            var r = Compound(R);
            var g = Compound(G);
            var b = Compound(B);
            // The channels come back as floats around 0..1, not as 0..255 bytes. Negative or
            // above-one values survive companding, so callers that draw colours must clamp and
            // scale themselves.
            return new System.Tuple<float, float, float>(r, g, b);
        }

        /// <summary>
        /// http://de.wikipedia.org/wiki/Farbmetrik#Umrechnung_CIEXYZ_.E2.86.92_sRGB
        /// </summary>
        /// <param name="spectrum"></param>
        /// <param name="illObsValue"></param>
        /// <returns></returns>
        public System.Tuple<float, float, float> CalcSRgb(Spectrum spectrum, UserTypeValue illObsValue)
        {
            // Deconstructs the tuple from CalcXYZ, which throws for a null spectrum. Its three
            // floats are then companded by the float overload above, so both overloads give the
            // same result for the same XYZ values.
            var (x, y, z) = CalcXYZ(spectrum, illObsValue);
            return CalcSRgb(x, y, z);
        }

        #endregion
       
        #region Effect & Color
                

        public float GetSparkleGrade(float si, float sa)
        {
            // si and sa are passed to the wrapper unchecked and in this order. No NaN or range
            // handling happens on this side.
            return BYKmacWrapper.CalcSparkleGrade(si, sa);
        }

        
        #endregion       

        /// <summary>
        /// Reports whether the wrapper can derive S-factors for this tolerance method and
        /// sub-method.
        /// </summary>
        public bool CanGetSFactors(UserTypeValue toleranceMethode, UserTypeValue subMethode)
        {
            // Both user values are merged into one TToleranceMethode by the same conversion that
            // GetSFactors uses, so this check and the later calculation refer to the same method.
            return BYKmacWrapper.CanCalcSFactors(BYKmacConversion.ConvertToleranceMethode(toleranceMethode, subMethode));
        }

        /// <summary>
        /// without this extension out of the data side it's not possible to get the scale values correctly,
        /// because this scale is assigned to a different scale id's each time.
        /// </summary>
        /// <param name="measureValue"></param>
        /// <returns></returns>
        public float? GetVciIndex(MeasureValue measureValue)
        {
            // Returns null unless each lookup yields exactly one scale value on the measurement.
            // Zero or several matches leave the weighted sum undefined.
            var scalesVciFlop = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue.Flop, ScaleAngle.Oo15)
                .Select(s => measureValue.GetScaleValue(s.Id)).Where(s => s != null).ToList();

            var scalesVci = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue.Flop, ScaleAngle.Oo15)
                .Select(s => measureValue.GetScaleValue(s.Id)).Where(s => s != null).ToList();

            var scaleGoniChromaticity = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetAllLorvenexDeviceScalesMatching(ScaleMeasureValue.Flop, ScaleAngle.Oo15)
                .Select(s => measureValue.GetScaleValue(s.Id)).Where(s => s != null).ToList();

            if(scalesVciFlop.Count != 1 || scalesVci.Count != 1 || scaleGoniChromaticity.Count != 1)
            {
                return null;
            }

            // At this point each list holds exactly one value. Example: a single matching value of
            // 2.0 in every list gives 0.17×2 + 0.52×2 + 0.78×2 = 2.94. The double sum is narrowed
            // to float on return.
            return (float)(0.17 * scalesVciFlop.Single().Value + 0.52 * scalesVci.Single().Value + 0.78 * scaleGoniChromaticity.Single().Value);
        }

        public float? GetMetamerieIndex(StandardFascade standard, MeasureValue measureValue, UserTypeValue metamerieIllumination)
        {
            // The null-conditional turns a null user value into a null illuminant. The overload
            // below answers that with null instead of throwing. The cast keeps the numeric enum
            // value, as in CalcXYZ.
            return GetMetamerieIndex(standard, measureValue, (TIlluminationObserver?)metamerieIllumination?.EnumValue);
        }

        /// <summary>
        /// Metamerism index: the change in the 45° Lab difference when the illuminant/observer is
        /// swapped. Returns null without an illuminant, without a reference measurement, or when
        /// any 45° component is missing.
        /// </summary>
        public float? GetMetamerieIndex(StandardFascade standard, MeasureValue measureValue, TIlluminationObserver? metamerieIllumination)
        {
            if(metamerieIllumination == null)
            {
                return null;
            }

            // A null standard makes the whole ?. chain null, so this one test covers both a
            // missing standard and a missing reference measurement. Both end in a null index.
            if(standard?.ValueSettings.DefaultToleranceGroup.GetSingleOrTrafoSource() == null)
            {
                return null;
            }

            // The reference becomes the template and measureValue the zone in both difference
            // runs. The index therefore measures how far the zone's offset from the reference
            // moves when the light changes.
            var measureValueReference = standard.ValueSettings.DefaultToleranceGroup.GetSingleOrTrafoSource();

            // Both conversions start from the standard, so the first difference run uses the
            // standard's own illuminant, angles and tolerances. The second run differs only in the
            // illuminant set below.
            var settings = BYKmacConversion.ConvertSettings(standard);
            var parameter = BYKmacConversion.ConvertParameter(standard);

            // GetDifferenceRaw returns the native TDifferenceValue. ConvertColorResult turns it
            // into per-angle nullable values, and only the P45 entries of L, a and b are read
            // below.
            var diffResultNormal = BYKmacConversion.ConvertColorResult(Instance.GetDifferenceRaw(settings, parameter, measureValueReference, measureValue));

            // The settings are changed only after the first difference has been computed with the
            // standard's own illuminant. Changing them earlier would make both results identical.
            settings.IlluminantObserver = metamerieIllumination.Value;
            // Same template, zone and parameter as the first run. Only IlluminantObserver differs,
            // so any change in the 45° components comes from the illuminant alone.
            var diffResultMetam = BYKmacConversion.ConvertColorResult(Instance.GetDifferenceRaw(settings, parameter, measureValueReference, measureValue));

            // Only the 45° entries matter here. Other angles may be missing from either run
            // without changing the result.
            if(diffResultNormal.L.P45 == null || diffResultNormal.a.P45 == null || diffResultNormal.b.P45 == null || diffResultMetam.L.P45 == null || diffResultMetam.a.P45 == null || diffResultMetam.b.P45 == null)
            {
                return null;
            }

            // Vector length of the shift in dL, da and db. Example: dL moves by 0.3 and da by 0.4,
            // so the index is 0.5.
            return (float)System.Math.Sqrt(System.Math.Pow(diffResultNormal.L.P45.Value - diffResultMetam.L.P45.Value, 2) + System.Math.Pow(diffResultNormal.a.P45.Value - diffResultMetam.a.P45.Value, 2) + System.Math.Pow(diffResultNormal.b.P45.Value - diffResultMetam.b.P45.Value, 2));
        }

        #region Tint. Strength
        
        /// <summary>
        /// Single-wavelength tinting strength. It is the zone K/S as a percentage of the reference
        /// K/S at one 10 nm step. Returns null for a missing spectrum or a wavelength outside
        /// 400..700.
        /// </summary>
        public System.Tuple<double, ScaleValueState> GetWavescanTS(LorvenexMacScaleTSSettings tsSettings, Spectrum reference, Spectrum zone, int wavescanLengthTs)
        {
            if(reference == null)
            {
                return null;
            }

            // The bounds are inclusive: 400 maps to index 0 and 700 to index 30, the last of the
            // SpectrumValueCount values. Wavelengths between steps round down, as the example
            // below shows.
            if(wavescanLengthTs < 400 || wavescanLengthTs > 700)
            {
                return null;
            }

            // Integer division maps 400..700 onto indices 0..30, matching SpectrumValueCount.
            // Example: 550 gives 15, and 555 also gives 15.
            var index = (wavescanLengthTs - 400) / 10;

            // The zone is tested only after the index is known. A null zone gives null, just like
            // a null reference, so callers cannot tell the two cases apart from the result.
            if(zone == null || reference == null)
            {
                return null;
            }

            // GetValues is indexed directly. A spectrum holding no more than index values throws
            // IndexOutOfRangeException instead of returning null.
            var zoneKId = zone.GetValues()[index];
            var referenceKId = reference.GetValues()[index];

            // CalculateKS takes reflectance in percent. Example: 40 % gives (1 - 0.4)² / (2 × 0.4)
            // = 0.36 / 0.8 = 0.45.
            double k0 = CalculateKS(zoneKId);
            double k1 = CalculateKS(referenceKId);

            // Example: zone K/S 0.30 and reference K/S 0.25 give 120 %. A reference reflectance of
            // 100 makes K/S 0, and the ratio then becomes infinite.
            var ts = k0 / k1 * 100;

            // In the cases the comment below lists, Ok means "not judged" as much as "passed".
            // Callers see no difference between the two.
            var status = ScaleValueState.Ok;

            // Pass/fail is judged only when the scale is enabled, pass/fail is switched on, and
            // the configured wavelength equals the requested one. Otherwise the state stays Ok.
            // Only the first tolerance group is used.
            if(tsSettings.IsEnabled)
            {
                if(tsSettings.PassFail?.Value == true)
                {
                    if(tsSettings.Wavelength.Value == wavescanLengthTs)
                    {
                        // First() throws InvalidOperationException when the settings have no
                        // tolerance group. GetStatus compares strictly, so a ts exactly equal to a
                        // limit passes that limit.
                        status = GetStatus(tsSettings.ToleranceGroups.First().Tolerance, ts);
                    }
                }
            }

            // The percentage is returned even when no pass/fail check ran. Callers can still
            // display it next to the unjudged Ok state.
            return new System.Tuple<double, ScaleValueState>(ts, status);
        }

        /// <summary>
        /// Apparent tinting strength: the ratio of K/S sums across the whole spectrum, as a
        /// percentage. Example: sums 6.0 against 5.0 give 120 %.
        /// </summary>
        public System.Tuple<double, ScaleValueState> GetATS(LorvenexMacTintingStrengthScaleSettings tsSettings, Spectrum reference, Spectrum zone)
        {
            if(zone == null || reference == null)
            {
                return null;
            }
            // Each spectrum is summed over all of its own values. Unlike GetWavescanTS, the two
            // spectra need not have the same length here.
            var k0 = zone.GetValues().Select(v => CalculateKS(v)).Sum();
            var k1 = reference.GetValues().Select(v => CalculateKS(v)).Sum();

            // Double division never throws. A zero reference sum gives infinity, or NaN when the
            // zone sum is zero too, and GetStatus then judges that value.
            double ts = (100 * k0) / k1;

            var status = ScaleValueState.Ok;

            if(tsSettings.IsEnabled)
            {
                if(tsSettings.PassFail?.Value == true)
                {
                    // Unlike GetWavescanTS there is no wavelength condition here. Enabled
                    // pass/fail alone decides whether the first tolerance group judges the result.
                    status = GetStatus(tsSettings.ToleranceGroups.First().Tolerance, ts);
                }
            }

            return new System.Tuple<double, ScaleValueState>(ts, status);
        }

        /// <summary>
        /// Tinting strength at the wavelength where the reference K/S peaks. If the maximum occurs
        /// more than once, the first such index is used.
        /// </summary>
        public System.Tuple<double, ScaleValueState> GetMaxTS(LorvenexMacTintingStrengthScaleSettings tsSettings, Spectrum reference, Spectrum zone)
        {
            if(reference == null || zone == null)
            {
                return null;
            }

            // Max throws InvalidOperationException for a reference spectrum without values, before
            // any index search starts.
            double max = reference.GetValues().Select(v => CalculateKS(v)).Max();

            var index = -1;

            var i = 0;

            // Recomputes the same K/S sequence to find the first index equal to the maximum. Exact
            // float equality holds because both passes use the same function on the same inputs.
            foreach(var k in reference.GetValues().Select(v => CalculateKS(v)))
            {
                if(max == k)
                {
                    index = i;
                    break;
                }

                i++;
            }

            // index stays -1 only if no element compares equal to max. That can happen with NaN
            // values, because NaN never equals itself, and the method then returns null.
            if(index < 0)
            {
                return null;
            }

            // The zone is read at the reference's peak index, so it needs at least index + 1
            // values. Otherwise IndexOutOfRangeException is thrown.
            var zoneValue = zone.GetValues()[index];

            // Example: a reference peak K/S of 0.5 and a zone K/S of 0.6 at that index give 0.6 /
            // 0.5 × 100 = 120 %.
            var ts = CalculateKS(zoneValue) / max * 100;

            var status = ScaleValueState.Ok;

            if(tsSettings.IsEnabled)
            {
                if(tsSettings.PassFail?.Value == true)
                {
                    status = GetStatus(tsSettings.ToleranceGroups.First().Tolerance, ts);
                }
            }

            return new System.Tuple<double, ScaleValueState>(ts, status);
        }

        /// <summary>
        /// Failed limits are checked before warning limits, so a value past both reports the failed
        /// state. A limit without a value is skipped.
        /// </summary>
        private static ScaleValueState GetStatus(InheritancePropertyScaleTolerance limit, double value)
        {
            // Comparisons are strict, so a value equal to a limit passes that limit. Example:
            // MaxFailed 110 and a value of 110 go on to the warning checks.
            if(limit.MaxFailed.HasValue)
            {
                if(limit.MaxFailed.Value < value)
                {
                    return ScaleValueState.GreaterMax1Failed;
                }
            }

            if(limit.MinFailed.HasValue)
            {
                if(limit.MinFailed.Value > value)
                {
                    return ScaleValueState.GreaterMax1Failed;
                }
            }

            if(limit.MaxWarning.HasValue)
            {
                if(limit.MaxWarning.Value < value)
                {
                    return ScaleValueState.GreaterMax2Failed;
                }
            }

            if(limit.MinWarning.HasValue)
            {
                if(limit.MinWarning.Value > value)
                {
                    return ScaleValueState.GreaterMax2Failed;
                }
            }

            return ScaleValueState.Ok;
        }

        #endregion

        #region S-Factor

        /// <summary>
        /// value and illuminationObserver must not be null. The result holds one entry per display
        /// angle, in the order -15, 15, 25, 45, 75, 110, and the entry is null for any angle the
        /// measurement has no spectrum for.
        /// </summary>
        public SFactorResult GetSFactors(MeasureValue value, UserTypeValue illuminationObserver, UserTypeValue toleranceMethode, UserTypeValue subMethode, float gL, float gC, float gH)
        {
            if(value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if(illuminationObserver == null)
            {
                throw new ArgumentNullException(nameof(illuminationObserver));
            }

            // The struct holds six angle slots and an Angles mask. FillRawSpectrum fills only the
            // angles the measurement has, and the mask later decides which S-factor entries exist.
            var spectrum = TSpectrumValue.Create();
            FillRawSpectrum(ref spectrum, value);
            // toleranceMethode and subMethode are not null-checked here. They go to the conversion
            // as given, the same way CanGetSFactors passes them.
            var tolMethode = BYKmacConversion.ConvertToleranceMethode(toleranceMethode, subMethode);
            // gL, gC and gH are passed through unchanged. The returned TParameter carries one set
            // per angle, and those sets are read by GetSFactorAngleResult below.
            var parameter = BYKmacWrapper.CalcSFactors(ref spectrum, BYKmacConversion.ConvertIlluminationObserver(illuminationObserver), tolMethode, gL, gC, gH);

            // Each call tests one DA bit in spectrum.Angles. The int argument is stored as the
            // angle index in the SFactorAngleResult and runs 0..5 in the order of the result's
            // constructor arguments.
            return new SFactorResult(GetSFactorAngleResult(ref spectrum, ref parameter, TDisplayAngles.DA_n15, 0),
                                     GetSFactorAngleResult(ref spectrum, ref parameter, TDisplayAngles.DA_15, 1),
                                     GetSFactorAngleResult(ref spectrum, ref parameter, TDisplayAngles.DA_25, 2),
                                     GetSFactorAngleResult(ref spectrum, ref parameter, TDisplayAngles.DA_45, 3),
                                     GetSFactorAngleResult(ref spectrum, ref parameter, TDisplayAngles.DA_75, 4),
                                     GetSFactorAngleResult(ref spectrum, ref parameter, TDisplayAngles.DA_110, 5));
        }

        /// <summary>
        /// Writes the sigma values for the combined dE method into parameter. color must not be
        /// null.
        /// </summary>
        public void SetSigmaDeltaComp(ColorResult color, ref TParameter parameter)
        {
            if(color == null)
            {
                throw new ArgumentNullException(nameof(color));
            }

            // parameter goes on by ref, so the caller's TParameter receives the sigma values.
            // PrepareForDeltaEcomb relies on this before it copies the S-factors into the same
            // struct.
            BYKmacWrapper.CalcSigmaDeltaEcomp(color, ref parameter);
        }

        /// <summary>
        /// Writes the sigma values for the dE94 metallic method into parameter. color must not be
        /// null.
        /// </summary>
        public void SetSigmaDelta94Met(ColorResult color, ref TParameter parameter)
        {
            if(color == null)
            {
                throw new ArgumentNullException(nameof(color));
            }

            // Same contract as SetSigmaDeltaComp. PrepareForDeltaE94Met uses this one, also on a
            // TParameter it later extends with S-factors.
            BYKmacWrapper.CalcSigmaDeltaE94Met(color, ref parameter);
        }

        #endregion

        #region Color
        /// <summary>
        /// GetFluoroFlag
        /// </summary>
        /// <param name="value"></param>
        /// <param name="illuminationObserver"></param>
        /// <param name="limitFluoro"></param>
        /// <returns></returns>
        public bool? GetFluoroFlag(MeasureValue value, UserTypeValue illuminationObserver, float? limitFluoro = null)
        {
            // Throws, like GetColor, for a null value or observer. Returns null when no CEm or
            // uncorrected spectrum exists, because the flag is only computed when both are
            // present.
            return GetColor(value, illuminationObserver, limitFluoro).IsFluorescent;
        }

        /// <summary>
        /// GetColor to raw struct TColor.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="illuminationObserver"></param>
        /// <param name="standard"></param>
        /// <returns></returns>
        public ColorResult GetColor(MeasureValue value, UserTypeValue illuminationObserver, StandardFascade standard)
        {
            // Only standard is checked here. value and illuminationObserver are checked by the
            // overload called below, so all three nulls still end in ArgumentNullException.
            if(standard == null)
            {
                throw new ArgumentNullException(nameof(standard));
            }

            // settings and parameter are locals. The ref overload may change them without
            // affecting the standard or any other caller.
            var settings = BYKmacConversion.ConvertSettings(standard);
            var parameter = BYKmacConversion.ConvertParameter(standard);

            return GetColor(value, illuminationObserver, ref settings, ref parameter);
        }

        /// <summary>
        /// GetColor to raw struct TColor.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="illuminationObserver"></param>
        /// <param name="settings"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public ColorResult GetColor(MeasureValue value, UserTypeValue illuminationObserver, ref TSettings settings, ref TParameter parameter)
        {
            if(value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if(illuminationObserver == null)
            {
                throw new ArgumentNullException(nameof(illuminationObserver));
            }

            // Result arrays are filled only for the angles whose spectra exist. Entries for
            // missing angles keep the default values of ColorResult.
            var illObs = BYKmacConversion.ConvertIlluminationObserver(illuminationObserver);
            var spectrumValue = TSpectrumValue.Create();
            FillRawSpectrum(ref spectrumValue, value);

            // color holds one entry per angle slot. It is computed once, then receives IntEmission
            // before the fluorescence check, and finally supplies the per-angle values copied into
            // result.
            var color = BYKmacWrapper.CalcColor(ref spectrumValue, illObs);

            var result = new ColorResult();

            // Flop is copied whatever angles were filled, so it is set even when the angle arrays
            // stay at their defaults.
            result.Flop = color.Flop;

            // Without a CEm spectrum, IntEmission and IsFluorescent keep their ColorResult
            // defaults, and only the per-angle values below are filled.
            var cem = value.GetSpectrum(CEmSpectrumId);

            if(cem != null)
            {
                // IntEmission is stored on the raw color before the fluorescence check, because
                // CalcFluoroFlag reads it through color.
                color.IntEmission = GetIntEmission(cem);
                result.IntEmission = color.IntEmission;

                var refSpec = value.GetSpectrum(UncorrectedSpectrumId);

                if(refSpec != null)
                {
                    // A second struct keeps the measured spectra in spectrumValue untouched. Both
                    // colours must stay separate for the comparison.
                    var refSpectrumValue = TSpectrumValue.Create();
                    // The reference colour is computed from the spectrum minus the CAb and CEm
                    // parts. The flag comes from comparing that colour with the measured one.
                    FillRawSpectrum(ref refSpectrumValue, value, refSpec, cem);
                    var colorRef = BYKmacWrapper.CalcColor(ref refSpectrumValue, illObs);
                    // This overload compares using settings and parameter, while the limitFluoro
                    // overload passes a limit instead. The measured Angles mask is handed over as
                    // TDisplayAngles, so only the measured angles are compared.
                    result.IsFluorescent = BYKmacWrapper.CalcFluoroFlag(ref colorRef, ref color, settings, parameter, (TDisplayAngles)spectrumValue.Angles);
                }
            }


            // spectrumValue.Angles is a bit mask that FillRawSpectrum sets for each angle whose
            // spectrum was found. Index 0..5 follows the same -15..110 order.
            if((spectrumValue.Angles & (int)TDisplayAngles.DA_n15) == (int)TDisplayAngles.DA_n15)
            {
                // Index 0 belongs to DA_n15, just as slot 0 does in FillRawSpectrum. The six tests
                // below keep that pairing up to index 5 for DA_110.
                FillColorResult(result, ref color, 0);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_15) == (int)TDisplayAngles.DA_15)
            {
                FillColorResult(result, ref color, 1);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_25) == (int)TDisplayAngles.DA_25)
            {
                FillColorResult(result, ref color, 2);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_45) == (int)TDisplayAngles.DA_45)
            {
                FillColorResult(result, ref color, 3);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_75) == (int)TDisplayAngles.DA_75)
            {
                FillColorResult(result, ref color, 4);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_110) == (int)TDisplayAngles.DA_110)
            {
                FillColorResult(result, ref color, 5);
            }

            return result;
        }

        /// <summary>
        /// GetColor to raw struct TColor.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="illuminationObserver"></param>
        /// <param name="limitFluoro"></param>
        /// <returns></returns>
        public ColorResult GetColor(MeasureValue value, UserTypeValue illuminationObserver, float? limitFluoro = null)
        {
            // Follows the same steps as the overload taking settings and parameter. Only the
            // fluorescence call differs, so both return the same angle values for the same input.
            if(value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if(illuminationObserver == null)
            {
                throw new ArgumentNullException(nameof(illuminationObserver));
            }

            var illObs = BYKmacConversion.ConvertIlluminationObserver(illuminationObserver);
            var spectrumValue = TSpectrumValue.Create();
            FillRawSpectrum(ref spectrumValue, value);

            var color = BYKmacWrapper.CalcColor(ref spectrumValue, illObs);

            var result = new ColorResult();

            result.Flop = color.Flop;

            var cem = value.GetSpectrum(CEmSpectrumId);

            if(cem != null)
            {
                color.IntEmission = GetIntEmission(cem);
                result.IntEmission = color.IntEmission;

                var refSpec = value.GetSpectrum(UncorrectedSpectrumId);

            if(refSpec != null)
            {
                var refSpectrumValue = TSpectrumValue.Create();
                FillRawSpectrum(ref refSpectrumValue, value, refSpec, cem);
                var colorRef = BYKmacWrapper.CalcColor(ref refSpectrumValue, illObs);
                // limitFluoro is passed on as it is, including null. The wrapper receives the
                // measured Angles mask before the limit, in the opposite order to the other
                // overload.
                result.IsFluorescent = BYKmacWrapper.CalcFluoroFlag(ref colorRef, ref color, (TDisplayAngles)spectrumValue.Angles, limitFluoro);
            }
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_n15) == (int)TDisplayAngles.DA_n15)
            {
                FillColorResult(result, ref color, 0);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_15) == (int)TDisplayAngles.DA_15)
            {
                FillColorResult(result, ref color, 1);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_25) == (int)TDisplayAngles.DA_25)
            {
                FillColorResult(result, ref color, 2);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_45) == (int)TDisplayAngles.DA_45)
            {
                FillColorResult(result, ref color, 3);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_75) == (int)TDisplayAngles.DA_75)
            {
                FillColorResult(result, ref color, 4);
            }


            if((spectrumValue.Angles & (int)TDisplayAngles.DA_110) == (int)TDisplayAngles.DA_110)
            {
                FillColorResult(result, ref color, 5);
            }

            return result;
        }

        #endregion

        #region SMC

        /// <summary>
        /// SMC selection: returns those input measurements that the wrapper marks in the result
        /// array, in input order. Throws for a null standard or an empty list. Returns an empty
        /// list when the wrapper reports failure.
        /// </summary>
        public IList<MeasureValue> CalcSmc(StandardFascade standard, IList<MeasureValue> measureValues, int countMeasure)
        {
            if(standard == null)
            {
                throw new ArgumentNullException(nameof(standard));
            }

            // Throws ArgumentException without a parameter name for both a null list and an empty
            // one. A null list never reaches the Count access below.
            if(measureValues == null || !measureValues.Any())
            {
                throw new ArgumentException();
            }

            // One native measurement per input, in the same order, so result[i] later lines up
            // with measureValues[i].
            var tMeasureValues = new TMeasureValue[measureValues.Count];
            for(int i = 0; i < tMeasureValues.Length; i++)
            {
                var measureValue = TMeasureValue.Create();

                var spectrumValue = TSpectrumValue.Create();
                FillRawSpectrum(ref spectrumValue, measureValues[i]);
                // Only the Spectrum array is taken over into the measurement struct. The helper
                // TSpectrumValue is used just for filling and is then discarded.
                measureValue.Spectrum = spectrumValue.Spectrum;

                // The texture is written through ref into measureValue's Texture field before the
                // struct is stored in the array.
                FillTexture(measureValues[i], ref measureValue.Texture);
                tMeasureValues[i] = measureValue;
            }

            var settings = BYKmacConversion.ConvertSettings(standard);
            // countMeasure is narrowed to short. Values above 32767 wrap.
            settings.defCountMeasure = (short)countMeasure;
            var parameter = BYKmacConversion.ConvertParameter(standard);

            // One flag per input measurement, filled by the wrapper through ref. Its length must
            // equal tMeasureValues, because the filter below indexes it by input position.
            var result = new Boolean[tMeasureValues.Length];
            if(!BYKmacWrapper.CalcSMC(tMeasureValues, settings, parameter, null, null, ref result))
            {
                // A failing wrapper call gives an empty list instead of throwing, so callers
                // cannot tell it from a run that selected nothing.
                return new List<MeasureValue>();
            }

            // The indexed Where keeps input order. Example: flags true, false, true on three
            // inputs keep the first and third measurement.
            return measureValues.Where((m, i) => result[i]).ToList();
        }

        #endregion

        #region Difference

        /// <summary>
        /// Farbdifferenz
        /// </summary>
        /// <param name="template">Vorlage</param>
        /// <param name="zone">Aufstrich</param>
        /// <param name="doWeighted"></param>
        /// <returns></returns>
        public List<ScaleValue> GetDifference(StandardFascade standard, MeasureValue template, MeasureValue zone, bool isPanelMatchDifference = false, bool? doWeighted = null)
        {
            if(standard == null)
            {
                throw new ArgumentNullException("standard");
            }

            if(template == null)
            {
                throw new ArgumentNullException("template");
            }

            if(zone == null)
            {
                throw new ArgumentNullException("zone");
            }

            var settings = BYKmacConversion.ConvertSettings(standard);
            // null keeps the weighting that the standard's settings give, while true or false
            // forces cwOn or cwOff for this call only.
            if(doWeighted != null)
            {
                settings.calcWeighted = doWeighted.Value ? TEnumCalcWeighted.cwOn : TEnumCalcWeighted.cwOff;
            }

            var parameter = BYKmacConversion.ConvertParameter(standard);

            // The standard itself is not passed on. From here the difference depends only on the
            // converted settings and parameter.
            return GetDifference(settings, parameter, template, zone);
        }

        /// <summary>
        /// Farbdifferenz
        /// </summary>
        /// <param name="settings">Einstellungen</param>
        /// <param name="parameter">Toleranzen</param>
        /// <param name="template">Vorlage</param>
        /// <param name="zone">Aufstrich</param>
        /// <returns></returns>
        public List<ScaleValue> GetDifference(TSettings settings, TParameter parameter, MeasureValue template, MeasureValue zone)
        {
            if(template == null)
            {
                throw new ArgumentNullException(nameof(template));
            }

            if(zone == null)
            {
                throw new ArgumentNullException(nameof(zone));
            }

            // Textures start empty. FillDifferenceSettings copies in the texture values each side
            // has and trims the flags for those it lacks.
            var templateSpectrumValue = TSpectrumValue.Create();
            var zoneSpectrumValue = TSpectrumValue.Create();
            var templateTexture = new TTexture();
            var zoneTexture = new TTexture();

            // spectrum from template
            FillRawSpectrum(ref templateSpectrumValue, template);

            // spectrum from measure
            FillRawSpectrum(ref zoneSpectrumValue, zone);

            // fill settings, texture from measure
            // correct settings conform to given spectra
            FillDifferenceSettings(ref settings, ref zoneSpectrumValue, template, zone, ref templateTexture, ref zoneTexture, ref templateSpectrumValue);

            // calc tcolor from template raw
            var templateColor = BYKmacWrapper.CalcColor(ref templateSpectrumValue, settings.IlluminantObserver);

            // Only the template is turned into a TColor here, while the zone goes in as raw
            // spectra with its texture. settings now carries the trimmed flags, so the flags
            // passed list only angles and effects that both sides have.
            return BYKmacWrapper.CalcDifference(settings, parameter, ref templateColor, ref templateTexture, ref zoneSpectrumValue, ref zoneTexture);
        }

        /// <summary>
        /// Lazy sequence: nothing is computed until it is enumerated. A metamerism or VCI index
        /// that cannot be computed is yielded as NaN instead of being skipped.
        /// </summary>
        public IEnumerable<ScaleValue> GetLabOnlyScaleValues(StandardFascade standard, MeasureValue zone)
        {
            // Assigned when enumeration starts, not when the method is called. A registration
            // change in between therefore affects the values yielded.
            var deviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;
            // standard is not checked. A null standard throws on the first MoveNext, not at the
            // call site, so the exception can surface far from the call.
            foreach(var s in standard.LorvenexMacIndicesSettings.GetAllMetamerismSettings().Where(s => s.IsActive))
            {
                // Only active metamerism settings yield values, and each one uses its own
                // illuminant from s.IllObs in the index calculation.
                var scaleSettings = deviceDictionary.GetLorvenexMacIndexScale(s.ScaleType);

                var scaleValue = new ScaleValue(scaleSettings.Id)
                {
                    Value = GetMetamerieIndex(standard, zone, s.IllObs) ?? float.NaN,
                };

                yield return scaleValue;
            }

            if(standard.LorvenexMacIndicesSettings.VciMipa.IsActive)
            {
                var scaleSettings = deviceDictionary.GetLorvenexMacIndexScale(LorvenexMacIndex.VCIMIPA);

                var scaleValue = new ScaleValue(scaleSettings.Id)
                {
                    Value = GetVciIndex(zone) ?? float.NaN,
                };

                yield return scaleValue;
            }

            if(standard.LorvenexMacIndicesSettings.IntEmission.IsActive)
            {
                var scaleSettings = deviceDictionary.GetDeviceScale(IntEmissionScaleId);

                // GetIntEmission throws ArgumentNullException for a null spectrum and
                // ArgumentException for one whose Id is not CEmSpectrumId. Unlike the two indices
                // above, that exception reaches the enumerating caller.
                var scaleValue = new ScaleValue(scaleSettings.Id)
                {
                    Value = GetIntEmission(zone.GetCEmSpecData())
                };

                yield return scaleValue;
            }
        }

        /// <summary>
        /// Farbdifferenz
        /// </summary>
        /// <param name="settings">Einstellungen</param>
        /// <param name="parameter">Toleranzen</param>
        /// <param name="template">Vorlage</param>
        /// <param name="zone">Aufstrich</param>
        /// <returns></returns>
        public TDifferenceValue GetDifferenceRaw(TSettings settings, TParameter parameter, MeasureValue template, MeasureValue zone)
        {
            // There are no null checks here. A null template or zone throws NullReferenceException
            // inside FillRawSpectrum when its spectra are looked up.
            var result = new TDifferenceValue();

            var templateSpectrumValue = TSpectrumValue.Create();
            var zoneSpectrumValue = TSpectrumValue.Create();
            var templateTexture = new TTexture();
            var zoneTexture = new TTexture();

            // spectrum from template
            FillRawSpectrum(ref templateSpectrumValue, template);

            // spectrum from zone
            FillRawSpectrum(ref zoneSpectrumValue, zone);

            // fill settings, texture from measure
            FillDifferenceSettings(ref settings, ref zoneSpectrumValue, template, zone, ref templateTexture, ref zoneTexture, ref templateSpectrumValue);

            // calc color from template spectrum
            var templateColor = BYKmacWrapper.CalcColor(ref templateSpectrumValue, settings.IlluminantObserver);

            // calc differences
            BYKmacWrapper.CalcDifference(settings, parameter, ref templateColor, ref templateTexture, ref zoneSpectrumValue, ref zoneTexture, ref result);

            // result was filled by the wrapper call above through ref. Unlike GetDifference, this
            // returns native values, not scale values, so GetMetamerieIndex can read per-angle
            // components.
            return result;
        }

        #endregion

        #region FillValues

        /// <summary>
        /// Copies only the texture values that exist. Missing ones keep the default of the TTexture
        /// field.
        /// </summary>
        private void FillTexture(MeasureValue measureValue, ref TTexture texture)
        {
            // Used only by CalcSmc. Unlike FillDifferenceSettings it clears no flags and reads
            // only one measurement.
            var graininess = measureValue.GetGraininess();
            var sparkleInt15 = measureValue.GetSparkleInt15();
            var sparkleInt45 = measureValue.GetSparkleInt45();
            var sparkleInt75 = measureValue.GetSparkleInt75();
            var sparkleArea15 = measureValue.GetSparkleArea15();
            var sparkleArea45 = measureValue.GetSparkleArea45();
            var sparkleArea75 = measureValue.GetSparkleArea75();

            if(graininess != null)
            {
                texture.Graininess_Diff = graininess.Value;
            }

            if(sparkleInt15 != null)
            {
                texture.Sparkle_int_15 = sparkleInt15.Value;
            }

            if(sparkleInt45 != null)
            {
                texture.Sparkle_int_45 = sparkleInt45.Value;
            }

            if(sparkleInt75 != null)
            {
                texture.Sparkle_int_75 = sparkleInt75.Value;
            }

            if(sparkleArea15 != null)
            {
                texture.Sparkle_area_15 = sparkleArea15.Value;
            }

            if(sparkleArea45 != null)
            {
                texture.Sparkle_area_45 = sparkleArea45.Value;
            }

            if(sparkleArea75 != null)
            {
                texture.Sparkle_area_75 = sparkleArea75.Value;
            }
        }

        /// <summary>
        /// An angle stays enabled only if both spectra have it. Graininess stays enabled only if
        /// both sides have it. A sparkle angle stays enabled only if intensity and area exist on
        /// both sides. Flags are only ever cleared here, never set.
        /// </summary>
        private void FillDifferenceSettings(ref TSettings settings, ref TSpectrumValue zoneData, MeasureValue template, MeasureValue zone, ref TTexture templateTexture, ref TTexture zoneTexture, ref TSpectrumValue templateData)
        {
            // Example: the template has a 45° spectrum and the zone does not, so DA_45 is removed
            // even if the standard enabled it. A bit that is already clear stays clear.
            if(((zoneData.Angles & (int)TDisplayAngles.DA_n15) != (int)TDisplayAngles.DA_n15) || ((templateData.Angles & (int)TDisplayAngles.DA_n15) != (int)TDisplayAngles.DA_n15))
            {
                settings.DisplayAnglesFlag &= ~TDisplayAngles.DA_n15;
            }


            if(((zoneData.Angles & (int)TDisplayAngles.DA_15) != (int)TDisplayAngles.DA_15) || ((templateData.Angles & (int)TDisplayAngles.DA_15) != (int)TDisplayAngles.DA_15))
            {
                settings.DisplayAnglesFlag &= ~TDisplayAngles.DA_15;
            }


            if(((zoneData.Angles & (int)TDisplayAngles.DA_25) != (int)TDisplayAngles.DA_25) || ((templateData.Angles & (int)TDisplayAngles.DA_25) != (int)TDisplayAngles.DA_25))
            {
                settings.DisplayAnglesFlag &= ~TDisplayAngles.DA_25;
            }


            if(((zoneData.Angles & (int)TDisplayAngles.DA_45) != (int)TDisplayAngles.DA_45) || ((templateData.Angles & (int)TDisplayAngles.DA_45) != (int)TDisplayAngles.DA_45))
            {
                settings.DisplayAnglesFlag &= ~TDisplayAngles.DA_45;
            }


            if(((zoneData.Angles & (int)TDisplayAngles.DA_75) != (int)TDisplayAngles.DA_75) || ((templateData.Angles & (int)TDisplayAngles.DA_75) != (int)TDisplayAngles.DA_75))
            {
                settings.DisplayAnglesFlag &= ~TDisplayAngles.DA_75;
            }


            if(((zoneData.Angles & (int)TDisplayAngles.DA_110) != (int)TDisplayAngles.DA_110) || ((templateData.Angles & (int)TDisplayAngles.DA_110) != (int)TDisplayAngles.DA_110))
            {
                settings.DisplayAnglesFlag &= ~TDisplayAngles.DA_110;
            }

            // Each side is read once. The same values feed both the flag tests and the texture
            // copies below, so the two always agree.
            var templateGraininess = template.GetGraininess();
            var zoneGraininess = zone.GetGraininess();

            var templateSparkleInt15 = template.GetSparkleInt15();
            var templateSparkleInt45 = template.GetSparkleInt45();
            var templateSparkleInt75 = template.GetSparkleInt75();

            var zoneSparkleInt15 = zone.GetSparkleInt15();
            var zoneSparkleInt45 = zone.GetSparkleInt45();
            var zoneSparkleInt75 = zone.GetSparkleInt75();

            var templateSparkleArea15 = template.GetSparkleArea15();
            var templateSparkleArea45 = template.GetSparkleArea45();
            var templateSparkleArea75 = template.GetSparkleArea75();

            var zoneSparkleArea15 = zone.GetSparkleArea15();
            var zoneSparkleArea45 = zone.GetSparkleArea45();
            var zoneSparkleArea75 = zone.GetSparkleArea75();

            if(templateGraininess == null || zoneGraininess == null)
            {
                settings.EffectFlag &= ~TEffectFlag.G;
            }

            if(templateSparkleInt15 == null || zoneSparkleInt15 == null || templateSparkleArea15 == null || zoneSparkleArea15 == null)
            {
                settings.EffectFlag &= ~TEffectFlag.LORVENEX15;
            }

            if(templateSparkleInt45 == null || zoneSparkleInt45 == null || templateSparkleArea45 == null || zoneSparkleArea45 == null)
            {
                settings.EffectFlag &= ~TEffectFlag.LORVENEX45;
            }

            if(templateSparkleInt75 == null || zoneSparkleInt75 == null || templateSparkleArea75 == null || zoneSparkleArea75 == null)
            {
                settings.EffectFlag &= ~TEffectFlag.LORVENEX75;
            }

            // The texture copies do not depend on the flags. A value present on one side only is
            // still copied, even though its flag was cleared above.
            if(templateGraininess != null)
            {
                templateTexture.Graininess_Diff = templateGraininess.Value;
            }

            if(zoneGraininess != null)
            {
                zoneTexture.Graininess_Diff = zoneGraininess.Value;
            }

            if(templateSparkleInt15 != null)
            {
                templateTexture.Sparkle_int_15 = templateSparkleInt15.Value;
            }

            if(templateSparkleInt45 != null)
            {
                templateTexture.Sparkle_int_45 = templateSparkleInt45.Value;
            }

            if(templateSparkleInt75 != null)
            {
                templateTexture.Sparkle_int_75 = templateSparkleInt75.Value;
            }

            if(zoneSparkleInt15 != null)
            {
                zoneTexture.Sparkle_int_15 = zoneSparkleInt15.Value;
            }

            if(zoneSparkleInt45 != null)
            {
                zoneTexture.Sparkle_int_45 = zoneSparkleInt45.Value;
            }

            if(zoneSparkleInt75 != null)
            {
                zoneTexture.Sparkle_int_75 = zoneSparkleInt75.Value;
            }

            if(templateSparkleArea15 != null)
            {
                templateTexture.Sparkle_area_15 = templateSparkleArea15.Value;
            }

            if(templateSparkleArea45 != null)
            {
                templateTexture.Sparkle_area_45 = templateSparkleArea45.Value;
            }

            if(templateSparkleArea75 != null)
            {
                templateTexture.Sparkle_area_75 = templateSparkleArea75.Value;
            }

            if(zoneSparkleArea15 != null)
            {
                zoneTexture.Sparkle_area_15 = zoneSparkleArea15.Value;
            }

            if(zoneSparkleArea45 != null)
            {
                zoneTexture.Sparkle_area_45 = zoneSparkleArea45.Value;
            }

            if(zoneSparkleArea75 != null)
            {
                zoneTexture.Sparkle_area_75 = zoneSparkleArea75.Value;
            }
        }

        #endregion

        #region Group Calculation: WaveScan, CloudRunner and MicroGloss

        /// <summary>
        /// Builds a panel-match measurement holding, for each WaveScanBasic scale present on both,
        /// value minus diffZone under the matching delta scale id. Scales without a delta scale are
        /// dropped.
        /// </summary>
        public MeasureValue GetWaveScanPanelMatch(MeasureValue value, MeasureValue diffZone)
        {
            if(value == null)
            {
                throw new ArgumentNullException("value");
            }

            if(diffZone == null)
            {
                throw new ArgumentNullException("diffZone");
            }

            var deviceDictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;
            // Built with the parameterless constructor, unlike GetPanelMatch, which passes
            // Guid.NewGuid() explicitly.
            var newValue = new MeasureValue();
            // Example: measurement names "A" and "B" give "A - B". Both source guids are recorded
            // on the new measurement.
            newValue.Name = value.Name + " - " + diffZone.Name;
            newValue.AddSourceGuid(value.Guid);
            newValue.AddSourceGuid(diffZone.Guid);
            newValue.CatalogNumber = value.CatalogNumber;
            newValue.SerialNumber = value.SerialNumber;
            // Stamped with the current local time, not the time of either source measurement.
            newValue.TimestampWithOffset = DateTime.Now;
            newValue.Type = MeasureValueType.PanelMatch;

            // Scale values without an Id cannot be looked up in the dictionary and are skipped.
            foreach(var s in value.GetScaleValues().Where(s => s.Id != null))
            {
                var scaleParameter = deviceDictionary.GetDeviceScale(s);
                // Only WaveScanBasic scales take part. All other scales of value are not copied
                // into the new measurement at all.
                if(scaleParameter.Value == Lorvenex.Data.Common.ScaleMeasureValue.WaveScanBasic)
                {
                    var s2 = diffZone.GetScaleValue(scaleParameter.Id);
                    if(s2 != null)
                    {
                        var deltaScale = deviceDictionary.GetDeltaWaveScanScale(scaleParameter.Id);
                        if(deltaScale != null)
                        {
                            // Example: 12.5 on value and 10.0 on diffZone give 2.5 under the delta
                            // id. Because of GetOrCreate, a later source scale with the same delta
                            // id overwrites an earlier one.
                            newValue.GetOrCreateScaleValue(deltaScale.Id).Value = s.Value - s2.Value;
                        }
                    }
                }
            }

            return newValue;
        }

        /// <summary>
        /// Panel match: a new measurement with fresh Guid that copies only raw device scales and
        /// all spectra of value. It then adds the colour difference with diffZone as the template
        /// and the copy as the zone.
        /// </summary>
        public MeasureValue GetPanelMatch(StandardFascade standardFascade, MeasureValue value, MeasureValue diffZone, bool? doWeighted = null)
        {
            if(standardFascade == null)
            {
                throw new ArgumentNullException(nameof(standardFascade));
            }

            if(value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if(diffZone == null)
            {
                throw new ArgumentNullException(nameof(diffZone));
            }

            // A fresh Guid for the new measurement. Both sources are recorded as source guids just
            // below.
            var newValue = new MeasureValue(Guid.NewGuid());
            newValue.Name = value.Name + " - " + diffZone.Name;
            newValue.AddSourceGuid(value.Guid);
            newValue.AddSourceGuid(diffZone.Guid);
            newValue.CatalogNumber = value.CatalogNumber;
            newValue.SerialNumber = value.SerialNumber;
            newValue.TimestampWithOffset = DateTime.Now;
            newValue.Type = MeasureValueType.PanelMatch;

            // add all original values but raw only!!!
            var valuesToCopy = (from v in value.Items.OfType<ScaleValue>() where NumberRange.IsRawDeviceScale(v) select new ScaleValue(v)).ToArray();
            newValue.Items.AddRange(valuesToCopy);

            // Spectra are taken over without filtering, so every angle of value is available to
            // GetDifference below.
            var spectrumsToCopy = (from s in value.Items.OfType<Spectrum>() select new Spectrum(s)).ToArray();
            newValue.Items.AddRange(spectrumsToCopy);

            // diffZone is the template and newValue the zone, with isPanelMatchDifference true.
            // The spectra must already be added at this point, because GetDifference reads them
            // from newValue.
            newValue.Items.AddRange(GetDifference(standardFascade, diffZone, newValue, true, doWeighted));

            return newValue;
        }

        /// <summary>
        /// Group average: each scale id is averaged over the measurements that carry it, so a
        /// measurement missing a scale does not pull the mean toward zero. Example: 2.0 and 4.0 on
        /// two of three measurements give 3.0. Throws for an empty name or an empty list.
        /// </summary>
        public MeasureValue GetWaveScanGroup(string groupName, IEnumerable<MeasureValue> values)
        {
            // IsNullOrEmpty comes from the static using of String. A whitespace-only name is
            // accepted.
            if(IsNullOrEmpty(groupName))
            {
                throw new ArgumentException("groupName");
            }

            if(values == null)
            {
                throw new ArgumentNullException("values");
            }

            // Materialised once, because the list is enumerated several times below.
            var measureValues = values as IList<MeasureValue> ?? values.ToList();
            if(!measureValues.Any())
            {
                throw new ArgumentException("values");
            }

            // The catalog and serial number come from the first measurement only, even if the
            // group mixes devices.
            var first = measureValues.First();

            var newValue = new MeasureValue(Guid.NewGuid());

            foreach(var m in measureValues)
            {
                newValue.AddSourceGuid(m.Guid);
            }

            newValue.Name = groupName;
            newValue.CatalogNumber = first.CatalogNumber;
            newValue.SerialNumber = first.SerialNumber;
            newValue.TimestampWithOffset = DateTime.Now;
            newValue.Type = MeasureValueType.CalculatedGroup;

            // Every id occurrence across all measurements, duplicates included. Distinct below
            // reduces them.
            var allScaleValueIds = measureValues.SelectMany(d => d.GetScaleValues(), (d, sv) => new { d, sv }).Where(a => a.sv.Id != null).Select(a => a.sv.Id.Value).ToList();
            // Each distinct id is kept when it occurs in at least one measurement, which holds for
            // every id gathered above.
            var toleranceScaleValueIds = allScaleValueIds.Distinct().Where(id => measureValues.SelectMany(d => d.GetScaleValues(), (d, sv) => new { d, sv }).Where(a => a.sv.Id != null).Select(a => a.sv.Id.Value).Contains(id)).ToList();
            // Averages every occurrence of the id, so a measurement carrying the same id twice
            // counts twice. The Select is lazy and runs when AddRange enumerates it.
            var toleranceScaleValues = toleranceScaleValueIds.Select(id => new ScaleValue(id, measureValues.SelectMany(d => d.GetScaleValues(), (d, sv) => new { d, sv }).Where(a => a.sv.Id != null && a.sv.Id.Value == id).Select(a => a.sv.Value).Average()));
            newValue.Items.AddRange(toleranceScaleValues);

            //exportValues => User defined scale values.
            var scaleValuesUserDefined = measureValues.SelectMany(m => m.GetUserDefinedScaleValues()).GroupBy(s => s.Name);
            // User-defined values are matched by Name, and each name group becomes one averaged
            // value. Example: 80 and 90 under one name give 85.
            foreach(var ss in scaleValuesUserDefined)
            {
                newValue.Items.Add(new ScaleValue { Name = ss.Key, Value = ss.Select(v => v.Value).Average() });
            }
            return newValue;
        }

        /// <summary>
        /// Same averaging as for wave-scan groups.
        /// </summary>
        public MeasureValue GetCloudRunnerGroup(string groupName, IEnumerable<MeasureValue> values)
        {
            return GetWaveScanGroup(groupName, values);
        }

        /// <summary>
        /// Same averaging as for wave-scan groups.
        /// </summary>
        public MeasureValue GetMicroGlossGroup(string groupName, IEnumerable<MeasureValue> values)
        {
            return GetWaveScanGroup(groupName, values);
        }

        #endregion

        #region Analysis

        /// <summary>
        /// Returns None when the value has no id, the scale is unknown, or the angle is not
        /// toleranced by the effect or colour flags. Effect angles are checked against the effect
        /// flags and all others against the colour flags.
        /// </summary>
        public ScaleValueState GetScaleState(ScaleValue sv, TEffectFlag effectFlag, TDisplayAngles colorFlag, TScaleDisplay scaleFlag, TSettingsFlag settingsFlag, TToleranceMethode toleranceMethod, ref TParameter parameter, ref TWeightedOptions weightedOptions, Common.DeviceScaleParameter scale, MeasureValueType type, List<ScaleValue> scaleValuesForAngle = null)
        {
            // A null scale counts as unknown and gives None too, even if sv is valid.
            if((sv is null || !sv.Id.HasValue) || (scale is null))
            {
                return ScaleValueState.None;
            }

            // Only Oiis15, Oiis45 and Oiis75 count as effect angles here. G goes through
            // HasColorTolerance, which always accepts it.
            var isEffectAngle = scale.Angle == ScaleAngle.Oiis15 || scale.Angle == ScaleAngle.Oiis45 || scale.Angle == ScaleAngle.Oiis75;
            if(isEffectAngle && !HasEffectTolerance(effectFlag, scale.Angle))
            {
                return ScaleValueState.None;
            }

            if(!isEffectAngle && !HasColorTolerance(colorFlag, scale.Angle))
            {
                return ScaleValueState.None;
            }

            var isWeighted = false;
            // cwDefault takes the weighting from the scale definition. cwOn and cwOff override it.
            switch(weightedOptions.Default)
            {
                case TEnumCalcWeighted.cwDefault:
                    // Example: cwDefault with IsToleranceOne true makes the limits below weighted.
                    // cwOn would give weighted limits whatever the scale says.
                    isWeighted = scale.IsToleranceOne;
                    break;
                case TEnumCalcWeighted.cwOff:
                    isWeighted = false;
                    break;
                case TEnumCalcWeighted.cwOn:
                    isWeighted = true;
                    break;
            }

            // Only the PassFaildE bit of settingsFlag reaches the inner method, as a bool.
            var updateStatus = GetScaleState(toleranceMethod, scale, sv, ref parameter, isWeighted, effectFlag, scaleFlag, type, settingsFlag.HasFlag(TSettingsFlag.PassFaildE),
                                             scaleValuesForAngle);

            return updateStatus;
        }

        /// <summary>
        /// Without pass/fail the measurement state passes through unchanged.
        /// </summary>
        public MeasureState GetMeasureState(bool passFail, MeasureState measureValueState, ScaleValueState scaleValueState)
        {
            return passFail ? GetMeasureStateIntern(measureValueState, scaleValueState) : measureValueState;
        }

        /// <summary>
        /// Folds one scale state into the measurement state, but only if the pass/fail flag for
        /// that scale kind is set. For other scale kinds the status is returned unchanged.
        /// dE_Daimler always gives None, because its series state is judged from X values instead.
        /// </summary>
        public MeasureState GetMeasureState(TSettingsFlag settingsFlag, TToleranceMethode toleranceMethode, ScaleMeasureValue scaleMeasureValue, MeasureState status, ScaleValueState state)
        {
            if(toleranceMethode == TToleranceMethode.dE_Daimler)
            {
                return MeasureState.None;
            }

            var toleranceMethodEnum = BYKmacConversion.ConvertToleranceMethodeToToleranceEnum(toleranceMethode);
            // These methods always judge dE, whatever the stored flags say. Valvivia and DIN 6175 also
            // judge the dE average.
            if(toleranceMethodEnum == ToleranceMethodeEnum.dEBMW ||
               toleranceMethodEnum == ToleranceMethodeEnum.dEValvivia ||
               toleranceMethodEnum == ToleranceMethodeEnum.dEDIN6175 ||
               toleranceMethodEnum == ToleranceMethodeEnum.dEcmc ||
               toleranceMethodEnum == ToleranceMethodeEnum.dEStar94 ||
               toleranceMethodEnum == ToleranceMethodeEnum.dE2000)
            {
                settingsFlag |= TSettingsFlag.PassFaildE;
            }

            if(toleranceMethodEnum == ToleranceMethodeEnum.dEValvivia ||
               toleranceMethodEnum == ToleranceMethodeEnum.dEDIN6175)
            {
                settingsFlag |= TSettingsFlag.PassFaildEAvg;
            }

            // Example: a failed dETotal value leaves status InVal when PassFaildEtotal is not set.
            // The same value with the bit set turns it into Failed.
            switch(scaleMeasureValue)
            {
                case ScaleMeasureValue.Graininess:
                    if((settingsFlag & TSettingsFlag.PassFaildG) != TSettingsFlag.PassFaildG)
                    {
                        return status;
                    }
                    break;
                case ScaleMeasureValue.dEAvg:
                    if((settingsFlag & TSettingsFlag.PassFaildEAvg) != TSettingsFlag.PassFaildEAvg)
                    {
                        return status;
                    }
                    break;
                case ScaleMeasureValue.dETotal:
                    if((settingsFlag & TSettingsFlag.PassFaildEtotal) != TSettingsFlag.PassFaildEtotal)
                    {
                        return status;
                    }
                    break;
                case ScaleMeasureValue.dSTotal:
                    if((settingsFlag & TSettingsFlag.PassFaildStotal) != TSettingsFlag.PassFaildStotal)
                    {
                        return status;
                    }
                    break;
                case ScaleMeasureValue.dSETotal:
                    if((settingsFlag & TSettingsFlag.PassFaildSEtotal) != TSettingsFlag.PassFaildSEtotal)
                    {
                        return status;
                    }
                    break;
                case ScaleMeasureValue.IntensityIndex:
                    if((settingsFlag & TSettingsFlag.PassFaildS) != TSettingsFlag.PassFaildS)
                    {
                        return status;
                    }
                    break;
                // Flop is gated by PassFaildE, the same bit the dE methods above force on. For
                // those methods Flop is always judged.
                case ScaleMeasureValue.Flop:
                    if((settingsFlag & TSettingsFlag.PassFaildE) != TSettingsFlag.PassFaildE)
                    {
                        return status;
                    }
                    break;
                case ScaleMeasureValue.AbsLightness:
                case ScaleMeasureValue.AbsRedGreen:
                case ScaleMeasureValue.AbsYellowBlue:
                case ScaleMeasureValue.AbsChroma:
                case ScaleMeasureValue.AbsHue:
                    if((settingsFlag & TSettingsFlag.PassFailLabCh) != TSettingsFlag.PassFailLabCh)
                    {
                        return status;
                    }
                    // Lab/Ch scales produce detailed states that GetMeasureStateIntern rejects, so
                    // they are first reduced to Ok, Warning or Failed.
                    return GetMeasureStateIntern(status, ConvertLabChCheckzoneStatus(state));
                // Any other kind, such as DOI, never changes the measurement state here, even when
                // GetScaleState gave it a state.
                default:
                    return status;
            }

            // Only kinds whose pass/fail bit is set reach this point. Their state must already be
            // Ok, Warning, Failed or None.
            return GetMeasureStateIntern(status, state);
        }

        /// <summary>
        /// Reduces every detailed limit state to Failed or Warning. An unlisted state throws.
        /// </summary>
        private static ScaleValueState ConvertLabChCheckzoneStatus(ScaleValueState state)
        {
            switch(state)
            {
                case ScaleValueState.None:
                    return ScaleValueState.None;
                case ScaleValueState.Ok:
                    return ScaleValueState.Ok;
                case ScaleValueState.FailedInVal:
                case ScaleValueState.SmallerMin2Failed:
                case ScaleValueState.SmallerMin1Failed:
                case ScaleValueState.GreaterMax1Failed:
                case ScaleValueState.GreaterMax2Failed:
                case ScaleValueState.Failed:
                    return ScaleValueState.Failed;
                case ScaleValueState.Warning:
                case ScaleValueState.SmallerMin2Warning:
                case ScaleValueState.SmallerMin1Warning:
                case ScaleValueState.GreaterMax1Warning:
                case ScaleValueState.GreaterMax2Warning:
                case ScaleValueState.WarningInVal:
                    return ScaleValueState.Warning;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        ///<summary>Non mixed values for series state</summary>
        public void SetMeasureStates(Standard standard, IEnumerable<MeasureSeries> series, Common.IPhysicalDeviceDictionary dictionary)
        {
            if(standard == null)
            {
                throw new ArgumentNullException(nameof(standard));
            }

            if(series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }

            // Wraps the standard in its default individual fascade and forwards to the fascade
            // overload.
            var fascade = StandardFascade.GetDefaultIndividualFascade(standard);
            SetMeasureStates(fascade, series, dictionary);
        }

        /// <summary>
        /// Series are grouped by device family and each group gets its own evaluation. Series whose
        /// family is null are skipped.
        /// </summary>
        public void SetMeasureStates(StandardFascade fascade, IEnumerable<MeasureSeries> series, Common.IPhysicalDeviceDictionary dictionary)
        {
            if(fascade == null)
            {
                throw new ArgumentNullException(nameof(fascade));
            }

            if(series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }

            // Passed to both Prepare methods and to the SpectroGuide math, which take a Standard
            // and not the fascade.
            var standard = fascade.Cursor.CurrentStandard;

            // GetDeviceFamily is called twice per series: once to drop null families and once as
            // the group key.
            foreach(var group in (from s in series select new { s, family = s.GetDeviceFamily() }).Where(a => a.family != null).GroupBy(a => a.s.GetDeviceFamily(), s => s.s))
            {
                if(group.Any())
                {
                    if(group.Key == DeviceFamily.BYKmacFamily)
                    {
                        // Float-null marks every value as unset before the standard fills what it
                        // defines. Tolerances not set by the standard are then ignored, not read
                        // as zero.
                        var parameter = TParameter.Create();
                        parameter.MakeFloatNull();
                        BYKmacConversion.ConvertParameter(fascade, ref parameter, false);

                        // needed for Deltae CMC Daimler and E94Met
                        // S-Factor is direction (e.g. Pos 45 As 15) based and need to be intigrated
                        PrepareForDeltaEcomb(standard, fascade, ref parameter);
                        // Both calls run, but each one returns at once unless the standard's
                        // method is its own (dEComb or dE94met). At most one of them changes
                        // parameter.
                        PrepareForDeltaE94Met(standard, fascade, ref parameter);

                        // Built once per family group and shared by ref across all its series, so
                        // every series is judged with the same weighting.
                        var weightedOptions = BYKmacWrapper.GetWeightedOptions(fascade);
                        var toleranceMethod = BYKmacConversion.ConvertToleranceMethode(fascade);

                        foreach(var s in group)
                        {
                            SetMeasureStatesForBYKmac(fascade, toleranceMethod, s, ref parameter, ref weightedOptions, dictionary);
                        }

                        continue;
                    }

                    // WaveScan and WaveScan3 both use the plain WaveScan settings. WaveScanT uses
                    // its own through the true flag below.
                    if(group.Key == DeviceFamily.WaveScanFamily || group.Key == DeviceFamily.WaveScan3Family)
                    {
                        foreach(var s in group)
                        {
                            SetMeasureStatesForWaveScan(fascade, s, false);
                        }

                        continue;
                    }

                    if(group.Key == DeviceFamily.WaveScanTFamily)
                    {
                        foreach(var s in group)
                        {
                            SetMeasureStatesForWaveScan(fascade, s, true);
                        }

                        continue;
                    }

                    if(group.Key == DeviceFamily.CloudRunnerFamily)
                    {
                        foreach(var s in group)
                        {
                            SetMeasureStatesForCloudRunner(fascade, s);
                        }

                        continue;
                    }

                    if(group.Key == DeviceFamily.MicroGlossFamily)
                    {
                        foreach(var s in group)
                        {
                            SetMeasureStatesForMicroGloss(fascade, s);
                        }

                        continue;
                    }

                    if(group.Key == DeviceFamily.FilmThicknessFamily)
                    {
                        foreach(var s in group)
                        {
                            SetMeasureStatesForFilmThickness(fascade, s);
                        }

                        continue;
                    }

                    if(group.Key == DeviceFamily.SpectroGuideFamily)
                    {
                        // SolidColorMath gets the whole group at once and receives the Standard,
                        // unlike the per-series loops above.
                        SpectroGuide.SolidColorMath.Instance.SetMeasureStates(standard, group, dictionary);
                        continue;
                    }

                    if(group.Key == DeviceFamily.SpectroProfilerFamily)
                    {
                        // SpectroProfiler series get the solid-colour states first and then the
                        // appearance states.
                        SpectroGuide.SolidColorMath.Instance.SetMeasureStates(standard, group, dictionary);
                        SpectroProfiler.AppearanceMath.Instance.SetMeasureStates(fascade, group, dictionary);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Only for the combined dE method with an illuminant set. Uses the first measurement of
        /// the default group as the standard colour. Without one, parameter stays unchanged.
        /// </summary>
        private void PrepareForDeltaEcomb(Standard standard, StandardFascade fascade, ref TParameter parameter)
        {
            // The IllObs test lets IllObs.Value be read below. Without an illuminant, the
            // parameter keeps its tolerance values.
            if((fascade?.ToleranceMethode?.Value == null) || (fascade.ToleranceMethode.Value.Id != ToleranceMethodeEnum.dEComb.Id) || (fascade.IllObs == null))
            {
                return;
            }

            var standardMeasureValue = (MeasureValue)null;

            if(standard?.ValueSettings?.DefaultGroup != null)
            {
                // The first measurement of the default group serves as the standard colour. A
                // missing group or an empty group both end at the null test.
                standardMeasureValue = standard.ValueSettings.DefaultGroup.MeasureValues?.FirstOrDefault();
            }

            if(standardMeasureValue == null)
            {
                return;
            }

            // The colour is used only to set the sigma values on parameter, never stored.
            var standardColor = Instance.GetColor(standardMeasureValue, fascade.IllObs.Value);
            Instance.SetSigmaDeltaComp(standardColor, ref parameter);

            // The g weights of the 45as15 set are passed for all angles.
            var standardSFactors = Instance.GetSFactors(standardMeasureValue, fascade.IllObs.Value, fascade.ToleranceMethode.Value, fascade.ToleranceSettings.ToleranceSubMethode.Value, parameter.ps_45as15.gL, parameter.ps_45as15.gC, parameter.ps_45as15.gH);

            // Each angle set receives the S-factors computed from the same angle of the standard
            // measurement.
            SetAB(ref parameter.ps_45asN15, standardSFactors.M15);
            SetAB(ref parameter.ps_45as15, standardSFactors.P15);
            SetAB(ref parameter.ps_45as25, standardSFactors.P25);
            SetAB(ref parameter.ps_45as45, standardSFactors.P45);
            SetAB(ref parameter.ps_45as75, standardSFactors.P75);
            SetAB(ref parameter.ps_45as110, standardSFactors.P110);
        }

        /// <summary>
        /// Same steps as PrepareForDeltaEcomb, but for dE94met and with SetSigmaDelta94Met.
        /// </summary>
        private void PrepareForDeltaE94Met(Standard standard, StandardFascade fascade, ref TParameter parameter)
        {
            if((fascade?.ToleranceMethode?.Value == null) || (fascade.ToleranceMethode.Value.Id != ToleranceMethodeEnum.dE94met.Id) || (fascade.IllObs == null))
            {
                return;
            }

            var standardMeasureValue = (MeasureValue)null;

            if(standard?.ValueSettings?.DefaultGroup != null)
            {
                standardMeasureValue = standard.ValueSettings.DefaultGroup.MeasureValues?.FirstOrDefault();
            }

            if(standardMeasureValue == null)
            {
                return;
            }

            var standardColor = Instance.GetColor(standardMeasureValue, fascade.IllObs.Value);
            Instance.SetSigmaDelta94Met(standardColor, ref parameter);

            var standardSFactors = Instance.GetSFactors(standardMeasureValue, fascade.IllObs.Value, fascade.ToleranceMethode.Value, fascade.ToleranceSettings.ToleranceSubMethode.Value, parameter.ps_45as15.gL, parameter.ps_45as15.gC, parameter.ps_45as15.gH);

            SetAB(ref parameter.ps_45asN15, standardSFactors.M15);
            SetAB(ref parameter.ps_45as15, standardSFactors.P15);
            SetAB(ref parameter.ps_45as25, standardSFactors.P25);
            SetAB(ref parameter.ps_45as45, standardSFactors.P45);
            SetAB(ref parameter.ps_45as75, standardSFactors.P75);
            SetAB(ref parameter.ps_45as110, standardSFactors.P110);
        }

        /// <summary>
        /// Copies only the a/b plus/minus factors. L, C and H limits stay as configured.
        /// </summary>
        private void SetAB(ref TParameterSet paramSet, SFactorAngleResult result)
        {
            paramSet.pa = result.pa;
            paramSet.ma = result.ma;
            paramSet.pb = result.pb;
            paramSet.mb = result.mb;
        }

        /// <summary>
        /// A measurement without a tolerance group, or with group None, is not judged. Scale values
        /// with state None leave the measurement state unchanged. The series state is derived
        /// afterwards from all measurement states.
        /// </summary>
        private void SetMeasureStatesForMicroGloss(StandardFascade fascade, MeasureSeries series)
        {
            if(fascade == null)
            {
                throw new ArgumentNullException(nameof(fascade));
            }

            if(series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }

            var settings = fascade.MicroGlossSettings;

            // Without MicroGloss settings, neither measurement states nor the series state are
            // touched.
            if(settings == null)
            {
                return;
            }

            // Grouped by scale id because several settings may share a scale. Only the first
            // setting per id is used.
            var scaleSettings = settings.ScaleSettings.OfType<MicroGlossScaleSettings>().Where(t => t.DeviceScaleParameter != null).GroupBy(t => t.DeviceScaleParameter.Id).ToDictionary(g => g.Key);

            foreach(var m in series.MeasureValues)
            {
                var tolGuid = m.GetToleranceGroupGuid();

                if(!tolGuid.HasValue || tolGuid.Value == ToleranceGroup.None.Guid)
                {
                    continue;
                }

                foreach(var sv in m.Items.OfType<ScaleValue>())
                {
                    if(!sv.Id.HasValue)
                    {
                        continue;
                    }

                    var scale = (MicroGlossScaleSettings)null;

                    if(scaleSettings.ContainsKey(sv.Id.Value))
                    {
                        scale = scaleSettings[sv.Id.Value].First();
                    }

                    // scale is null when no setting exists for the id, and the ?. then yields
                    // null, so the value is skipped.
                    var toleranceGroup = scale?.ToleranceGroups.FirstOrDefault(st => st.ToleranceGroup != null && st.ToleranceGroup.Guid == tolGuid.Value);

                    if(toleranceGroup == null)
                    {
                        continue;
                    }

                    SetMeasureStatesForMicroGloss(sv, toleranceGroup);

                    if(sv.State == ScaleValueState.None)
                    {
                        continue;
                    }

                    // States accumulate over all judged scale values, starting from the
                    // measurement's existing State.
                    m.State = GetMeasureStateIntern(m.State, sv.State);
                }
            }

            // The series state is recomputed even if no measurement changed.
            series.State = GetSeriesState(series);
        }

        private void SetMeasureStatesForMicroGloss(ScaleValue scaleValue, MicroGlossScaleGroupSettings tolGroup)
        {
            // Returns without changing the state when any part is missing.
            if(tolGroup == null || scaleValue == null || tolGroup.Tolerance == null)
            {
                return;
            }

            SetMeasureStates(scaleValue, tolGroup.Tolerance);
        }

        private void SetMeasureStatesForFilmThickness(StandardFascade fascade, MeasureSeries series)
        {
            if(fascade == null)
            {
                throw new ArgumentNullException(nameof(fascade));
            }

            if(series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }

            var settings = fascade.FilmThicknessSettings;

            if(settings == null)
            {
                return;
            }

            var scaleSettings = settings.ScaleSettings.OfType<FilmThicknessScaleSettings>().Where(t => t.DeviceScaleParameter != null).GroupBy(t => t.DeviceScaleParameter.Id).ToDictionary(g => g.Key);

            // Counters per scale id across the whole series, not per measurement.
            var spOk = new Dictionary<int, int>();
            var spWarn = new Dictionary<int, int>();
            var spFail = new Dictionary<int, int>();

            foreach(var m in series.MeasureValues)
            {
                var tolGuid = m.GetToleranceGroupGuid();

                // With single tolerance every measurement uses the Horizontal group, whatever it
                // carries.
                if(settings.UseSingleTolerance.Value)
                {
                    // With single tolerance, a measurement marked None or carrying no group is
                    // still judged with the Horizontal group.
                    tolGuid = ToleranceGroup.Horizontal.Guid;
                }
                else if(!tolGuid.HasValue || tolGuid.Value == ToleranceGroup.None.Guid)
                {
                    continue;
                }

                foreach(var sv in m.GetScaleValues())
                {
                    if(!sv.Id.HasValue)
                    {
                        continue;
                    }

                    var scale = (FilmThicknessScaleSettings)null;

                    if(scaleSettings.ContainsKey(sv.Id.Value))
                    {
                        scale = scaleSettings[sv.Id.Value].First();
                    }

                    var toleranceGroup = scale?.ToleranceGroups.FirstOrDefault(st => st.ToleranceGroup != null && st.ToleranceGroup.Guid == tolGuid.Value);

                    if(toleranceGroup == null)
                    {
                        continue;
                    }

                    SetMeasureStatesForFilmThickness(sv, toleranceGroup);

                    // spOk counts every judged value per scale and serves as the total. spWarn and
                    // spFail count the subsets. All three are created together, so spWarn[id] and
                    // spFail[id] exist whenever spOk[id] does.
                    if(!spOk.ContainsKey(sv.Id.Value))
                    {
                        spOk[sv.Id.Value] = 0;
                        spWarn[sv.Id.Value] = 0;
                        spFail[sv.Id.Value] = 0;
                    }

                    // Counted before the None check, so values left at None still raise the total.
                    spOk[sv.Id.Value]++;

                    if(sv.State == ScaleValueState.None)
                    {
                        continue;
                    }

                    m.State = GetMeasureStateIntern(m.State, sv.State);

                    // SetMeasureStates for a scale value assigns only Ok, Warning or Failed, and
                    // only the last two are counted.
                    if(sv.State == ScaleValueState.Warning)
                    {
                        spWarn[sv.Id.Value]++;
                    }
                    else if(sv.State == ScaleValueState.Failed)
                    {
                        spFail[sv.Id.Value]++;
                    }
                }
            }


            // Scales are processed in dictionary order, with one SetSeriesState call each.
            foreach(var kv in spOk) // kv == statistics group of one statistic scale
            {
                var id = kv.Key;
                var total = kv.Value;

                if(!scaleSettings.ContainsKey(id))
                {
                    continue;
                }

                var group = scaleSettings[id].First();

                // The fractions are compared directly with the Allow values. Example: 2 warnings
                // in 10 values is 0.2, which passes against 0.25. Any failures are judged against
                // AllowPercentFailures instead, and warnings are then ignored.
                if(spFail[id] == 0)
                {
                    // Example with failures: 1 failure in 20 values is 0.05. With
                    // AllowPercentFailures 0.1 the result is SingleMeasValPLoFailure, and with
                    // 0.02 it is Failed.
                    if(((double)spWarn[id] / total) <= group.AllowPercentWarnings.Value)
                    {
                        // SetSeriesState moves only one step from an exact predecessor. A request
                        // for SingleMeasValPLoFailure or Failed while the series is still None is
                        // therefore ignored, and the order of scales can change the final state.
                        // Unlike the other families, this method sets the series state only
                        // through these calls, not through GetSeriesState.
                        SetSeriesState(series, MeasureState.InVal);
                    }
                    else
                    {
                        SetSeriesState(series, MeasureState.SingleMeasValPLoFailure);
                    }
                }
                else if(((double)spFail[id] / total) <= group.AllowPercentFailures.Value)
                {
                    SetSeriesState(series, MeasureState.SingleMeasValPLoFailure);
                }
                else
                {
                    SetSeriesState(series, MeasureState.Failed);
                }
            }
        }

        /// <summary>
        /// Raises the series state one step at a time: None to InVal, InVal to
        /// SingleMeasValPLoFailure, and InVal or SingleMeasValPLoFailure to Failed. A request from
        /// any other state is ignored, so the state never goes down.
        /// </summary>
        private void SetSeriesState(MeasureSeries series, MeasureState state)
        {
            switch(state)
            {
                case MeasureState.InVal:
                    if(series.State == MeasureState.None)
                    {
                        series.State = MeasureState.InVal;
                    }
                    break;
                case MeasureState.SingleMeasValPLoFailure:
                    if(series.State == MeasureState.InVal)
                    {
                        series.State = MeasureState.SingleMeasValPLoFailure;
                    }
                    break;
                case MeasureState.Failed:
                    if(series.State == MeasureState.SingleMeasValPLoFailure ||
                        series.State == MeasureState.InVal)
                    {
                        series.State = MeasureState.Failed;
                    }
                    break;
                case MeasureState.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        private void SetMeasureStatesForFilmThickness(ScaleValue scaleValue, FilmThicknessScaleGroupSettings tolGroup)
        {
            if(tolGroup == null || scaleValue == null || tolGroup.Tolerance == null)
            {
                return;
            }

            SetMeasureStates(scaleValue, tolGroup.Tolerance);
        }

        private void SetMeasureStatesForCloudRunner(StandardFascade fascade, MeasureSeries series)
        {
            if(fascade == null)
            {
                throw new ArgumentNullException(nameof(fascade));
            }

            if(series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }

            if(fascade.CloudRunnerSettings == null)
            {
                return;
            }

            // Materialised once so every measurement scans the same list.
            var crsss = fascade.CloudRunnerSettings.ScaleSettings.OfType<CloudRunnerScaleSettings>().ToList();

            foreach(var m in series.MeasureValues)
            {
                SetMeasureStateForCloudRunnerMeasureValue(m, crsss);
            }

            series.State = GetSeriesState(series);
        }

        /// <summary>
        /// Judges each scale value against the tolerance of the angle (15, 45 or 60) whose scale id
        /// it matches, inside the measurement's tolerance group. Values matching no angle are
        /// skipped.
        /// </summary>
        public void SetMeasureStateForCloudRunnerMeasureValue(MeasureValue mv, List<CloudRunnerScaleSettings> tolerances)
        {
            // A measurement with no group, or with group None, is left unjudged.
            var tolGuid = mv.GetToleranceGroupGuid();

            if(!tolGuid.HasValue || tolGuid.Value == ToleranceGroup.None.Guid)
            {
                return;
            }

            foreach(var sv in mv.Items.OfType<ScaleValue>())
            {
                if(!sv.Id.HasValue)
                {
                    continue;
                }

                // The first setting that claims the id wins.
                var crss = tolerances.FirstOrDefault(t => t.HasScaleId(sv.Id.Value));

                if(crss == null)
                {
                    continue;
                }

                // Picks the child group that matches the measurement's tolerance group.
                var crsg = crss.Children.OfType<CloudRunnerScaleGroupSettings>().Where(g => g.ToleranceGroup != null && g.ToleranceGroup.Guid == tolGuid.Value).FirstOrDefault();

                if(crsg == null)
                {
                    continue;
                }

                InheritancePropertyScaleTolerance tolerance = null;

                // Checked in the order 15, 45, 60. An id matching none of them leaves tolerance
                // null.
                if(crss.DeviceScaleParameterAngle15.Id == sv.Id.Value)
                {
                    tolerance = crsg.Angle15;
                }
                else if(crss.DeviceScaleParameterAngle45.Id == sv.Id.Value)
                {
                    tolerance = crsg.Angle45;
                }
                else if(crss.DeviceScaleParameterAngle60.Id == sv.Id.Value)
                {
                    tolerance = crsg.Angle60;
                }

                if(tolerance == null)
                {
                    continue;
                }

                SetMeasureStates(sv, tolerance);

                if(sv.State == ScaleValueState.None)
                {
                    continue;
                }

                // State accumulates as in the other families.
                mv.State = GetMeasureStateIntern(mv.State, sv.State);
            }
        }

        private void SetMeasureStatesForWaveScan(StandardFascade fascade, MeasureSeries series, bool forWaveScanT)
        {
            if(fascade == null)
            {
                throw new ArgumentNullException(nameof(fascade));
            }

            if(series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }

            // forWaveScanT picks the WaveScanT settings. Everything after this is the same for
            // both kinds.
            var settings = forWaveScanT ? fascade.WaveScanTSettings : fascade.WaveScanSettings;

            if(settings == null)
            {
                return;
            }

            var scaleSettings = settings.ScaleSettings.OfType<WaveScanScaleSettings>().Where(t => t.DeviceScaleParameter != null).GroupBy(t => t.DeviceScaleParameter.Id).ToDictionary(g => g.Key);

            foreach(var m in series.MeasureValues)
            {
                var tolGuid = m.GetToleranceGroupGuid();

                if(!tolGuid.HasValue || tolGuid.Value == ToleranceGroup.None.Guid)
                {
                    continue;
                }

                foreach(var sv in m.Items.OfType<ScaleValue>())
                {
                    if(!sv.Id.HasValue)
                    {
                        continue;
                    }

                    var scale = (WaveScanScaleSettings)null;

                    if(scaleSettings.ContainsKey(sv.Id.Value))
                    {
                        scale = scaleSettings[sv.Id.Value].First();
                    }

                    var toleranceGroup = scale?.ToleranceGroups.FirstOrDefault(st => st.ToleranceGroup != null && st.ToleranceGroup.Guid == tolGuid.Value);

                    if(toleranceGroup == null)
                    {
                        continue;
                    }

                    SetMeasureStatesForWaveScan(sv, toleranceGroup);

                    if(sv.State == ScaleValueState.None)
                    {
                        continue;
                    }

                    m.State = GetMeasureStateIntern(m.State, sv.State);
                }
            }

            // The worst measurement state becomes the series state.
            series.State = GetSeriesState(series);
        }

        private void SetMeasureStatesForWaveScan(ScaleValue scaleValue, WaveScanScaleGroupSettings tolGroup)
        {
            if(tolGroup == null || scaleValue == null || tolGroup.Tolerance == null)
            {
                return;
            }

            SetMeasureStates(scaleValue, tolGroup.Tolerance);
        }

        /// <summary>
        /// Upper limits are applied first, and each assignment replaces the previous state. The
        /// lower checks then return early on failure or warning and keep an existing Failed state.
        /// A value with no limits keeps its earlier state.
        /// </summary>
        public void SetMeasureStates(ScaleValue scaleValue, InheritancePropertyScaleTolerance tolFascade)
        {
            // The fascade values are copied into a plain ScaleTolerance so that its absolute
            // getters can be used.
            var tol = new ScaleTolerance();

            tolFascade.CopyTo(tol, true);

            var maxFailedTol = tol.GetAbsoluteMaxFailed();
            var minFailedTol = tol.GetAbsoluteMinFailed();
            var maxWarningTol = tol.GetAbsoluteMaxWarning();
            var minWarningTol = tol.GetAbsoluteMinWarning();

            if((maxFailedTol != null) || (maxWarningTol != null))
            {
                // Example, starting from a state other than Failed: MaxFailed 10 and MaxWarning 8
                // give Failed for 11, Warning for 9 and Ok for 7.
                if((maxFailedTol != null) && (scaleValue.Value > maxFailedTol.Value))
                {
                    scaleValue.State = ScaleValueState.Failed;
                }
                else if((maxWarningTol != null) && (scaleValue.Value > maxWarningTol.Value) && (scaleValue.State != ScaleValueState.Failed))
                {
                    scaleValue.State = ScaleValueState.Warning;
                }
                else
                {
                    scaleValue.State = ScaleValueState.Ok;
                }
            }

            if((minFailedTol != null) || (minWarningTol != null))
            {
                // Example: MinFailed 2 gives Failed for a value of 1 and returns at once.
                // MinWarning 3 gives Warning for 2.5 unless the upper block set Failed.
                if((minFailedTol != null) && (scaleValue.Value < minFailedTol.Value))
                {
                    scaleValue.State = ScaleValueState.Failed;
                    return;
                }

                if((minWarningTol != null) && (scaleValue.Value < minWarningTol.Value) && (scaleValue.State != ScaleValueState.Failed))
                {
                    scaleValue.State = ScaleValueState.Warning;
                    return;
                }

                // Ok is set only if neither block found a problem. A Warning set by the upper
                // block survives here.
                if((scaleValue.State != ScaleValueState.Failed) && (scaleValue.State != ScaleValueState.Warning))
                {
                    scaleValue.State = ScaleValueState.Ok;
                }
            }
        }

        /// <summary>
        /// The reference's absolute Lab/Ch values are collected once per series. The IXVIVAN check
        /// needs them for its combined C/H tolerances.
        /// </summary>
        private void SetMeasureStatesForBYKmac(StandardFascade fascade, TToleranceMethode toleranceMethode, MeasureSeries series, ref TParameter parameter, ref TWeightedOptions weightedOptions, Common.IPhysicalDeviceDictionary dictionary)
        {
            if(fascade == null)
            {
                throw new ArgumentNullException(nameof(fascade));
            }

            if(series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }

            // All four flags are derived once per series from the fascade.
            var effectFlag = GetEffectFlag(fascade);
            var colorFlag = GetColorFlag(fascade);
            var displayFlag = GetDisplayFlag(fascade);
            var settingsFlag = GetSettingsFlag(fascade);

            // Null when the standard has no reference measurement, and the filtered list below is
            // then null too. In that case the IXVIVAN chroma and hue branches skip the combined dE
            // path.
            var templateMeasureValue = fascade.ValueSettings.DefaultToleranceGroup.GetSingleOrTrafoSource();
            var templateMeasureValueScaleValues = templateMeasureValue?.GetScaleValues().Where(s =>
            {
                // GetValueOrDefault maps an id-less value to id 0.
                var deviceScale = Common.PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale(s.Id.GetValueOrDefault());
                return deviceScale != null && Common.ScaleMeasureValueHelper.IsLabCh(deviceScale.Value) && Common.ScaleMeasureValueHelper.IsAbsolute(deviceScale.Value);
            }).ToList();

            foreach(var m in series.MeasureValues)
            {
                foreach(var sv in m.GetScaleValues())
                {
                    if(!sv.Id.HasValue)
                    {
                        continue;
                    }

                    // Measured scales are resolved through the dictionary argument, while the
                    // reference filter above uses the static registration.
                    var scale = dictionary.GetDeviceScale(sv.Id.Value);

                    // Scales with Angle None are not judged.
                    if(scale == null || scale.Angle == ScaleAngle.None)
                    {
                        continue;
                    }

                    // parameter and weightedOptions go by ref and are shared across all
                    // measurements of the series.
                    sv.State = GetScaleState(sv, effectFlag, colorFlag, displayFlag, settingsFlag, toleranceMethode, ref parameter, ref weightedOptions, scale, m.Type,
                                             templateMeasureValueScaleValues);

                    if(sv.State == ScaleValueState.None)
                    {
                        continue;
                    }

                    // Unlike the other families, the measurement state goes through the flag-gated
                    // GetMeasureState.
                    m.State = GetMeasureState(settingsFlag, toleranceMethode, scale.Value, m.State, sv.State);
                }
            }

            // Calls the overload that takes parameter, so the Daimler method is judged by X
            // values.
            series.State = GetSeriesState(toleranceMethode, series, ref parameter);
        }

        /// <summary>
        /// Get the series state (including sum de values)
        /// </summary>
        /// <param name="toleranceMethode"></param>
        /// <param name="series"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private MeasureState GetSeriesState(TToleranceMethode toleranceMethode, MeasureSeries series, ref TParameter parameter)
        {
            // Daimler judges the series by the average X value. All other methods take the worst
            // measurement state.
            var isDaimlerMethode = toleranceMethode == TToleranceMethode.dE_Daimler;

            // no value no state
            if(!series.MeasureValues.Any())
            {
                return MeasureState.None;
            }

            if(isDaimlerMethode)
            {
                // Measurements without an X value are left out of the average.
                var x = series.MeasureValues.Select(m => new { m, x = m.GetXValue() }).Where(a => a.x != null)?.Select(a => a.x.Value);
                // ps_all carries the X value limits.
                return GetDaimlerSeriesState(x, parameter.ps_all);
            }

            return GetSeriesState(series);
        }

        /// <summary>
        /// A limit is active only if it is positive and not float-null. With no active limit the
        /// series is InVal even when there are no values; with limits and no values it is None.
        /// Example: X values 0.8 and 1.4 average to 1.1, which fails a limit of 1.0.
        /// </summary>
        public MeasureState GetDaimlerSeriesState(IEnumerable<float> xvalues, TParameterSetAll parameter)
        {
            // Example: XValue_failed 1.0 and XValue_warning 0 leave only the failed limit active.
            var failedActive = parameter.XValue_failed > 0 && !NumberRange.IsFloatNull(parameter.XValue_failed);
            var warningActive = parameter.XValue_warning > 0 && !NumberRange.IsFloatNull(parameter.XValue_warning);

            if(!failedActive && !warningActive)
            {
                return MeasureState.InVal;
            }

            if(!xvalues.Any())
            {
                return MeasureState.None;
            }

            var average = xvalues.Average();
            // The comparison is strict, so an average equal to the limit passes.
            if(failedActive && parameter.XValue_failed < average)
            {
                return MeasureState.Failed;
            }

            if(warningActive && parameter.XValue_warning < average)
            {
                // Exceeding only the warning limit gives SingleMeasValPLoFailure, the same state
                // that single warnings produce.
                return MeasureState.SingleMeasValPLoFailure;
            }

            return MeasureState.InVal;
        }

        /// <summary>
        /// Worst state wins, in the order Failed, SingleMeasValPLoFailure, InVal, None.
        /// </summary>
        private MeasureState GetSeriesState(MeasureSeries series)
        {
            if(series.MeasureValues.Any(m => m.State == MeasureState.Failed))
            {
                return MeasureState.Failed;
            }

            if(series.MeasureValues.Any(m => m.State == MeasureState.SingleMeasValPLoFailure))
            {
                return MeasureState.SingleMeasValPLoFailure;
            }

            if(series.MeasureValues.Any(m => m.State == MeasureState.InVal))
            {
                return MeasureState.InVal;
            }

            return MeasureState.None;
        }

        /// <summary>
        /// Accepts only Ok, Warning, Failed and None; detailed states throw. Failed is sticky,
        /// Warning turns anything but Failed into SingleMeasValPLoFailure, and Ok only raises None
        /// or InVal to InVal.
        /// </summary>
        private static MeasureState GetMeasureStateIntern(MeasureState status, ScaleValueState state)
        {
            if((state != ScaleValueState.Warning) &&
               (state != ScaleValueState.Failed) &&
               (state != ScaleValueState.Ok) &&
               (state != ScaleValueState.None))
            {
                throw new ArgumentOutOfRangeException(nameof(state), "wrong State received");
            }

            if(state == ScaleValueState.None)
            {
                return status;
            }

            if(status != MeasureState.Failed)
            {
                if(state == ScaleValueState.Failed)
                {
                    return MeasureState.Failed;
                }

                if(state == ScaleValueState.Warning)
                {
                    return MeasureState.SingleMeasValPLoFailure;
                }

                // The status tests keep a SingleMeasValPLoFailure from being lowered to InVal.
                // Example: SingleMeasValPLoFailure with Ok stays as it is, while None with Ok
                // becomes InVal.
                if(state == ScaleValueState.Ok && status != MeasureState.SingleMeasValPLoFailure && status != MeasureState.Failed)
                {
                    return MeasureState.InVal;
                }
            }

            return status;
        }

        private static ScaleValueState GetScaleState(TToleranceMethode toleranceMethode,
                                                     Common.DeviceScaleParameter scale,
                                                     ScaleValue value,
                                                     ref TParameter parameter,
                                                     bool isWeighed,
                                                     TEffectFlag effectFlag,
                                                     TScaleDisplay scaleFlag,
                                                     MeasureValueType type,
                                                     bool passFailDeSet,
                                                     List<ScaleValue> scaleValuesForAngle)
        {
            // Only CMC_de_checkzone counts as a check-zone method here.
            const Common.MeasureMethod CheckMethod = Common.MeasureMethod.CMC_de_checkzone;
            var measureMethode = BYKmacConversion.ConvertToleranceMethodeToMeasureMethode(toleranceMethode);
            var isCheck = CheckMethod == measureMethode;

            // AbsLightness ignores whether the parameter set is Lab or LCH, unlike the other four
            // Lab/Ch kinds.
            switch(scale.Value)
            {
                case Lorvenex.Data.Common.ScaleMeasureValue.IntensityIndex:
                case Lorvenex.Data.Common.ScaleMeasureValue.Flop:
                    return GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.AbsLightness:
                    return isCheck ? ScaleValueState.None : GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.AbsRedGreen:
                    // The non-short-circuit | evaluates both operands. The scale is skipped for
                    // check-zone methods and whenever the angle's parameter set is not Lab.
                    return !parameter.FromColorAngle(scale.Angle).IsLab()
                           | isCheck
                            ? ScaleValueState.None
                            : GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.AbsYellowBlue:
                    return !parameter.FromColorAngle(scale.Angle).IsLab()
                           | isCheck
                            ? ScaleValueState.None
                            : GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.AbsChroma:
                    // Chroma and hue are judged only when the angle's parameter set is LCH.
                    return !parameter.FromColorAngle(scale.Angle).IsLCH()
                           | isCheck
                            ? ScaleValueState.None
                            : GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.AbsHue:
                    return !parameter.FromColorAngle(scale.Angle).IsLCH()
                           | isCheck
                            ? ScaleValueState.None
                            : GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                // The when clauses make the effect and total scales fall through to None unless
                // their display or effect flag is set.
                case Lorvenex.Data.Common.ScaleMeasureValue.Graininess when (effectFlag & TEffectFlag.G) == TEffectFlag.G:
                    return GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.dEAvg when (scaleFlag & TScaleDisplay.dEAvg) == TScaleDisplay.dEAvg:
                    return GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.dETotal when (scaleFlag & TScaleDisplay.dETotal) == TScaleDisplay.dETotal:
                    return GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.dSTotal when (effectFlag & TEffectFlag.dSTotal) == TEffectFlag.dSTotal:
                    return GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                case Lorvenex.Data.Common.ScaleMeasureValue.dSETotal when (scaleFlag & TScaleDisplay.dSETotal) == TScaleDisplay.dSETotal:
                    return GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
                // DOI has no flag condition and is always judged.
                case Lorvenex.Data.Common.ScaleMeasureValue.DOI:
                    return GetStatusSingleValues(measureMethode, scale, value, ref parameter, isWeighed, type, passFailDeSet, scaleValuesForAngle);
            }

            // Also reached when a when clause fails, for example Graininess without the G effect
            // flag.
            return ScaleValueState.None;
        }

        private static ScaleValueState GetStatusSingleValues(Common.MeasureMethod measureMethode,
                                                             Common.DeviceScaleParameter scale,
                                                             ScaleValue scaleValue,
                                                             ref TParameter parameter,
                                                             bool isWeighed,
                                                             MeasureValueType type,
                                                             bool passFailDeSet,
                                                             List<ScaleValue> scaleValuesForAngle)
        {
            // cmCFix is true, and the public overload also applies the colouring factor.
            var tolerance = Instance.GetLorvenexMacTolerance(scale.Value, scale.Angle, ref parameter, measureMethode, isWeighed, scaleValuesForAngle, true, type);

            // null comes from scale kinds that the tolerance switch does not handle.
            if(tolerance == null)
            {
                return ScaleValueState.None;
            }

            var maxFailed = tolerance.MaxFailed;
            var minFailed = tolerance.MinFailed;
            var MaxWarning = tolerance.MaxWarning;
            var MinWarning = tolerance.MinWarning;

            // The float-null sentinel stands for an unset limit and is turned into null here, so
            // it never takes part in a comparison.
            if(NumberRange.IsFloatNull(minFailed))
            {
                minFailed = null;
            }

            if(NumberRange.IsFloatNull(maxFailed))
            {
                maxFailed = null;
            }

            if(NumberRange.IsFloatNull(MaxWarning))
            {
                MaxWarning = null;
            }

            if(NumberRange.IsFloatNull(MinWarning))
            {
                MinWarning = null;
            }

            var currentValue = scaleValue.Value;

            if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.Graininess ||
               scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.dEAvg ||
               scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.dETotal ||
               scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.dSTotal ||
               scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.dSETotal ||
               scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.DOI)
            {
                // For these scales, None means no limit is configured at all.
                if(minFailed == null && maxFailed == null && MinWarning == null && MaxWarning == null)
                {
                    return ScaleValueState.None;
                }

                // Example: minFailed -1 and maxFailed 1 make a value of 1.2 fail. A value of 0.9
                // with MaxWarning 0.8 warns.
                if((minFailed != null && minFailed > currentValue) ||
                   (maxFailed != null && maxFailed < currentValue))
                {
                    return ScaleValueState.Failed;
                }

                if((MinWarning != null && MinWarning > currentValue) ||
                   (MaxWarning != null && MaxWarning < currentValue))
                {
                    return ScaleValueState.Warning;
                }

                return ScaleValueState.Ok;
            }

            // Flop and intensity are judged by absolute size against the upper limits only.
            // Example: -1.2 against a failed limit of 1.0 fails.
            if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.Flop || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.IntensityIndex)
            {
                var value = System.Math.Abs(currentValue);

                if(maxFailed != null && value > maxFailed)
                {
                    return ScaleValueState.Failed;
                }

                if(MaxWarning != null && value > MaxWarning)
                {
                    return ScaleValueState.Warning;
                }

                return ScaleValueState.Ok;
            }

            // The Lab/Ch limit states encode the component. RedGreen maps to the 1 states,
            // YellowBlue to the 2 states, and L, C and h to the InVal states. Any other scale
            // gives None.
            if(maxFailed != null && currentValue > maxFailed)
            {
                // Within this block the scale kind picks the state. Upper failed is tested before
                // lower failed, and both before the warnings.
                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsRedGreen)
                {
                    return ScaleValueState.GreaterMax1Failed;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsYellowBlue)
                {
                    return ScaleValueState.GreaterMax2Failed;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsChroma || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsHue || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsLightness)
                {
                    return ScaleValueState.FailedInVal;
                }

                return ScaleValueState.None;
            }

            if(minFailed != null && currentValue < minFailed)
            {
                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsRedGreen)
                {
                    return ScaleValueState.SmallerMin1Failed;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsYellowBlue)
                {
                    return ScaleValueState.SmallerMin2Failed;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsChroma || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsHue || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsLightness)
                {
                    return ScaleValueState.FailedInVal;
                }

                return ScaleValueState.None;
            }

            if(MaxWarning != null && currentValue > MaxWarning)
            {
                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsRedGreen)
                {
                    return ScaleValueState.GreaterMax1Warning;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsYellowBlue)
                {
                    return ScaleValueState.GreaterMax2Warning;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsChroma || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsHue || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsLightness)
                {
                    return ScaleValueState.WarningInVal;
                }

                return ScaleValueState.None;
            }

            if(MinWarning != null && currentValue < MinWarning)
            {
                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsRedGreen)
                {
                    return ScaleValueState.SmallerMin1Warning;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsYellowBlue)
                {
                    return ScaleValueState.SmallerMin2Warning;
                }

                if(scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsChroma || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsHue || scale.Value == Lorvenex.Data.Common.ScaleMeasureValue.AbsLightness)
                {
                    return ScaleValueState.WarningInVal;
                }

                return ScaleValueState.None;
            }

            return ScaleValueState.Ok;
        }

        /// <summary>
        /// Angle OO maps to the -15 flag. G is always toleranced here, since the effect flags
        /// decide it.
        /// </summary>
        private bool HasColorTolerance(TDisplayAngles colorFlag, Lorvenex.Data.Common.ScaleAngle angle)
        {
            switch(angle)
            {
                case Lorvenex.Data.Common.ScaleAngle.OO:
                    return (colorFlag & TDisplayAngles.DA_n15) == TDisplayAngles.DA_n15;
                case Lorvenex.Data.Common.ScaleAngle.Oo15:
                    return (colorFlag & TDisplayAngles.DA_15) == TDisplayAngles.DA_15;
                case Lorvenex.Data.Common.ScaleAngle.Oo25:
                    return (colorFlag & TDisplayAngles.DA_25) == TDisplayAngles.DA_25;
                case Lorvenex.Data.Common.ScaleAngle.Oo45:
                    return (colorFlag & TDisplayAngles.DA_45) == TDisplayAngles.DA_45;
                case Lorvenex.Data.Common.ScaleAngle.Oo75:
                    return (colorFlag & TDisplayAngles.DA_75) == TDisplayAngles.DA_75;
                case Lorvenex.Data.Common.ScaleAngle.Oo110:
                    return (colorFlag & TDisplayAngles.DA_110) == TDisplayAngles.DA_110;
                case Lorvenex.Data.Common.ScaleAngle.G:
                    return true;
                default:
                    return false;
            }
        }

        private TEffectFlag GetEffectFlag(StandardFascade fascade)
        {
            // No effect settings means no effect flags, so every effect angle is left unjudged.
            return fascade?.EffectSettings == null ? TEffectFlag.None : BYKmacConversion.ConvertEffectFlag(fascade.EffectSettings);
        }

        private TDisplayAngles GetColorFlag(StandardFascade fascade)
        {
            // Without tolerance settings, no colour angle is judged.
            return fascade?.ToleranceSettings == null ? TDisplayAngles.None : BYKmacConversion.ConvertDisplayAngles(fascade.ToleranceSettings);
        }

        private TScaleDisplay GetDisplayFlag(StandardFascade fascade)
        {
            return (fascade == null) ? TScaleDisplay.None : BYKmacConversion.ConvertDisplayScaleFlag(fascade);
        }

        private TSettingsFlag GetSettingsFlag(StandardFascade fascade)
        {
            return (fascade == null) ? TSettingsFlag.None : BYKmacConversion.ConvertFlag(fascade);
        }

        /// <summary>
        /// Only the three sparkle angles and G carry effect tolerances.
        /// </summary>
        private bool HasEffectTolerance(TEffectFlag effectFlag, Lorvenex.Data.Common.ScaleAngle angle)
        {
            switch(angle)
            {
                case Lorvenex.Data.Common.ScaleAngle.Oiis15:
                    return (effectFlag & TEffectFlag.LORVENEX15) == TEffectFlag.LORVENEX15;
                case Lorvenex.Data.Common.ScaleAngle.Oiis45:
                    return (effectFlag & TEffectFlag.LORVENEX45) == TEffectFlag.LORVENEX45;
                case Lorvenex.Data.Common.ScaleAngle.Oiis75:
                    return (effectFlag & TEffectFlag.LORVENEX75) == TEffectFlag.LORVENEX75;
                case Lorvenex.Data.Common.ScaleAngle.G:
                    return (effectFlag & TEffectFlag.G) == TEffectFlag.G;
                default:
                    return false;
            }
        }

        #endregion

        #region Converters

        private void FillColorResult(ColorResult result, ref TColor color, int index)
        {
            // index is the angle slot 0..5, and the five values of that slot are copied.
            result.L.Values[index] = color.L[index];
            result.a.Values[index] = color.a[index];
            result.b.Values[index] = color.b[index];
            result.c.Values[index] = color.c[index];
            result.h.Values[index] = color.h[index];
        }

        /// <summary>
        /// Copies exactly SpectrumValueCount values. A shorter managed spectrum throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void FillRawSpectrum(ref TSpectrum navtiveSpectrum, Spectrum managedSpectrum)
        {
            var values = managedSpectrum.GetValues();
            // Values beyond SpectrumValueCount are not copied.
            for (int i = 0; i < SpectrumValueCount; i++)
            {
                navtiveSpectrum.Value[i] = values[i];
            }
        }

        /// <summary>
        /// Slots 0..5 must follow the order -15, 15, 25, 45, 75, 110, which FillColorResult and the
        /// GetSFactorAngleResult indices rely on.
        /// </summary>
        private void FillRawSpectrum(ref TSpectrumValue spectrum, MeasureValue value, Spectrum spectrumCAB = null, Spectrum spectrumCem = null)
        {
            // The CAb and CEm spectra apply to every angle alike.
            FillRawSpectrum(ref spectrum, ref spectrum.Spectrum[0], value.GetSpectrum(-15), spectrumCAB, spectrumCem, TDisplayAngles.DA_n15);
            FillRawSpectrum(ref spectrum, ref spectrum.Spectrum[1], value.GetSpectrum(15), spectrumCAB, spectrumCem, TDisplayAngles.DA_15);
            FillRawSpectrum(ref spectrum, ref spectrum.Spectrum[2], value.GetSpectrum(25), spectrumCAB, spectrumCem, TDisplayAngles.DA_25);
            FillRawSpectrum(ref spectrum, ref spectrum.Spectrum[3], value.GetSpectrum(45), spectrumCAB, spectrumCem, TDisplayAngles.DA_45);
            FillRawSpectrum(ref spectrum, ref spectrum.Spectrum[4], value.GetSpectrum(75), spectrumCAB, spectrumCem, TDisplayAngles.DA_75);
            FillRawSpectrum(ref spectrum, ref spectrum.Spectrum[5], value.GetSpectrum(110), spectrumCAB, spectrumCem, TDisplayAngles.DA_110);
        }

        /// <summary>
        /// A missing angle leaves its slot unchanged and its bit cleared. Length mismatches throw
        /// ArgumentException after logging.
        /// </summary>
        private void FillRawSpectrum(ref TSpectrumValue spectrumValue, ref TSpectrum raw, Spectrum value, Spectrum spectrumCAB, Spectrum spectrumCem, TDisplayAngles angle)
        {
            if(value == null)
            {
                return;
            }

            var values = value.GetValues();
            var cabValues = spectrumCAB?.GetValues();
            var cemValues = spectrumCem?.GetValues();

            // The managed length must equal the native array length, while the loop copies
            // SpectrumValueCount values.
            if(values.Length != raw.Value.Length)
            {
                ThrowDifferentSpectrumSize("values");
            }

            if(cabValues != null && raw.Value.Length != cabValues.Length)
            {
                ThrowDifferentSpectrumSize("CAb_Spec");
            }

            if(cemValues != null && raw.Value.Length != cemValues.Length)
            {
                ThrowDifferentSpectrumSize("CEm_Spec");
            }

            for (int i = 0; i < SpectrumValueCount; i++)
            {
                // The CAb and CEm parts are subtracted only when both are given. With only one
                // given, the raw values are copied.
                if(cabValues != null && cemValues != null)
                {
                    // Example: 40 minus 2 minus 3 gives 35 at that wavelength.
                    raw.Value[i] = values[i] - cabValues[i] - cemValues[i];
                }
                else
                {
                    raw.Value[i] = values[i];
                }
            }

            // The bit is set only after a successful copy, so an exception above leaves it clear.
            spectrumValue.Angles = (short)(spectrumValue.Angles | (short)angle);
        }

        private SFactorAngleResult GetSFactorAngleResult(ref TSpectrumValue spectrum, ref TParameter parameter, TDisplayAngles displayAngle, int angle)
        {
            // No spectrum at this angle means no S-factor entry, so that result slot is null.
            if((spectrum.Angles & (int)displayAngle) != (int)displayAngle)
            {
                return null;
            }

            // All fields of the angle's parameter set are copied into the result.
            var set = parameter.FromAngle(displayAngle);
            return new SFactorAngleResult(angle, set.mL, set.pL, set.ma, set.pa, set.mb, set.pb, set.mC, set.pC, set.mH, set.pH, set.sigma, set.rotationAngle, set.coo, set.loo);
        }

        private void ThrowDifferentSpectrumSize(string name)
        {
            // The name becomes the exception message, because the single-string ArgumentException
            // constructor takes a message.
            Logger.LogError("BYKmacMath::FillRawSpectrum: different length for spectrum " + name + ".");
            throw new ArgumentException(name);
        }

        #endregion

        #region Calculation

        /// <summary>
        /// Uses spectrum-based parameters when the standard has a reference measurement. Otherwise
        /// it uses float-null parameters filled from the standard's settings.
        /// </summary>
        public CalculatedTolerance GetLorvenexMacTolerance(Common.ScaleMeasureValue scaleMeasureValue, Common.ScaleAngle angle, StandardFascade standard, bool weightedTolerance, bool cmCFix = true, MeasureValueType type = MeasureValueType.Normal)
        {
            var measureValue = standard.ValueSettings?.DefaultToleranceGroup?.GetSingleOrTrafoSource();

            TParameter updateParameter;
            if(measureValue != null)
            {
                updateParameter = BYKmacConversion.ConvertParameterWithSpectrum(standard, measureValue);
            }
            else
            {
                updateParameter = TParameter.Create();
                updateParameter.MakeFloatNull();
                BYKmacConversion.ConvertParameter(standard, ref updateParameter, false);
            }

            // Same filter as in SetMeasureStatesForBYKmac: the absolute Lab/Ch values of the
            // reference.
            var scaleValuesForAngle = measureValue?.GetScaleValues().Where(s =>
            {
                var deviceScale = Common.PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale(s.Id.GetValueOrDefault());
                return deviceScale != null && Common.ScaleMeasureValueHelper.IsLabCh(deviceScale.Value) && Common.ScaleMeasureValueHelper.IsAbsolute(deviceScale.Value);
            }).ToList();

            // standard.ToleranceMethode.Value is read without a check.
            var measureTolerance = BYKmacConversion.ConvertToleranceMethodeToMeasureMethode(standard.ToleranceMethode.Value);

            return GetLorvenexMacTolerance(scaleMeasureValue, angle, ref updateParameter, measureTolerance, weightedTolerance, scaleValuesForAngle, cmCFix, type);
        }

        public CalculatedTolerance GetLorvenexMacTolerance(Common.ScaleMeasureValue scaleMeasureValue, Common.ScaleAngle angle, StandardFascade standard, bool weightedTolerance, List<ScaleValue> scaleValuesForAngle, bool cmCFix = true, MeasureValueType type = MeasureValueType.Normal)
        {
            // Never uses spectra; the caller supplies scaleValuesForAngle.
            var updateParameter = TParameter.Create();
            updateParameter.MakeFloatNull();
            BYKmacConversion.ConvertParameter(standard, ref updateParameter, false);

            var measureTolerance = BYKmacConversion.ConvertToleranceMethodeToMeasureMethode(standard.ToleranceMethode.Value);

            return GetLorvenexMacTolerance(scaleMeasureValue, angle, ref updateParameter, measureTolerance, weightedTolerance, scaleValuesForAngle, cmCFix, type);
        }

        public float? GetScalingFactor(Common.ScaleMeasureValue scaleMeasureValue, Common.ScaleAngle angle, StandardFascade standard, List<ScaleValue> scaleValuesForAngle)
        {
            var updateParameter = BYKmacConversion.ConvertParameterWithSpectrum(standard, standard.ValueSettings.DefaultToleranceGroup.GetSingleOrTrafoSource());

            var measureTolerance = BYKmacConversion.ConvertToleranceMethodeToMeasureMethode(standard.ToleranceMethode.Value);

            return GetScalingFactor(scaleMeasureValue, angle, ref updateParameter, measureTolerance, scaleValuesForAngle);
        }

        /// <summary>
        /// Only colour angles with Lab/Ch scales have a scaling factor. It is the unweighted failed
        /// limit before the colouring factor is applied.
        /// </summary>
        public float? GetScalingFactor(Common.ScaleMeasureValue scaleMeasureValue, Common.ScaleAngle angle, ref TParameter parameter, Common.MeasureMethod measureMethod, List<ScaleValue> scaleValuesForAngle)
        {
            if(Common.ScaleAngleHelper.IsColorAngle(angle) && Common.ScaleMeasureValueHelper.IsLabCh(scaleMeasureValue))
            {
                // Example: pL 1.2 and gL 1 with a method outside the check, None and check-zone
                // branches give 1.2.
                return GetLorvenexMacTolerance(scaleMeasureValue, angle, ref parameter, measureMethod, false, scaleValuesForAngle, false, MeasureValueType.Normal, false).MaxFailed;
            }

            return null;
        }

        /// <summary>
        /// Throws for angles other than the six colour angles.
        /// </summary>
        public bool IsParameterSetLch(StandardFascade standard, Lorvenex.Data.Common.ScaleAngle angle)
        {
            var parameterSet = BYKmacConversion.ConvertParameterWithSpectrum(standard, standard.ValueSettings?.DefaultToleranceGroup?.GetSingleOrTrafoSource());

            switch(angle)
            {
                case Lorvenex.Data.Common.ScaleAngle.OO:
                    // OO pairs with ps_45asN15, the same mapping that HasColorTolerance uses.
                    return parameterSet.ps_45asN15.IsLCH();
                case Lorvenex.Data.Common.ScaleAngle.Oo15:
                    return parameterSet.ps_45as15.IsLCH();
                case Lorvenex.Data.Common.ScaleAngle.Oo25:
                    return parameterSet.ps_45as25.IsLCH();
                case Lorvenex.Data.Common.ScaleAngle.Oo45:
                    return parameterSet.ps_45as45.IsLCH();
                case Lorvenex.Data.Common.ScaleAngle.Oo75:
                    return parameterSet.ps_45as75.IsLCH();
                case Lorvenex.Data.Common.ScaleAngle.Oo110:
                    return parameterSet.ps_45as110.IsLCH();
                default:
                    throw new ArgumentOutOfRangeException(nameof(angle), angle, null);
            }
        }

        public CalculatedTolerance GetLorvenexMacTolerance(Common.ScaleMeasureValue scaleMeasureValue, Common.ScaleAngle angle, ref TParameter parameter, Common.MeasureMethod measureMethod, bool weightedTolerance, List<ScaleValue> scaleValuesForAngle, bool cmCFix = true, MeasureValueType type = MeasureValueType.Normal)
        {
            // Applies the colouring factor. The WithoutColoringFactor variant differs only in the
            // last argument.
            return GetLorvenexMacTolerance(scaleMeasureValue, angle, ref parameter, measureMethod, weightedTolerance, scaleValuesForAngle, cmCFix, type, true);
        }

        public CalculatedTolerance GetLorvenexMacToleranceWithoutColoringFactor(Common.ScaleMeasureValue scaleMeasureValue, Common.ScaleAngle angle, ref TParameter parameter, Common.MeasureMethod measureMethod, bool weightedTolerance, List<ScaleValue> scaleValuesForAngle, bool cmCFix = true, MeasureValueType type = MeasureValueType.Normal)
        {
            return GetLorvenexMacTolerance(scaleMeasureValue, angle, ref parameter, measureMethod, weightedTolerance, scaleValuesForAngle, cmCFix, type, false);
        }

        private CalculatedTolerance GetLorvenexMacTolerance(Common.ScaleMeasureValue scaleMeasureValue, Common.ScaleAngle angle, ref TParameter parameter, Common.MeasureMethod measureMethod, bool weightedTolerance, List<ScaleValue> scaleValuesForAngle, bool cmCFix, MeasureValueType type, bool applyColoringFactor)
        {
            // The default (no warning factor, factor 1) leaves tolerances unchanged when the angle
            // is not a colour angle or the method has no colouring factor.
            System.Tuple<double?, double> coloringFactor = new System.Tuple<double?, double>(null, 1);
            if(Common.ScaleAngleHelper.IsColorAngle(angle))
            {
                TParameterSet set = parameter.FromColorAngle(angle);
                // ValueOrNull treats NaN, and values strictly between 999 and 1000, as unset.
                var failed = ValueOrNull(set.failed);
                set = parameter.FromColorAngle(angle);
                var warning = ValueOrNull(set.warning);

                // Example: failed 1.4 gives a fail factor of 1.0, and warning 0.7 then gives a
                // warning factor of 0.5.
                if(failed != null && measureMethod != Common.MeasureMethod.None && measureMethod != Common.MeasureMethod.CMC && measureMethod != Common.MeasureMethod.DE_2000_check_and_Delta_E_tot)
                {
                    coloringFactor = CalcColoringFactor(failed.Value, warning is null ? null : new Nullable<double>((double)warning));
                }
            }

            // Every path inside this block returns or throws.
            if(weightedTolerance && Common.ScaleMeasureValueHelper.IsLabCh(scaleMeasureValue))
            {
                if(measureMethod == Common.MeasureMethod.None)
                {
                    switch(scaleMeasureValue)
                    {
                        case ScaleMeasureValue.AbsLightness:
                        case ScaleMeasureValue.AbsLightnessZone:
                            {
                                TParameterSet set = parameter.FromColorAngle(angle);
                                var pWarning = ValueOrNull(set.pWarnL);
                                // Weighted limits are relative: failed is ±colouring factor, and
                                // warning is the warning limit as a fraction of the failed limit.
                                // Example: pWarnL 0.8 and pL 1.0 give warnings of ±0.8.
                                var value = pWarning / (set.pL);
                                // The constructor order is MaxFailed, MinFailed, MaxWarning,
                                // MinWarning, so the failed limits here are +1 and -1.
                                var failed = new float?((float)coloringFactor.Item2);
                                var warning = new float?((float)-coloringFactor.Item2);
                                var maxWarning = value;
                                var minWarning = -value;

                                return new CalculatedTolerance(failed, warning, maxWarning, minWarning);
                            }
                        case ScaleMeasureValue.AbsRedGreen:
                        case ScaleMeasureValue.AbsRedGreenZone:
                            {
                                TParameterSet set = parameter.FromColorAngle(angle);
                                var pWarning = ValueOrNull(set.pWarna);
                                // A pWarna that is NaN or lies strictly between 999 and 1000 gives
                                // null, and null divided by pa stays null, so no warning limits
                                // are set.
                                var value = pWarning / set.pa;
                                var failed = new float?((float)coloringFactor.Item2);
                                var warning = new float?((float)-coloringFactor.Item2);
                                var maxWarning = value;
                                var minWarning = -value;

                                return new CalculatedTolerance(failed, warning, maxWarning, minWarning);
                            }
                        case ScaleMeasureValue.AbsYellowBlue:
                        case ScaleMeasureValue.AbsYellowBlueZone:
                            {
                                TParameterSet set = parameter.FromColorAngle(angle);
                                var pWarning = ValueOrNull(set.pWarnb);
                                var value = pWarning / set.pb;
                                var failed = new float?((float)coloringFactor.Item2);
                                var warning = new float?((float)-coloringFactor.Item2);
                                var maxWarning = value;
                                var minWarning = -value;

                                return new CalculatedTolerance(failed, warning, maxWarning, minWarning);
                            }
                        case ScaleMeasureValue.AbsChroma:
                        case ScaleMeasureValue.AbsChromaZone:
                            {
                                TParameterSet set = parameter.FromColorAngle(angle);
                                var pWarning = ValueOrNull(set.pWarnC);
                                var value = pWarning / set.pC;
                                var failed = new float?((float)coloringFactor.Item2);
                                var warning = new float?((float)-coloringFactor.Item2);
                                var maxWarning = value;
                                var minWarning = -value;

                                return new CalculatedTolerance(failed, warning, maxWarning, minWarning);
                            }
                        case ScaleMeasureValue.AbsHue:
                        case ScaleMeasureValue.AbsHueZone:
                            {
                                TParameterSet set = parameter.FromColorAngle(angle);
                                var pWarning = ValueOrNull(set.pWarnH);
                                var value = pWarning / set.pH;
                                var failed = new float?((float)coloringFactor.Item2);
                                var warning = new float?((float)-coloringFactor.Item2);
                                var maxWarning = value;
                                var minWarning = -value;

                                return new CalculatedTolerance(failed, warning, maxWarning, minWarning);
                            }
                        default:
                            throw new ArgumentOutOfRangeException(nameof(scaleMeasureValue));
                    }
                }
                // For the other methods, the weighted warning limits are ±the warning factor. That
                // factor is null when no warning dE is set.
                if(scaleMeasureValue == ScaleMeasureValue.AbsLightness
                   || scaleMeasureValue == ScaleMeasureValue.AbsLightnessZone
                   || scaleMeasureValue == ScaleMeasureValue.AbsRedGreen
                   || scaleMeasureValue == ScaleMeasureValue.AbsRedGreenZone
                   || scaleMeasureValue == ScaleMeasureValue.AbsYellowBlue
                   || scaleMeasureValue == ScaleMeasureValue.AbsYellowBlueZone
                   || scaleMeasureValue == ScaleMeasureValue.AbsChroma
                   || scaleMeasureValue == ScaleMeasureValue.AbsChromaZone
                   || scaleMeasureValue == ScaleMeasureValue.AbsHue
                   || scaleMeasureValue == ScaleMeasureValue.AbsHueZone)
                {
                    {
                        var failed = new float?((float)coloringFactor.Item2);
                        var warning = new float?((float)-coloringFactor.Item2);
                        // Item1 is null when the set has no warning or the method gets no
                        // colouring factor.
                        var maxWarning = (float?)coloringFactor.Item1;
                        var minWarning = (float?)-coloringFactor.Item1;

                        return new CalculatedTolerance(failed, warning, maxWarning, minWarning);
                    }
                }

                // Reached only for a Lab/Ch kind outside the ten listed above.
                throw new ArgumentOutOfRangeException(nameof(scaleMeasureValue));
            }

            CalculatedTolerance returnValue;
            switch(scaleMeasureValue)
            {
                case Common.ScaleMeasureValue.dSAvg:
                case Common.ScaleMeasureValue.dSETotal:
                    {
                        // ValidLimitOrNull drops limits outside (-5, 5), so a configured 5.0
                        // counts as unset.
                        returnValue = new CalculatedTolerance(ValidLimitOrNull(parameter.ps_all.dSETotal_failed), null, ValidLimitOrNull(parameter.ps_all.dSETotal_warning), null);
                    }
                    break;
                case Common.ScaleMeasureValue.dETotal:
                    {
                        returnValue = new CalculatedTolerance(ValidLimitOrNull(parameter.ps_all.dETotal_failed), null, ValidLimitOrNull(parameter.ps_all.dETotal_warning), null);
                    }
                    break;
                case Common.ScaleMeasureValue.Flop:
                    {
                        // Flop uses the set's overall failed and warning values as upper limits.
                        TParameterSet set = parameter.FromColorAngle(angle);
                        var failed = ValueOrNull(set.failed);
                        var warning = ValueOrNull(set.warning);

                        returnValue = new CalculatedTolerance(failed, null, warning, null);
                    }
                    break;
                case Common.ScaleMeasureValue.AbsLightness:
                case Common.ScaleMeasureValue.AbsLightnessZone:
                    {
                        TParameterSet set = parameter.FromColorAngle(angle);

                        if(measureMethod == Common.MeasureMethod.AirbusCheck || measureMethod == Common.MeasureMethod.IXVIVAN_Check || measureMethod == Common.MeasureMethod.SAIC_Check)
                        {
                            // The check methods use the factor in loo for L and gH for a and b.
                            // They produce failed limits only.
                            returnValue = new CalculatedTolerance(WeightedValue(set.pL, set.loo), WeightedValue(set.mL, set.loo));
                        }
                        else if(measureMethod == Common.MeasureMethod.None)
                        {
                            // pro_Failed and pro_Warning are used when the set has no warning
                            // limit.
                            returnValue = GetFixedDeStarTol(set.pL, set.mL, set.pWarnL, set.mWarnL, set.gL, parameter.ps_all.pro_Failed, parameter.ps_all.pro_Warning);
                        }
                        else if(measureMethod == Common.MeasureMethod.CMC_de_checkzone)
                        {
                            // The check-zone method has no single-component L limits.
                            returnValue = new CalculatedTolerance(null, null);
                        }
                        else
                        {
                            // Example: pL 1.0, mL -1.0, pWarnL 0.8, mWarnL NaN and gL 1.5 give
                            // 1.5, -1.5, 1.2 and null. Post-processing and the colouring factor
                            // can still change these values afterwards.
                            returnValue = new CalculatedTolerance(WeightedValue(set.pL, set.gL), WeightedValue(set.mL, set.gL), WeightedValue(set.pWarnL, set.gL), WeightedValue(set.mWarnL, set.gL));
                        }

                        if(cmCFix)
                        {
                            // cmCFix lets the CMC method scale failed limits by the set's failed
                            // factor. It is skipped for the C and H check methods above.
                            returnValue = PostProcess(measureMethod, set, returnValue);
                        }
                    }
                    break;
                case Common.ScaleMeasureValue.AbsRedGreen:
                case Common.ScaleMeasureValue.AbsRedGreenZone:
                    {
                        TParameterSet set = parameter.FromColorAngle(angle);
                        // LCH sets have no a limits.
                        if(set.IsLCH())
                        {
                            returnValue = new CalculatedTolerance(null, null);
                            break;
                        }

                        if(measureMethod == Common.MeasureMethod.IXVIVAN_Check || measureMethod == Common.MeasureMethod.AirbusCheck || measureMethod == Common.MeasureMethod.SAIC_Check)
                        {
                            returnValue = new CalculatedTolerance(WeightedValue(set.pa, set.gH), WeightedValue(set.ma, set.gH));
                        }
                        else if(measureMethod == Common.MeasureMethod.CMC_de_checkzone)
                        {
                            returnValue = new CalculatedTolerance(null, null);
                        }
                        else if(measureMethod == Common.MeasureMethod.None)
                        {
                            returnValue = GetFixedDeStarTol(set.pa, set.ma, set.pWarna, set.mWarna, set.ga, parameter.ps_all.pro_Failed, parameter.ps_all.pro_Warning);
                        }
                        else
                        {
                            returnValue = new CalculatedTolerance(WeightedValue(set.pa, set.ga), WeightedValue(set.ma, set.ga), WeightedValue(set.pWarna, set.ga), WeightedValue(set.mWarna, set.ga));
                        }

                        if(cmCFix)
                        {
                            returnValue = PostProcess(measureMethod, set, returnValue);
                        }
                    }
                    break;
                case Common.ScaleMeasureValue.AbsYellowBlue:
                case Common.ScaleMeasureValue.AbsYellowBlueZone:
                    {
                        TParameterSet set = parameter.FromColorAngle(angle);
                        if(set.IsLCH())
                        {
                            returnValue = new CalculatedTolerance(null, null);
                            break;
                        }

                        if(measureMethod == Common.MeasureMethod.IXVIVAN_Check || measureMethod == Common.MeasureMethod.AirbusCheck || measureMethod == Common.MeasureMethod.SAIC_Check)
                        {
                            returnValue = new CalculatedTolerance(WeightedValue(set.pb, set.gH), WeightedValue(set.mb, set.gH));
                        }
                        else if(measureMethod == Common.MeasureMethod.CMC_de_checkzone)
                        {
                            returnValue = new CalculatedTolerance(null, null);
                        }
                        else if(measureMethod == Common.MeasureMethod.None)
                        {
                            returnValue = GetFixedDeStarTol(set.pb, set.mb, set.pWarnb, set.mWarnb, set.gb, parameter.ps_all.pro_Failed, parameter.ps_all.pro_Warning);
                        }
                        else
                        {
                            returnValue = new CalculatedTolerance(WeightedValue(set.pb, set.gb), WeightedValue(set.mb, set.gb), WeightedValue(set.pWarnb, set.gb), WeightedValue(set.mWarnb, set.gb));
                        }

                        if(cmCFix)
                        {
                            returnValue = PostProcess(measureMethod, set, returnValue);
                        }
                    }
                    break;
                case Common.ScaleMeasureValue.AbsChroma:
                case Common.ScaleMeasureValue.AbsChromaZone:
                    {
                        TParameterSet set = parameter.FromColorAngle(angle);
                        if(measureMethod == Common.MeasureMethod.IXVIVAN_Check)
                        {
                            // With absolute reference values, IXVIVAN check derives the chroma
                            // tolerance from the combined dE. Without them it falls back to the
                            // coo-weighted limits, and only for LCH sets.
                            if(scaleValuesForAngle != null && scaleValuesForAngle.Any())
                            {
                                returnValue = GetDeCombCTolerance(set, scaleValuesForAngle, angle);
                            }
                            else
                            {
                                if(set.IsLab())
                                {
                                    returnValue = new CalculatedTolerance(null, null);
                                }
                                else
                                {
                                    returnValue = new CalculatedTolerance(WeightedValue(set.pC, set.coo), WeightedValue(set.mC, set.coo));
                                }
                            }
                        }
                        else if(set.IsLab())
                        {
                            returnValue = new CalculatedTolerance(null, null);
                        }
                        else if(measureMethod == Common.MeasureMethod.AirbusCheck || measureMethod == Common.MeasureMethod.SAIC_Check || measureMethod == Common.MeasureMethod.Airbus)
                        {
                            returnValue = new CalculatedTolerance(WeightedValue(set.pC, set.coo), WeightedValue(set.mC, set.coo));
                        }
                        else if(measureMethod == Common.MeasureMethod.CMC_de_checkzone)
                        {
                            returnValue = new CalculatedTolerance(null, null);
                        }
                        else if(measureMethod == Common.MeasureMethod.None)
                        {
                            returnValue = GetFixedDeStarTol(set.pC, set.mC, set.pWarnC, set.mWarnC, set.gC, parameter.ps_all.pro_Failed, parameter.ps_all.pro_Warning);
                        }
                        else
                        {
                            returnValue = new CalculatedTolerance(WeightedValue(set.pC, set.gC), WeightedValue(set.mC, set.gC), WeightedValue(set.pWarnC, set.gC), WeightedValue(set.mWarnC, set.gC));

                            // For chroma and hue, only the generic branch is post-processed.
                            if(cmCFix)
                            {
                                returnValue = PostProcess(measureMethod, set, returnValue);
                            }
                        }
                    }
                    break;
                case Common.ScaleMeasureValue.AbsHue:
                case Common.ScaleMeasureValue.AbsHueZone:
                    {
                        TParameterSet set = parameter.FromColorAngle(angle);
                        // Without reference values, IXVIVAN falls through like any other method.
                        if(measureMethod == Common.MeasureMethod.IXVIVAN_Check && scaleValuesForAngle != null && scaleValuesForAngle.Any())
                        {
                            returnValue = GetDeCombHTolerance(set, scaleValuesForAngle, angle);
                        }
                        else if(set.IsLab())
                        {
                            returnValue = new CalculatedTolerance(null, null);
                        }
                        else if(measureMethod == Common.MeasureMethod.CMC_de_checkzone)
                        {
                            returnValue = new CalculatedTolerance(null, null);
                        }
                        else if(measureMethod == Common.MeasureMethod.None)
                        {
                            returnValue = GetFixedDeStarTol(set.pH, set.mH, set.pWarnH, set.mWarnH, set.gH, parameter.ps_all.pro_Failed, parameter.ps_all.pro_Warning);
                        }
                        else
                        {
                            returnValue = new CalculatedTolerance(WeightedValue(set.pH, set.gH), WeightedValue(set.mH, set.gH), WeightedValue(set.pWarnH, set.gH), WeightedValue(set.mWarnH, set.gH));

                            if(cmCFix)
                            {
                                returnValue = PostProcess(measureMethod, set, returnValue);
                            }
                        }
                    }
                    break;
                case Common.ScaleMeasureValue.dSTotal:
                    {
                        parameter.FromColorAngle(Common.ScaleAngle.OO);
                        // The total dS limits come from ps_all.
                        var failed = ValidLimitOrNull(parameter.ps_all.dSTotal_failed);
                        var warning = ValidLimitOrNull(parameter.ps_all.dSTotal_warning);

                        returnValue = new CalculatedTolerance(failed, null, warning, null);
                    }
                    break;
                case Common.ScaleMeasureValue.IntensityIndex:
                    {
                        // IntensityIndex reads the texture set for the angle.
                        TParameterSetTexture set = parameter.EffectsFromColorAngle(angle);
                        var failed = ValidLimitOrNull(set.failed_tol_S);
                        var warning = ValidLimitOrNull(set.warning_tol_S);

                        returnValue = new CalculatedTolerance(failed, null, warning, null);
                    }
                    break;
                case Common.ScaleMeasureValue.Graininess:
                case Common.ScaleMeasureValue.GraininessZone:
                case Common.ScaleMeasureValue.GraininessDetectionLimit:
                    {
                        TParameterSetAll set = parameter.ps_all;
                        // A weighted tolerance uses factor 1, because the limits are already
                        // relative. Otherwise tol_G scales them, and a tol_G outside (-5, 5)
                        // counts as 1.
                        returnValue = new CalculatedTolerance(
                        WeightedValidValue(set.p_Grain_failed, weightedTolerance ? 1f : set.tol_G),
                                                              WeightedValidValue(set.n_Grain_failed, weightedTolerance ? 1f : set.tol_G),
                                                              WeightedValidValue(set.p_Grain_warning, weightedTolerance ? 1f : set.tol_G),
                                                              WeightedValidValue(set.n_Grain_warning, weightedTolerance ? 1f : set.tol_G));
                    }
                    break;
                case Common.ScaleMeasureValue.DOI:
                    {
                        TParameterSetAll set = parameter.ps_all;
                        // DOI uses the X value limits, the same fields as the Daimler series
                        // check.
                        var failed = ValidLimitOrNull(set.XValue_failed);
                        var warning = ValidLimitOrNull(set.XValue_warning);

                        returnValue = new CalculatedTolerance(failed, null, warning, null);
                    }
                    break;
                case Common.ScaleMeasureValue.dEAvg:
                    {
                        TParameterSetAll set = parameter.ps_all;
                        var failed = ValidLimitOrNull(set.dEavg_failed);
                        var warning = ValidLimitOrNull(set.dEavg_warning);

                        returnValue = new CalculatedTolerance(failed, null, warning, null);
                    }
                    break;
                default:
                    // Unhandled kinds give null, which GetStatusSingleValues turns into None.
                    returnValue = null;
                    break;
            }

            // The colouring factor rescales absolute Lab/Ch limits only. Weighted limits already
            // contain it, and method None has no factor.
            if(Common.ScaleMeasureValueHelper.IsLabCh(scaleMeasureValue) && !weightedTolerance && applyColoringFactor && measureMethod != Common.MeasureMethod.None)
            {
                // Example: MaxFailed 1.0, MinFailed -1.0, no warnings and a factor of (0.5, 1.2)
                // give 1.2, -1.2, 0.5 and -0.5.
                returnValue = ApplyColoringFactor(returnValue, coloringFactor);
            }

            return returnValue;
        }

        /// <summary>
        /// Without a warning limit, the limits scale by the failure percentage, and warnings come
        /// from the warning percentage. Example: p 1.0, 100 % failed and 80 % warning give a
        /// warning of (1.0 × 0.8 / 1) × 1 = 0.8. With a warning limit, the g weight is used
        /// instead.
        /// </summary>
        private CalculatedTolerance GetFixedDeStarTol(float p, float m, float pWarn, float mWarn, float g, float? failPercentage, float? warnPercentage)
        {
            // The branch depends only on pWarn; mWarn is not tested.
            if(float.IsNaN(pWarn))
            {
                // With a null failPercentage, the factor is 1.
                var percentage = failPercentage ?? 1;

                var failed = WeightedValue(p, percentage);
                var warning = WeightedValue(m, percentage);
                // With warnPercentage null, the product is null and NaN is used instead, which
                // gives null warning limits.
                var maxWarning = WeightedValue(ValueOrDefault(pWarn, ((p * warnPercentage) / percentage) ?? float.NaN), percentage);
                // mWarn may be set while pWarn is NaN. In that case mWarn is used, multiplied by
                // the percentage.
                var minWarning = WeightedValue(ValueOrDefault(mWarn, ((m * warnPercentage) / percentage) ?? float.NaN), percentage);

                return new CalculatedTolerance(failed, warning, maxWarning, minWarning);
            }

            // Example: p 1.0, pWarn 0.7 and g 2 give 2.0 and 1.4.
            return new CalculatedTolerance(WeightedValue(p, g), WeightedValue(m, g), WeightedValue(pWarn, g), WeightedValue(mWarn, g));
        }

        /// <summary>
        /// Failed limits are multiplied by the fail factor. Existing warning limits are kept as
        /// they are, and missing ones are derived as failed × warning factor.
        /// </summary>
        private CalculatedTolerance ApplyColoringFactor(CalculatedTolerance returnValue, System.Tuple<double?, double> coloringFactor)
        {
            return new CalculatedTolerance(returnValue.MaxFailed != null ? new Nullable<float>((float)((double)returnValue.MaxFailed * coloringFactor.Item2)) : null,
                                           returnValue.MinFailed != null ? new Nullable<float>((float)((double)returnValue.MinFailed * coloringFactor.Item2)) : null,
                                           returnValue.MaxWarning != null ? new Nullable<float>((float)(double)returnValue.MaxWarning) : returnValue.MaxFailed != null && coloringFactor.Item1 != null ? new Nullable<float>((float)((double)returnValue.MaxFailed * (double)coloringFactor.Item1)) : null,
                                           returnValue.MinWarning != null ? new Nullable<float>((float)(double)returnValue.MinWarning) : returnValue.MinFailed != null && coloringFactor.Item1 != null ? new Nullable<float>((float)((double)returnValue.MinFailed * (double)coloringFactor.Item1)) : null
                                          );
        }

        /// <summary>
        /// Returns tolerance multipliers as Tuple(Warning, Failed).
        /// </summary>
        private System.Tuple<double?, double> CalcColoringFactor(double deFail, System.Nullable<double> deWarn)
        {
            // The fail factor blends deFail/1.4 and deFail/1.7. interpol moves from 0 to 1 as
            // deFail goes from 1.4 to about 1.68. Example: deFail 1.0 gives 0.714; deFail 2.0
            // gives 1.176; deFail 1.6 gives 0.28 × 1.143 + 0.72 × 0.941 ≈ 0.998.
            var fwFactor = deFail / 1.7;
            var ffFactor = deFail / 1.4;
            var interpol = System.Math.Min(1.0, System.Math.Max(0.0, (deFail - 1.4) * 3.6)); // within [0..1]

            var failFactor = ((1.0 - interpol) * ffFactor) + (interpol * fwFactor);

            System.Nullable<double> warnFactor = null;

            if(deWarn != null)
            {
                // The warning factor keeps the warning-to-failed ratio. Example: deWarn 0.8 and
                // deFail 2.0 give 0.4 × 1.176 = 0.47.
                warnFactor = (deWarn / deFail) * failFactor;
            }

            return new System.Tuple<double?, double>(warnFactor, failFactor);
        }

        /// <summary>
        /// Symmetric chroma tolerance: the wrapper resolves the chroma tolerance at the reference
        /// C/h and rotation angle into C and H parts. The limit is their vector length.
        /// </summary>
        private CalculatedTolerance GetDeCombCTolerance(TParameterSet parameterSet, List<ScaleValue> scaleValuesForAngle, Lorvenex.Data.Common.ScaleAngle scaleAngle)
        {
            var nDelatC = 0f;
            var nDeltaH = 0f;

            var c = GetC(scaleValuesForAngle, scaleAngle);
            var h = GetH(scaleValuesForAngle, scaleAngle);
            var rotationAngle = parameterSet.rotationAngle;
            // An unset pC gives NaN, which is passed to the wrapper as is.
            var toleranceC = WeightedValue(parameterSet.pC, parameterSet.coo) ?? float.NaN;
            // Zero in the hue position, so only the chroma tolerance is resolved.
            var deltaC = 0.0f;

            BYKmacWrapper.CalcUnweighedDeltaEcomp(c, h, rotationAngle, toleranceC, deltaC, ref nDelatC, ref nDeltaH);

            // Example: parts of 0.3 and 0.4 give 0.5, so the limits are ±0.5.
            var dEcombL = (float)GetVectorLength(nDelatC, nDeltaH);

            return new CalculatedTolerance(dEcombL, -dEcombL);
        }

        /// <summary>
        /// Same as for chroma, but from the hue tolerance with a zero chroma part.
        /// </summary>
        private CalculatedTolerance GetDeCombHTolerance(TParameterSet parameterSet, List<ScaleValue> scaleValuesForAngle, Lorvenex.Data.Common.ScaleAngle scaleAngle)
        {
            var nDelatC = 0f;
            var nDeltaH = 0f;

            var c = GetC(scaleValuesForAngle, scaleAngle);
            var h = GetH(scaleValuesForAngle, scaleAngle);
            var rotationAngle = parameterSet.rotationAngle;
            var deltaC = 0.0f;
            // Hue uses gH as the weight, where chroma uses coo.
            var toleranceH = WeightedValue(parameterSet.pH, parameterSet.gH) ?? float.NaN;

            BYKmacWrapper.CalcUnweighedDeltaEcomp(c, h, rotationAngle, deltaC, toleranceH, ref nDelatC, ref nDeltaH);

            var dEcombL = (float)GetVectorLength(nDelatC, nDeltaH);

            return new CalculatedTolerance(dEcombL, -dEcombL);
        }

        /// <summary>
        /// Returns NaN when no reference values exist or the value is not a DataValueFloat. Throws
        /// for non-colour angles.
        /// </summary>
        private float GetC(List<ScaleValue> scaleValuesForAngle, Lorvenex.Data.Common.ScaleAngle scaleAngle)
        {
            if(scaleValuesForAngle == null)
            {
                return float.NaN;
            }

            ScaleValue result;
            switch(scaleAngle)
            {
                case Lorvenex.Data.Common.ScaleAngle.OO:
                    // OO maps to the Minus15 scale.
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorCMinus15.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo15:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorC15.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo25:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorC25.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo45:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorC45.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo75:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorC75.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo110:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorC110.Id);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(scaleAngle));
            }

            return (result as DataValueFloat)?.Value ?? float.NaN;
        }

        /// <summary>
        /// Same lookup as GetC, but with the H scale ids.
        /// </summary>
        private float GetH(List<ScaleValue> scaleValuesForAngle, Lorvenex.Data.Common.ScaleAngle scaleAngle)
        {
            if(scaleValuesForAngle == null)
            {
                return float.NaN;
            }

            ScaleValue result;
            switch(scaleAngle)
            {
                case Lorvenex.Data.Common.ScaleAngle.OO:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorHMinus15.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo15:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorH15.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo25:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorH25.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo45:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorH45.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo75:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorH75.Id);
                    break;
                case Lorvenex.Data.Common.ScaleAngle.Oo110:
                    result = scaleValuesForAngle.FirstOrDefault(s => s.Id == Lorvenex.Data.Common.PhysicalDeviceDictionary.BYKmacColorH110.Id);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(scaleAngle));
            }

            return (result as DataValueFloat)?.Value ?? float.NaN;
        }

        /// <summary>
        /// Limits at or beyond ±5 are treated as unset, like NaN.
        /// </summary>
        private float? ValidLimitOrNull(float value)
        {
            // Example: 4.9 is kept, while 5.0 and -5.0 give null.
            return float.IsNaN(value) || (value <= -5.0) || (value >= 5.0) ? null : new Nullable<float>(value);
        }

        private float? ValueOrNull(float value)
        {
            // Example: 999.5 gives null, while 999 and 1000 are kept.
            return float.IsNaN(value) ? null : value <= 999 || value >= 1000 ? new Nullable<float>(value) : null;
        }

        private float ValueOrDefault(float value, float defaultValue)
        {
            return float.IsNaN(value) ? defaultValue : value;
        }

        /// <summary>
        /// A NaN weight counts as 1. A NaN value gives null.
        /// </summary>
        private float? WeightedValue(float value, float weight)
        {
            if(float.IsNaN(value))
            {
                return null;
            }

            // Example: 0.8 with weight NaN gives 0.8, and with weight 1.5 gives 1.2.
            double dWeight = ValueOrDefault(weight, 1f);
            return (float)(value * dWeight);
        }

        /// <summary>
        /// A weight outside (-5, 5) counts as 1, not as unset.
        /// </summary>
        private float? WeightedValidValue(float value, float weight)
        {
            // Example: value 2.0 with weight 7 gives 2.0, and with weight 1.5 gives 3.0. A value
            // of 6 gives null.
            var dValue = (double?)ValidLimitOrNull(value);

            if(dValue == null)
            {
                return null;
            }
            else
            {
                var nWeight = ValidLimitOrNull(weight) ?? 1f;
                var dWeight = (double)nWeight;
                var result = dValue * dWeight;

                return (float)result.Value;
            }
        }

        /// <summary>
        /// CMC scales the failed limits by the set's failed factor (NaN counts as 1) and drops the
        /// warning limits.
        /// </summary>
        private CalculatedTolerance PostProcess(Common.MeasureMethod measureMethod, TParameterSet parameterSet, CalculatedTolerance value)
        {
            if(measureMethod == Common.MeasureMethod.CMC)
            {
                // Example: MaxFailed 1.2 and a failed factor of 0.5 give 0.6.
                return new CalculatedTolerance(value.MaxFailed != null ? new Nullable<float>((float)value.MaxFailed * ValueOrDefault(parameterSet.failed, 1f)) : null,
                                               value.MinFailed != null ? new Nullable<float>((float)value.MinFailed * ValueOrDefault(parameterSet.failed, 1f)) : null,
                                               null,
                                               null);
            }

            return value;
        }

        public Spectrum AdjustByMaxTintingStrength(Spectrum measureSpectrum, Spectrum standardSpectrum, int targetPercentage = 100)
        {
            // max true selects the peak branch.
            return AdjustTintingStrength(measureSpectrum, standardSpectrum, null, false, true, targetPercentage);
        }

        public Spectrum AdjustByApparentTintingStrength(Spectrum measureSpectrum, Spectrum standardSpectrum, int targetPercentage = 100)
        {
            // With max false and no wavelength, the average K/S values are compared.
            return AdjustTintingStrength(measureSpectrum, standardSpectrum, null, true, false, targetPercentage);
        }

        public Spectrum AdjustTintingStrength(Spectrum measureSpectrum, Spectrum standardSpectrum, int wavelength, int targetPercentage = 100)
        {
            // Example: 560 gives index 16.
            return AdjustTintingStrength(measureSpectrum, standardSpectrum, wavelength, false, false, targetPercentage);
        }

        /// <summary>
        /// Adjusts the measured spectrum to the target strength. Every K/S is divided by the
        /// strength factor and scaled by target/100, then turned back into reflectance. Example:
        /// K/S 0.3125 with factor 1.25 and target 100 gives 0.25, which is 50 % reflectance.
        /// </summary>
        private Spectrum AdjustTintingStrength(Spectrum measureSpectrum, Spectrum standardSpectrum, int? wavelength, bool apparent, bool max, int targetPercentage)
        {
            var measureReflactancs = measureSpectrum.GetValues();
            var standardReflactancs = standardSpectrum.GetValues();

            var measuredKS = new float[measureReflactancs.Length];
            // Sized from the measured spectrum, so the standard spectrum must not be longer.
            var standardKS = new float[measureReflactancs.Length];

            // maxKS starts at 0, so a standard with no positive K/S keeps index 0.
            var maxKS = 0f;
            var maxIndex = 0;

            for (int i = 0; i < measureReflactancs.Length; i++)
            {
                var reflectace = measureReflactancs[i];
                measuredKS[i] = CalculateKS(reflectace);
            }

            for (int i = 0; i < standardReflactancs.Length; i++)
            {
                var reflectace = standardReflactancs[i];
                standardKS[i] = CalculateKS(reflectace);
                // The test is strictly greater, so the first of several equal peaks wins, as in
                // GetMaxTS.
                if(standardKS[i] > maxKS)
                {
                    maxKS = standardKS[i];
                    maxIndex = i;
                }
            }

            float factor;
            // max uses the wavelength of the standard's K/S peak. A wavelength uses its 10 nm
            // index, and otherwise the averages are compared.
            if(max)
            {
                factor = measuredKS[maxIndex] / standardKS[maxIndex];
            }
            else if(wavelength.HasValue)
            {
                var index = (wavelength.Value - 400) / 10;

                factor = measuredKS[index] / standardKS[index];
            }
            else
            {
                // The averages recompute K/S over each full spectrum.
                var averageMeasureKS = measureReflactancs.Select(v => CalculateKS(v)).Average();
                var averageStandardKS = standardReflactancs.Select(v => CalculateKS(v)).Average();

                factor = averageMeasureKS / averageStandardKS;
            }

            for (int i = 0; i < measureReflactancs.Length; i++)
            {
                var ks = measuredKS[i];

                // Example: K/S 0.3 with factor 1.5 and target 80 gives 0.3 / 1.5 × 0.8 = 0.16.
                measuredKS[i] = ks / factor * (targetPercentage / 100f);
            }

            // measureSpectrum must have an Id, because .Value throws otherwise.
            return new Spectrum(measureSpectrum.Id.Value, measuredKS.Select(CalculateCorrectedReflection).ToArray());
        }

        /// <summary>
        /// Kubelka-Munk K/S from reflectance in percent: (1 - R)² / 2R. Example: 50 % gives 0.25 /
        /// 1 = 0.25. A reflectance of 0 divides by zero.
        /// </summary>
        public float CalculateKS(float value)
        {
            // Reflectance above 100 still gives a positive K/S: 150 % gives about 0.083.
            return (float)(System.Math.Pow(1 - value / 100d, 2) / (2 * value / 100d));
        }

        /// <summary>
        /// Returns the paired scale id and the multiplier to convert into it. Each pair of factors
        /// is reciprocal. Example: 60° gloss ×0.1 gives reflectivity, and ×10 converts back.
        /// Unknown ids throw.
        /// </summary>
        public System.Tuple<int, float> GetMicroGlossUnitConversionFactor(int scaleId)
        {
            if(scaleId == NumberRange.Id_MicroGlossGloss20.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossReflectivity20.Id, 0.04908f);
            }

            if(scaleId == NumberRange.Id_MicroGlossGloss45.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossReflectivity45.Id, 0.05587f);
            }

            if(scaleId == NumberRange.Id_MicroGlossGloss60.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossReflectivity60.Id, 0.1f);
            }

            if(scaleId == NumberRange.Id_MicroGlossGloss75.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossReflectivity75.Id, 0.26238f);
            }

            if(scaleId == NumberRange.Id_MicroGlossGloss85.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossReflectivity85.Id, 0.61914f);
            }

            if(scaleId == NumberRange.Id_MicroGlossReflectivity20.Id)
            {
                // 0.04908 × 20.374899 ≈ 1.000, so this pair is reciprocal like the others.
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossGloss20.Id, 20.374899f);
            }

            if(scaleId == NumberRange.Id_MicroGlossReflectivity45.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossGloss45.Id, 17.898693f);
            }

            if(scaleId == NumberRange.Id_MicroGlossReflectivity60.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossGloss60.Id, 10f);
            }

            if(scaleId == NumberRange.Id_MicroGlossReflectivity75.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossGloss75.Id, 3.811266f);
            }

            if(scaleId == NumberRange.Id_MicroGlossReflectivity85.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossGloss85.Id, 1.6151435f);
            }

            if(scaleId == NumberRange.Id_MicroGlossThicknessMic.Id)
            {
                // 1 mil = 25.4 µm, so 100 µm × 0.03937008 = 3.937 mil.
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossThicknessMil.Id, 0.03937008f);
            }

            if(scaleId == NumberRange.Id_MicroGlossThicknessMil.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossThicknessMic.Id, 25.4f);
            }

            // Any id not listed throws ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Outside the two micro-gloss thickness ids, the paired unit's scale id is assumed to sit
        /// next to this one: one below for microns, one above otherwise.
        /// </summary>
        public System.Tuple<int, float> GetFilmThicknessUnitConversionFactor(int scaleId, bool isMic)
        {
            if(scaleId == NumberRange.Id_MicroGlossThicknessMic.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossThicknessMil.Id, 0.03937008f);
            }

            if(scaleId == NumberRange.Id_MicroGlossThicknessMil.Id)
            {
                return new System.Tuple<int, float>(NumberRange.Id_MicroGlossThicknessMic.Id, 25.4f);
            }

            if(isMic)
            {
                // Example: 120 with isMic true returns 119 and 0.03937008.
                return new System.Tuple<int, float>(scaleId - 1, 0.03937008f);
            }

            // Example: 119 with isMic false returns 120 and 25.4.
            return new System.Tuple<int, float>(scaleId + 1, 25.4f);
        }

        /// <summary>
        /// Inverse of CalculateKS: R = 1 + K - sqrt(K² + 2K), times 100. Example: K/S 0.25 gives
        /// 1.25 - 0.75 = 0.5, which is 50 %.
        /// </summary>
        private static float CalculateCorrectedReflection(float v)
        {
            // A negative K/S between -2 and 0 makes the square-root argument negative, so the
            // result is NaN.
            return (float)((1 + v - System.Math.Sqrt(System.Math.Pow(v, 2) + 2 * v)) * 100);
        }

        private double GetVectorLength(double x, double y)
        {
            // Used by both combined dE tolerance methods.
            return System.Math.Sqrt((x * x) + (y * y));
        }

        #endregion
    }
}
