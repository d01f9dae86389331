/*
 * Derives solid-colour scale values and pass/fail states for SpectroGuide and SpectroProfiler
 * measurements from their stored spectra. CalculateSolidColorValues and its overloads rebuild each
 * enabled illuminant/observer slot in turn. For each slot, GetColor runs GetMaths, which calls
 * SpectroGuideWrapper.Calc per geometry, and CalcValue picks the absolute values out of the
 * results; GetDifference then adds deltas against a reference, and gloss is differenced on the
 * top-level measurement. SetMeasureStates later walks the stored scale values, gets limits through
 * GetTolerance, and folds each scale state into measurement and series states so that the worst
 * state wins. A slot's absolute values must be attached before its deltas are computed, because
 * the index deltas are read back from the slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Data.Model.SpectroGuide;
using Lorvenex.Logging;

namespace Lorvenex.Data.Math.SpectroGuide
{
    /// <summary>
    /// Its only instance member is the logger. Every calculation reads the passed settings and
    /// measurements, then either writes its results into the passed measurement objects or returns
    /// them in new lists.
    /// </summary>
    public class SolidColorMath
    {
        /// <summary>
        /// The single instance, assigned once by the static constructor; the private constructor
        /// stops other code from creating more. Static helpers such as GetStatusSingleValues and
        /// CalculateSolidColorValuesForIllObs reach the instance methods through it.
        /// </summary>
        public static SolidColorMath Instance { get; }

        /// <summary>
        /// Created from the runtime type in the constructor, so log entries are attributed to this
        /// class.
        /// </summary>
        protected ILorvenexLogger Logger { get; }

        static SolidColorMath()
        {
            Instance = new SolidColorMath();
        }

        private SolidColorMath()
        {
            Logger = LoggerManager.CreateLogger(GetType());
        }

        /// <summary>
        /// Returns the failed and warning limits for one scale on one angle, or a
        /// CalculatedTolerance whose limits are null when the scale is not checked. It first drops
        /// a/b or C/h depending on the sigma of the angle's parameter set. Then it either applies
        /// the fixed weighted band or reads the matching tolerance from the base angle's parameter
        /// set, scales Ratio limits by Target, and finally adjusts dE for zero and fl angles.
        /// GetStatusSingleValues is its caller in this class.
        /// </summary>
        public CalculatedTolerance GetTolerance(ScaleMeasureValue scaleMeasureValue, ScaleAngle angle, ISolidColorSettings standard, bool weightedTolerance, MeasureValueType type = MeasureValueType.Standard)
        {
            // The LCh mode is detected by comparing the sigma of the angle's parameter set against
            // SigmaLCH within a margin of 0.1, which tolerates small float error. In LCh mode the
            // a/b scales get no tolerance, and outside LCh mode the C/h scales get none.
            var isLabCH = System.Math.Abs(standard.ToleranceSettings.GetParameterSet(angle).Sigma.Value - NumberRange.SigmaLCH) < 0.1;
            // Returning null limits rather than null lets GetStatusSingleValues go on; with every
            // bound null it reports Pass, so a/b deltas never fail while LCh is active. For
            // example, DeltaA on an LCh standard passes whatever its value.
            if (isLabCH && scaleMeasureValue
                    is ScaleMeasureValue.DeltaA
                    or ScaleMeasureValue.Lab_a
                    or ScaleMeasureValue.DeltaB
                    or ScaleMeasureValue.Lab_b)
            {
                return new CalculatedTolerance(null, null);
            }
            
            // The mirror case: with a non-LCh sigma, C and h scales have no limits, so only L, a,
            // b and dE are judged.
            if (!isLabCH && scaleMeasureValue
                    is ScaleMeasureValue.DeltaC
                    or ScaleMeasureValue.LCh_C
                    or ScaleMeasureValue.DeltaH
                    or ScaleMeasureValue.LCh_H)
            {
                return new CalculatedTolerance(null, null);
            }
            
            // With weighted tolerance, every Lab and LCh scale gets a fixed band from -1 to +1.
            // This skips the configured parameters entirely, and no warning limits are set.
            if (weightedTolerance && scaleMeasureValue.IsLabCh())
            {
                // Both groups return the same band. A value for which IsLabCh is true but which is
                // not listed here reaches the default and throws.
                switch (scaleMeasureValue)
                {
                    case ScaleMeasureValue.DeltaL:
                    case ScaleMeasureValue.DeltaA:
                    case ScaleMeasureValue.DeltaB:
                    case ScaleMeasureValue.Lab_L:
                    case ScaleMeasureValue.Lab_a:
                    case ScaleMeasureValue.Lab_b:
                        return new CalculatedTolerance(1, -1);

                    case ScaleMeasureValue.DeltaC:
                    case ScaleMeasureValue.DeltaH:
                    case ScaleMeasureValue.LCh_C:
                    case ScaleMeasureValue.LCh_H:
                        return new CalculatedTolerance(1, -1);

                    default:
                        throw new ArgumentOutOfRangeException("scaleMeasureValue");
                }
            }
            else
            {
                // Tolerances are always looked up on the base angle, so zero and fl angles share
                // the base parameter set. The adjustments for those angles are applied below for
                // dE only.
                var param = standard.ToleranceSettings.GetParameterSet(angle.GetBaseAngle());
                // A base angle without a parameter set gets null limits, so every scale on it, and
                // on its zero and fl angles, passes.
                if (param == null)
                {
                    return new CalculatedTolerance(null, null);
                }

                InheritancePropertyScaleTolerance tol;
                // The absolute and delta forms of a quantity share one tolerance; for example,
                // Lab_L and DeltaL both read DeltaL. xyY/XYZ scales return null limits, and any
                // other scale value, such as Gloss60 or TintingStrength, reaches the default and
                // throws.
                switch (scaleMeasureValue)
                {
                    case ScaleMeasureValue.DeltaL:
                    case ScaleMeasureValue.Lab_L:
                        tol = param?.DeltaL;
                        break;
                    case ScaleMeasureValue.DeltaA:
                    case ScaleMeasureValue.Lab_a:
                        tol = param?.DeltaA;
                        break;
                    case ScaleMeasureValue.DeltaB:
                    case ScaleMeasureValue.Lab_b:
                        tol = param?.DeltaB;
                        break;
                    case ScaleMeasureValue.DeltaC:
                    case ScaleMeasureValue.LCh_C:
                        tol = param?.DeltaC;
                        break;
                    case ScaleMeasureValue.DeltaH:
                    case ScaleMeasureValue.LCh_H:
                        tol = param?.DeltaH;
                        break;
                    case ScaleMeasureValue.DeltaE:
                        tol = param?.DeltaE;
                        break;
                    case ScaleMeasureValue.XYZ_X:
                    case ScaleMeasureValue.XYZ_Y:
                    case ScaleMeasureValue.XYZ_Z:
                    case ScaleMeasureValue.Yxy_x:
                    case ScaleMeasureValue.Yxy_y:
                    case ScaleMeasureValue.DeltaXYZ_X:
                    case ScaleMeasureValue.DeltaXYZ_Y:
                    case ScaleMeasureValue.DeltaXYZ_Z:
                    case ScaleMeasureValue.DeltaYxy_x:
                    case ScaleMeasureValue.DeltaYxy_y:
                        return new CalculatedTolerance(null, null);
                    default:
                        throw new ArgumentOutOfRangeException("scaleMeasureValue", scaleMeasureValue, null);
                }

                CalculatedTolerance calculatedTolerance;
                // A parameter set that lacks the selected tolerance gives null limits, the same as
                // a missing parameter set.
                if (tol == null)
                {
                    calculatedTolerance = new CalculatedTolerance(null, null);
                }
                else if (tol.Mode == ScaleToleranceMode.Ratio)
                {
                    // In Ratio mode the limits are ratios scaled by Target. If the tolerance is
                    // symmetric, the minimum is the negated maximum, and a null maximum stays null
                    // rather than becoming a negated null. For example, with MaxFailed 1.5 and
                    // Target 2, the band runs from -3 to 3.
                    calculatedTolerance = new CalculatedTolerance(tol.MaxFailed,
                        tol.IsSymmetric == true ? (tol.MaxFailed == null ? (float?)null : -tol.MaxFailed) : tol.MinFailed,
                        tol.MaxWarning,
                        tol.IsSymmetric == true ? (tol.MaxWarning == null ? (float?)null : -tol.MaxWarning) : tol.MinWarning);
                    // For dE on a zone or fl angle, a missing Target means a factor of 1 so the
                    // ratio is kept. On base angles, or for other scales, the multiplication uses
                    // Target as it is, including null.
                    if (scaleMeasureValue == ScaleMeasureValue.DeltaE 
                        && !angle.IsBaseSpectroGuideAngle())
                    {
                         calculatedTolerance = calculatedTolerance  * ( tol.Target != null ? (float)tol.Target : 1f);   
                    }
                    else
                    {
                        calculatedTolerance = calculatedTolerance  * tol.Target;    
                    }
                    
                }
                else
                {
                    // Any mode other than Ratio is converted by CalculatedToleranceHelper, which
                    // also receives the dE tolerance of the same parameter set.
                    calculatedTolerance = CalculatedToleranceHelper.ToCalculatedTolerance(tol, param.DeltaE);
                }

                // Only dE gets angle-specific adjustments. L, a, b, C and h on zero and fl angles
                // keep the base-angle limits unchanged.
                if (scaleMeasureValue == ScaleMeasureValue.DeltaE)
                {
                    if (angle.IsZeroAngle())
                    {
                        // The zero-angle dE limit is a percentage of the base dE tolerance. For
                        // example, a base limit of 2.0 with DeWithoutFluoroLimit set to 50 gives
                        // 1.0.
                        calculatedTolerance = calculatedTolerance * (standard.DeWithoutFluoroLimit?.Value / 100);
                    }
                    else if (angle.IsFlAngle())
                    {
                        // The fl angle falls back to the default dE94 limits when no failed limit
                        // resolved. The FluoroLimit percentage is then applied to whichever limits
                        // are in use.
                        if (calculatedTolerance.MaxFailed == null || float.IsNaN((float)calculatedTolerance.MaxFailed))
                        {
                            // These defaults come from the dE94 parameter set whatever tolerance
                            // method the standard uses.
                            calculatedTolerance = new CalculatedTolerance(
                                SpectroGuideDeltaEStar94ParameterSet.MaxFailedDefault,
                                SpectroGuideDeltaEStar94ParameterSet.MaxWarningDefault);
                        }

                        // The percentage applies to resolved and default limits alike. For
                        // example, a base dE limit of 2.0 with FluoroLimit 150 gives 3.0 on the fl
                        // angle.
                        calculatedTolerance = calculatedTolerance * (standard.FluoroLimit?.Value / 100);
                    }
                }

                return calculatedTolerance;
            }
        }

        /// <summary>
        /// Returns the s-factors of the chosen tolerance method for each geometry the measurement
        /// holds, as L, C and h bands that are symmetric around zero. The measurement is compared
        /// with itself, so only the s-factor part of each calculation is read. A geometry that was
        /// not calculated yields a null angle result.
        /// </summary>
        public SpectroGuideSFactorResult GetSFactors(
            MeasureValue measureValue,
            UserTypeValue illObs,
            UserTypeValue toleranceMethod,
            SolidColorMathKSFactors factors,
            DeviceFamily deviceFamily)
        {
            // GetMathsForSFactor runs every geometry whose zero-angle spectrum is present, and
            // uses the same illuminant for both slots of the calculation.
            var maths = GetMathsForSFactor(measureValue, illObs, factors, deviceFamily);
            // The three branches differ only in which s-factor field of each geometry's base
            // calculation they read.
            if (toleranceMethod == SpectroGuideToleranceMethodeEnum.dEStar94)
            {
                var spinValue = ToAngleResult(maths.Spin?.Calc?.sFactor_dE_94);
                var spexValue = ToAngleResult(maths.Spex?.Calc?.sFactor_dE_94);
                var dir45To0Value = ToAngleResult(maths.Dir45To0?.Calc?.sFactor_dE_94);

                return new SpectroGuideSFactorResult(spinValue, spexValue, dir45To0Value);
            }

            if (toleranceMethod == SpectroGuideToleranceMethodeEnum.dEcmc)
            {
                var spinValue = ToAngleResult(maths.Spin?.Calc?.sFactor_dEcmc);
                var spexValue = ToAngleResult(maths.Spex?.Calc?.sFactor_dEcmc);
                var dir45To0Value = ToAngleResult(maths.Dir45To0?.Calc?.sFactor_dEcmc);

                return new SpectroGuideSFactorResult(spinValue, spexValue, dir45To0Value);
            }

            if (toleranceMethod == SpectroGuideToleranceMethodeEnum.dE2000)
            {
                var spinValue = ToAngleResult(maths.Spin?.Calc?.sFactor_dE2000);
                var spexValue = ToAngleResult(maths.Spex?.Calc?.sFactor_dE2000);
                var dir45To0Value = ToAngleResult(maths.Dir45To0?.Calc?.sFactor_dE2000);

                return new SpectroGuideSFactorResult(spinValue, spexValue, dir45To0Value);
            }

            // Only the dE94, dEcmc and dE2000 tolerance methods have s-factors; any other method
            // throws.
            throw new ArgumentOutOfRangeException("Can not calculate s-factor for tolerance method " + toleranceMethod.Caption);
        }
        
        /// <summary>
        /// Converts one set of L, C and h s-factors into an angle result. A null input, from a
        /// missing geometry or calculation, stays null.
        /// </summary>
        private SFactorAngleResult ToAngleResult(TSpectroGuideLCh? result)
        {
            if( result == null)
                return null;

            // For example, L 0.8, C 1.1 and h 0.6 give bands of -0.8 to 0.8, -1.1 to 1.1 and -0.6
            // to 0.6.
            var r = result.Value;
            // Builds a band that is symmetric around zero from the L, C and h s-factors. The a/b
            // slots are left as NaN, and the sigma is marked as LCh so that GetTolerance treats
            // the result as an LCh set.
            return new SFactorAngleResult(
                0,
                -r.L,
                r.L,
                float.NaN,
                float.NaN,
                float.NaN,
                float.NaN,
                -r.C,
                r.C,
                -r.h,
                r.h,
                NumberRange.SigmaLCH,
                float.NaN,
                float.NaN,
                float.NaN);
        }

        /// <summary>
        /// Computes the absolute colour values for one illuminant/observer slot of the standard.
        /// The s-factors always come from IllObs1. Only slots 2 and 3 are checked, and any other
        /// number falls back to IllObs1.
        /// </summary>
        public List<ScaleValue> GetColor(ISolidColorSettings standard, MeasureValue measurement, int useIllObsNumber = 1)
        {
            // IllObs1 must be set, because Value is read without a check. For slot 1 the same
            // illuminant is used for both the s-factors and the colour values.
            var illObsForSFactor = standard.IllObs1.Value;
            var illObsForDeltaEfactor = illObsForSFactor;

            if (useIllObsNumber == 2)
            {
                // A slot that is requested but not configured, or set to Off, is rejected here
                // rather than producing values for the wrong illuminant.
                if (!standard.IllObs2.HasValue || standard.IllObs2.Value == IllObsEnum.Off)
                {
                    throw new ArgumentOutOfRangeException("useIllObsNumber");
                }

                illObsForDeltaEfactor = standard.IllObs2.Value;
            }
            else if (useIllObsNumber == 3)
            {
                if (!standard.IllObs3.HasValue || standard.IllObs3.Value == IllObsEnum.Off)
                {
                    throw new ArgumentOutOfRangeException("useIllObsNumber");
                }

                illObsForDeltaEfactor = standard.IllObs3.Value;
            }
           
            // The k and s factors are taken from the standard. The device family decides in
            // GetMaths how the 45/0 spectra are read.
            return GetColor(standard.ToleranceMethode.Value, illObsForSFactor, illObsForDeltaEfactor, measurement, new SolidColorMathKSFactors(standard), standard.DeviceFamily);
        }

        /// <summary>
        /// Builds the absolute scale values of one illuminant slot from the measurement's own
        /// spectra, with no reference. A first pass collects absolute index scales for every
        /// solid-colour angle, adding fl angles unless the device is a profiler. A second pass adds
        /// the Lab/LCh, xyY/XYZ and dE scales whose method fits the tolerance method. The values
        /// are returned, not stored; CalculateSolidColorValuesForIllObs attaches them to the slot.
        /// </summary>
        public List<ScaleValue> GetColor(UserTypeValue toleranceMethodeValue, UserTypeValue illObs1, UserTypeValue illObs, MeasureValue measurement, SolidColorMathKSFactors factors, DeviceFamily deviceFamily)
        {
            if (measurement == null)
            {
                throw new ArgumentNullException("measurement");
            }

            var list = new List<ScaleValue>();
            // Profiler measurements skip fl angles in the first pass and skip zero and fl angles
            // in the second pass.
            var isProfiler = deviceFamily == DeviceFamily.SpectroProfilerFamily;
            // The registered global device dictionary maps indices, angles and scale ids to scale
            // parameters for both passes.
            var dictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

            // No reference is passed, so only the absolute parts of the calculations are read
            // here.
            var maths = GetMaths(measurement, illObs1, illObs, factors, deviceFamily);
            // The Mc, My and dM indices are kept only for SpectroGuide2Pro 45/0 catalogue numbers
            // and skipped for every other device.
            bool isDev2Pro45To0 = Device.SpectroGuide2ProDir45To0.CatalogNumbers.Contains(measurement.CatalogNumber);

            var scales = new List<DeviceScaleParameter>();

            // For each angle, every SpectroGuideIndex is looked up with the false flag, which
            // gives the scale that holds the absolute value. Entries whose index is not an
            // absolute scale are dropped.
            foreach (var angle in ScaleAngleHelper.GetAllSolidColorAngles()
                         .Concat(isProfiler ? new List<ScaleAngle>() : ScaleAngleHelper.GetAllSolidColorFlAngles()))
            {
                scales.AddRange(Enum.GetValues(typeof(SpectroGuideIndex))
                    .OfType<SpectroGuideIndex>()
                    .Select(value => dictionary.GetIndex(value, angle, false))
                    .Where(s =>
                    {
                        var index = dictionary.GetSpectroGuideIndexForParameter(s);
                        if (index == null)
                        {
                            return false;
                        }
                        return index.Value.IsAbsoluteScale();
                    }));
            }

            // Unlike the second pass, this pass adds a value even when the geometry was not
            // calculated; CalcValue then stores NaN for it.
            foreach (var rParams in scales)
            {
                TSpectroGuideCalc? calc = null, calcZero = null, calcFl = null;
                if (!isDev2Pro45To0)
                {
                    var index = dictionary.GetSpectroGuideIndexForParameter(rParams);
                    if (index == SpectroGuideIndex.Mc
                        || index == SpectroGuideIndex.My
                        || index == SpectroGuideIndex.dM)
                    {
                        continue;
                    }
                }

                // The switch matches on the base angle, so zero and fl angles read the
                // calculations of their own geometry.
                switch (rParams.Angle.GetBaseAngle())
                {
                    case ScaleAngle.SpinBase:
                        calc = maths.Spin?.Calc;
                        calcZero = maths.Spin?.CalcZero;
                        calcFl = maths.Spin?.CalcFl;
                        break;
                    case ScaleAngle.SpexBase:
                        calc = maths.Spex?.Calc;
                        calcZero = maths.Spex?.CalcZero;
                        calcFl = maths.Spex?.CalcFl;
                        break;
                    case ScaleAngle.Dir45To0Base:
                        calc = maths.Dir45To0?.Calc;
                        calcZero = maths.Dir45To0?.CalcZero;
                        calcFl = maths.Dir45To0?.CalcFl;
                        break;
                }

                // Each angle reads from its own calculation: base angles use Calc, zero angles use
                // CalcZero, and fl angles use CalcFl.
                if (rParams.Angle.IsBaseSpectroGuideAngle())
                {
                    list.Add(new ScaleValue(rParams.Id, CalcValue(rParams, calc)));
                }
                else
                {
                    if (rParams.Angle.IsZeroAngle())
                    {
                        list.Add(new ScaleValue(rParams.Id, CalcValue(rParams, calcZero)));
                    }
                    else
                    {
                        if (rParams.Angle.IsFlAngle())
                        {
                            list.Add(new ScaleValue(rParams.Id, CalcValue(rParams, calcFl)));
                        }
                    }
                }
            }


            // The second pass covers Lab/LCh, xyY/XYZ and dE scales. It keeps absolute values,
            // plus fl scales even when they are deltas.
            var calculationScales = dictionary.GetAllDeviceScales()
                .Where(s => ((s.Value.IsLabCh() || s.Value.IsxyXYZ() || s.Value == ScaleMeasureValue.DeltaE) &&
                            (s.Value.IsAbsolute() || s.Angle.IsFlAngle())));
            foreach (var sParams in calculationScales)
            {
                // calculate stays false for a geometry whose calculator is null. In this pass such
                // scales are left out rather than stored as NaN.
                var calculate = false;
                TSpectroGuideCalc? calc = null, calcZero = null, calcFl = null;
                switch (sParams.Angle.GetBaseAngle())
                {
                    case ScaleAngle.SpinBase:
                        calculate = maths.Spin != null;
                        calc = maths.Spin?.Calc;
                        calcZero = maths.Spin?.CalcZero;
                        calcFl = maths.Spin?.CalcFl;
                        break;
                    case ScaleAngle.SpexBase:
                        calculate = maths.Spex != null;
                        calc = maths.Spex?.Calc;
                        calcZero = maths.Spex?.CalcZero;
                        calcFl = maths.Spex?.CalcFl;
                        break;
                    case ScaleAngle.Dir45To0Base:
                        calculate = maths.Dir45To0 != null;
                        calc = maths.Dir45To0?.Calc;
                        calcZero = maths.Dir45To0?.CalcZero;
                        calcFl = maths.Dir45To0?.CalcFl;
                        break;
                }

                if (calculate)
                {
                    SolidColorMeasureMethod method;
                    if (toleranceMethodeValue != null)
                    {
                        // The tolerance method is mapped to the measure method that scale
                        // parameters carry, so it can be compared with SolidColorMethod below.
                        method = SpectroGuideConversion.ConvertToleranceMethodeToMeasureMethode(toleranceMethodeValue);
                    }
                    else
                    {
                        method = SolidColorMeasureMethod.Tristimulus;
                    }

                    // A scale is calculated when its method matches the configured tolerance
                    // method. xyY/XYZ values are always calculated apart from dE. Without a
                    // tolerance method, the method is Tristimulus.
                    calculate = sParams.SolidColorMethod == method || (sParams.Value != ScaleMeasureValue.DeltaE &&
                                                                       (sParams.Value.ToAbsolute() == ScaleMeasureValue.Yxy_x ||
                                                                        sParams.Value.ToAbsolute() == ScaleMeasureValue.Yxy_y ||
                                                                        sParams.Value.ToAbsolute() == ScaleMeasureValue.XYZ_X ||
                                                                        sParams.Value.ToAbsolute() == ScaleMeasureValue.XYZ_Y ||
                                                                        sParams.Value.ToAbsolute() == ScaleMeasureValue.XYZ_Z));
                    // For example, with dE2000 configured, a scale whose method is dE2000 passes
                    // the test above, and XYZ_X passes whatever its method. A Tristimulus Lab_L
                    // scale that failed the test is accepted just below.
                    if (!calculate)
                    {
                        //E* star special case, where tristimulus calc is used
                        if (method == SolidColorMeasureMethod.dEStar ||
                            method == SolidColorMeasureMethod.de94 ||
                            method == SolidColorMeasureMethod.deCMC ||
                            method == SolidColorMeasureMethod.dE2000 ||
                            method == SolidColorMeasureMethod.dE_starA)
                        {
                            // The dE* family of methods reads Lab and LCh values from the
                            // Tristimulus scales, so those scales are accepted as well.
                            calculate = sParams.SolidColorMethod == SolidColorMeasureMethod.Tristimulus;
                        }
                    }

                    // Whatever tolerance method is configured, the de94 dE scale of an fl angle is
                    // still calculated.
                    if (!calculate)
                    {
                        //special case for icm
                        calculate = sParams.Angle.IsFlAngle() && sParams.Value == ScaleMeasureValue.DeltaE &&
                                    sParams.SolidColorMethod == SolidColorMeasureMethod.de94;
                    }


                    // Base angles are always written. Zero and fl angles are skipped for
                    // profilers, in line with the first pass, which leaves out their fl angles.
                    if (calculate && sParams.Angle.IsBaseSpectroGuideAngle())
                    {
                        list.Add(new ScaleValue(sParams.Id, CalcValue(sParams, calc)));
                    }
                    else if (calculate && sParams.Angle.IsZeroAngle() && !isProfiler)
                    {
                        list.Add(new ScaleValue(sParams.Id, CalcValue(sParams, calcZero)));
                    }
                    else
                    {
                        if (calculate && sParams.Angle.IsFlAngle() && !isProfiler)
                        {
                            list.Add(new ScaleValue(sParams.Id, CalcValue(sParams, calcFl)));
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Computes dGloss60 of a zone against a template from the Gloss60 values held directly on
        /// each measurement, not in an illuminant slot. Both arguments are required.
        /// </summary>
        public ScaleValue GetGlossDifference(MeasureValue template, MeasureValue zone)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (zone == null)
            {
                throw new ArgumentNullException("zone");
            }

            var tempGloss = template.GetScaleValue(NumberRange.Id_SpectroGuideGloss60.Id);
            var gloss = zone.GetScaleValue(NumberRange.Id_SpectroGuideGloss60.Id);

            // A side with no gloss yields NaN rather than dropping the scale, so a stale dGloss is
            // still overwritten.
            if (tempGloss is null || gloss is null)
                return new ScaleValue(NumberRange.Id_SpectroGuideDGloss60.Id, float.NaN);

            // dGloss is the zone's gloss minus the template's gloss. The zone's min and max are
            // shifted by the same template value, and the zone's spread is kept. For example, a
            // zone gloss of 85 against a template of 90 gives -5.
            var dGloss = gloss.Value - tempGloss.Value;
            var glossScale = new ScaleValue(NumberRange.Id_SpectroGuideDGloss60.Id, dGloss)
            {
                StdDev = gloss.StdDev,
                MaxValue = gloss.MaxValue - tempGloss.Value,
                MinValue = gloss.MinValue - tempGloss.Value
            };

            return glossScale;
        }

        /// <summary>
        /// Resolves the solid-colour settings of the given family and returns the delta values of
        /// zone against template for one illuminant slot, in a new list for each call. Callers pass
        /// the reference as template and the measurement being updated as zone.
        /// </summary>
        public List<ScaleValue> GetDifference(StandardFascade standard, MeasureValue template, MeasureValue zone, DeviceFamily deviceFamily, bool isPanelMatchDifference = false, bool? doWeighted = null, int useIllObsNumber = 1)
        {
            var list = new List<ScaleValue>();

            if (standard == null)
            {
                throw new ArgumentNullException("standard");
            }

            return GetDifferenceInternal(standard.GetSolidColorSettings(deviceFamily), template, zone, doWeighted, useIllObsNumber, list);
        }

        /// <summary>
        /// Fills scaleValues in three passes and returns the same list. The passes add the
        /// reference-dependent index scales computed with the template as reference, the index
        /// deltas formed by subtracting stored absolute values, and the Lab/LCh, xyY/XYZ and dE
        /// deltas from the calculations. The zone's slot for useIllObsNumber must already hold its
        /// absolute values, or the index deltas are skipped.
        /// </summary>
        private List<ScaleValue> GetDifferenceInternal(ISolidColorSettings standard, MeasureValue template,
            MeasureValue zone, bool? doWeighted, int useIllObsNumber, List<ScaleValue> scaleValues)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            if (zone == null)
            {
                throw new ArgumentNullException("zone");
            }

            //Current spectroguide solid color standard is not compatible with 45/0 standards and vice versa 
            if (standard.DeviceFamily == DeviceFamily.SpectroGuideFamily && zone.GetDeviceGroup() == DeviceGroup.Spectro2GuideDir45To0 != standard.Is45To0Standard)
            {
                return new List<ScaleValue>();
            }

            // Slot selection works as in GetColor: the s-factors always use IllObs1, and a slot 2
            // or 3 that is unset or Off throws.
            var illObsForSFactor = standard.IllObs1.Value;
            var illObsForDeltaEfactor = illObsForSFactor;

            if (useIllObsNumber == 2)
            {
                if (!standard.IllObs2.HasValue || standard.IllObs2.Value == null || standard.IllObs2.Value == IllObsEnum.Off)
                {
                    throw new ArgumentOutOfRangeException("useIllObsNumber");
                }

                illObsForDeltaEfactor = standard.IllObs2.Value;
            }
            else if (useIllObsNumber == 3)
            {
                if (!standard.IllObs3.HasValue || standard.IllObs3.Value == null || standard.IllObs3.Value == IllObsEnum.Off)
                {
                    throw new ArgumentOutOfRangeException("useIllObsNumber");
                }

                illObsForDeltaEfactor = standard.IllObs3.Value;
            }

            var dictionary = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;

            // Spin and Spex are calculated only for non-45/0 standards, and Dir45To0 only for 45/0
            // standards.
            bool calcSpin = !standard.Is45To0Standard;
            // The geometries here follow the standard's flag, unlike GetColor, which looks at
            // which zero-angle spectra the measurement holds.
            bool calcSpex = !standard.Is45To0Standard;
            bool calcDir45To0 = standard.Is45To0Standard;

            // The template is passed as the reference, so every calculation is measured against
            // it.
            var maths = GetMaths(zone, illObsForSFactor, illObsForDeltaEfactor, calcSpin, calcSpex, calcDir45To0, new SolidColorMathKSFactors(standard),
                standard.DeviceFamily, template);

            // Judged by the zone's catalogue number, so the template's device plays no part here.
            bool isDev2Pro45To0 = Device.SpectroGuide2ProDir45To0.CatalogNumbers.Contains(zone.CatalogNumber);

            bool isProfiler = standard.DeviceFamily == DeviceFamily.SpectroProfilerFamily;

            var musedScales = new List<DeviceScaleParameter>();
            // Profiler standards use only the solid-colour angles. Other standards also include fl
            // and zero angles, although only base and zero results are stored below.
            foreach (var angle in isProfiler ? ScaleAngleHelper.GetAllSolidColorAngles() : ScaleAngleHelper.GetAllSolidColorAnglesIncludingFlAndZero())
            {
                musedScales.AddRange(Enum.GetValues(typeof(SpectroGuideIndex))
                    .OfType<SpectroGuideIndex>()
                    .Select(value => dictionary.GetIndex(value, angle, false))
                    .Where(s =>
                    {
                        var index = dictionary.GetSpectroGuideIndexForParameter(s);
                        if (index == null)
                        {
                            return false;
                        }
                        
                        // This first loop keeps only the non-absolute index scales, which are the
                        // reference-dependent indices.
                        return !index.Value.IsAbsoluteScale();
                    }));
            }

            // Uses the same Mc/My/dM rule as GetColor and stores base and zero angles only.
            // Fl-angle index scales collected above get no value here.
            foreach (var rParams in musedScales)
            {
                TSpectroGuideCalc? calc = null, calcZero = null;
                if (!isDev2Pro45To0)
                {
                    var index = dictionary.GetSpectroGuideIndexForParameter(rParams);
                    if (index == SpectroGuideIndex.Mc
                        || index == SpectroGuideIndex.My
                        || index == SpectroGuideIndex.dM)
                    {
                        continue;
                    }
                }

                switch (rParams.Angle.GetBaseAngle())
                {
                    case ScaleAngle.SpinBase:
                        calc = maths.Spin?.Calc;
                        calcZero = maths.Spin?.CalcZero;
                        break;
                    case ScaleAngle.SpexBase:
                        calc = maths.Spex?.Calc;
                        calcZero = maths.Spex?.CalcZero;
                        break;
                    case ScaleAngle.Dir45To0Base:
                        calc = maths.Dir45To0?.Calc;
                        calcZero = maths.Dir45To0?.CalcZero;
                        break;
                }

                ScaleValue scale = null;

                if (rParams.Angle.IsBaseSpectroGuideAngle())
                {
                    scale = new ScaleValue(rParams.Id, CalcValue(rParams, calc));
                    scaleValues.Add(scale);
                }
                else
                {
                    if (rParams.Angle.IsZeroAngle())
                    {
                        scale = new ScaleValue(rParams.Id, CalcValue(rParams, calcZero));
                        scaleValues.Add(scale);
                    }
                }
            }

            // Pairs every index with its delta scale, looked up with the true flag, and drops
            // indices that have no delta scale on that angle.
            var diffList = new List<Tuple<SpectroGuideIndex, DeviceScaleParameter>>();

            foreach (var angle in isProfiler ? ScaleAngleHelper.GetAllSolidColorAngles() : ScaleAngleHelper.GetAllSolidColorAnglesIncludingFlAndZero())
            {
                diffList.AddRange(Enum.GetValues(typeof(SpectroGuideIndex))
                    .OfType<SpectroGuideIndex>()
                    .Select(value => new Tuple<SpectroGuideIndex, DeviceScaleParameter>(value, dictionary.GetIndex(value, angle, true)))
                    .Where(s => s.Item2 != null));
            }

            foreach (var index in diffList)
            {
                // The delta is the zone value minus the template value, read from the same
                // illuminant slot. This sign matches the gloss difference. The delta's
                // spread comes from the zone. A delta is only written when both sides have the
                // absolute value.
                var rParam = dictionary.GetIndex(index.Item1, index.Item2.Angle, false);
                // Both sides are read from the slot being calculated. The template's slot must
                // already hold absolute values, and the zone's slot must have been attached before
                // this call. For example, a zone value of 82.0 against a template value of 80.5
                // gives 1.5.
                var tempValue = template.GetMeasureValueForIllObs(useIllObsNumber)?.GetScaleValue(rParam.Id);
                var zoneValue = zone.GetMeasureValueForIllObs(useIllObsNumber)?.GetScaleValue(rParam.Id);
                if (tempValue != null && zoneValue != null)
                {
                    var dvalue = new ScaleValue(index.Item2.Id, zoneValue.Value - tempValue.Value)
                    {
                        MaxValue = zoneValue.MaxValue - tempValue.Value,
                        MinValue = zoneValue.MinValue - tempValue.Value,
                        StdDev = zoneValue.StdDev
                    };

                    scaleValues.Add(dvalue);
                }
            }

            // The third pass covers base and zero angles only, with the delta scales of Lab/LCh,
            // xyY/XYZ and dE. Which geometries run depends on the flags set from the standard
            // above.
            foreach (var param in dictionary.GetAllDeviceScales()
                         .Where(s => (s.Angle.IsBaseSpectroGuideAngle() || s.Angle.IsZeroAngle()) && s.Value.IsDelta() && (s.Value.IsLabCh() || s.Value.IsxyXYZ() || s.Value == ScaleMeasureValue.DeltaE)))
            {
                var calculate = false;
                TSpectroGuideCalc? calc = null, calcZero = null;
                switch (param.Angle.GetBaseAngle())
                {
                    case ScaleAngle.SpinBase:
                        calculate = calcSpin;
                        calc = maths.Spin?.Calc;
                        calcZero = maths.Spin?.CalcZero;
                        break;
                    case ScaleAngle.SpexBase:
                        calculate = calcSpex;
                        calc = maths.Spex?.Calc;
                        calcZero = maths.Spex?.CalcZero;
                        break;
                    case ScaleAngle.Dir45To0Base:
                        calculate = calcDir45To0;
                        calc = maths.Dir45To0?.Calc;
                        calcZero = maths.Dir45To0?.CalcZero;
                        break;
                }

                if (calculate)
                {
                    // Unlike GetColor, there is no Tristimulus fallback here: the standard's
                    // tolerance method is converted directly.
                    var method = SpectroGuideConversion.ConvertToleranceMethodeToMeasureMethode(standard.ToleranceMethode.Value);

                    // The explicit list of delta xyY/XYZ values does the same job as the
                    // ToAbsolute check in GetColor, so those deltas pass whatever their method.
                    calculate = param.SolidColorMethod == method
                                || param.Value == ScaleMeasureValue.DeltaYxy_x
                                || param.Value == ScaleMeasureValue.DeltaYxy_y
                                || param.Value == ScaleMeasureValue.DeltaXYZ_X
                                || param.Value == ScaleMeasureValue.DeltaXYZ_Y
                                || param.Value == ScaleMeasureValue.DeltaXYZ_Z;

                    if (!calculate)
                    {
                        //E* star special case, where tristimulus calc is used
                        if (method == SolidColorMeasureMethod.dEStar ||
                            method == SolidColorMeasureMethod.de94 ||
                            method == SolidColorMeasureMethod.deCMC ||
                            method == SolidColorMeasureMethod.dE2000 ||
                            method == SolidColorMeasureMethod.dE_starA)
                        {
                            // In this delta pass the Tristimulus substitute for dE* methods
                            // excludes dE itself, so only the method-specific dE is reported.
                            calculate = param.SolidColorMethod == SolidColorMeasureMethod.Tristimulus
                                        && param.Value != ScaleMeasureValue.DeltaE;
                        }
                    }

                    // When doWeighted is false, weighted-tolerance scales are dropped. When it is
                    // true, only weighted scales and dE are kept. When it is null, both kinds
                    // pass.
                    if (doWeighted == false && param.IsToleranceOne)
                    {
                        calculate = false;
                    }
                    // For example, with doWeighted true, a weighted DeltaL and the dE scale are
                    // kept, while a non-weighted DeltaL is dropped.
                    if (doWeighted == true && !param.IsToleranceOne && param.Value != ScaleMeasureValue.DeltaE)
                    {
                        calculate = false;
                    }
                    
                    if (calculate)
                    {
                        // As in GetColor, profiler standards get base-angle values only.
                        if (param.Angle.IsBaseSpectroGuideAngle())
                        {
                            scaleValues.Add(new ScaleValue(param.Id, CalcValue(param, calc)));
                        }
                        else
                        {
                            if (param.Angle.IsZeroAngle() && !isProfiler)
                            {
                                scaleValues.Add(new ScaleValue(param.Id, CalcValue(param, calcZero)));
                            }
                        }
                    }
                }
            }

            return scaleValues;
        }

        /// <summary>
        /// Wraps a single standard in an individual-standard fascade covering the default device
        /// families, then evaluates the series through that fascade.
        /// </summary>
        public void SetMeasureStates(Standard standard, IEnumerable<MeasureSeries> series, IPhysicalDeviceDictionary dictionary)
        {
            if (standard == null)
            {
                throw new ArgumentNullException("standard");
            }

            if (series == null)
            {
                throw new ArgumentNullException("series");
            }

            var standardFascadeCursor = new StandardFascadeCursor(
                new StandardFascadeCursorPart(standard, true)
            );

            var fascade = new StandardFascade(
                StandardFascadeType.IndividualStandard,
                standardFascadeCursor,
                DeviceFamily.DefaultFamilies
            );

            SetMeasureStates(fascade, series, dictionary);
        }

        /// <summary>
        /// Groups the series by device family and evaluates only SpectroGuide and SpectroProfiler
        /// groups. Series of any other family keep their stored states.
        /// </summary>
        public void SetMeasureStates(StandardFascade fascade, IEnumerable<MeasureSeries> series, IPhysicalDeviceDictionary dictionary)
        {
            if (fascade == null)
            {
                throw new ArgumentNullException("fascade");
            }

            if (series == null)
            {
                throw new ArgumentNullException("series");
            }

            // Series without a device family are ignored. Each family builds its weighted options
            // once, and every series of that family shares them by ref.
            foreach (var grouping in series
                         .Select(s => new
                         {
                             s,
                             family = s.GetDeviceFamily()
                         })
                         .Where(a => a.family != null)
                         .GroupBy(a => a.s.GetDeviceFamily(), a => a.s))
            {
                if (!grouping.Any())
                {
                    continue;
                }

                if (grouping.Key == DeviceFamily.SpectroGuideFamily)
                {
                    // The options are passed by ref down to GetScaleState, which only reads their
                    // Default field.
                    var weightedOptions = SpectroGuideWrapper.GetWeightedOptions(fascade);
                    foreach (var seriesItem in grouping)
                    {
                        SetMeasureStates(fascade, seriesItem, ref weightedOptions, dictionary, grouping.Key);
                    }

                    continue;
                }

                if (grouping.Key == DeviceFamily.SpectroProfilerFamily)
                { 
                    var weightedOptions =  SpectroProfiler.Spectro2ProfilerWrapper.GetWeightedOptions(fascade);
                    foreach (var seriesItem in grouping)
                    {
                        SetMeasureStates(fascade, seriesItem, ref weightedOptions, dictionary, grouping.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates every measurement of one series, then the series itself. Every measurement and
        /// slot must have its state before the second loop folds the per-slot states together.
        /// </summary>
        private void SetMeasureStates(StandardFascade standard, MeasureSeries series, ref TWeightedOptions weightedOptions,
                                        IPhysicalDeviceDictionary dictionary, DeviceFamily deviceFamily)
        {
            // Both come from the same family's settings. scaleSettings keeps only entries that
            // implement ISolidColorScaleSettings, and tinting-strength lookups search it by index.
            var scaleSettings = standard.GetSolidColorSettings(deviceFamily).ScaleSettings.OfType<ISolidColorScaleSettings>().ToList();
            var solidColorSettings = standard.GetSolidColorSettings(deviceFamily);
            foreach (var m in series.MeasureValues)
            {
                // States are reset to Pass before they are evaluated. The fold in
                // GetMeasureStateIntern can only worsen a state, so a stale worse state would
                // otherwise persist.
                m.State = MeasureState.Pass;
                var valueIllObs1 = m.GetMeasureValueForIllObs(1);
                // IllObs1 must exist, because its State is set without a null check here and again
                // read below.
                valueIllObs1.State = MeasureState.Pass;
                // The top-level measurement is evaluated as well, because the gloss values are
                // stored there rather than in a slot.
                SetMeasureStates(solidColorSettings, ref weightedOptions, dictionary, m, scaleSettings);
                SetMeasureStates(solidColorSettings, ref weightedOptions, dictionary, valueIllObs1, scaleSettings);
                // Slots 2 and 3 are evaluated only when they are enabled in the settings and
                // present on the measurement. A missing slot is skipped without error.
                if (solidColorSettings.IllObs2?.Value != null && solidColorSettings.IllObs2.Value != IllObsEnum.Off)
                {
                    var valueIllObs2 = m.GetMeasureValueForIllObs(2);
                    if (valueIllObs2 != null)
                    {
                        valueIllObs2.State = MeasureState.Pass;
                        SetMeasureStates(solidColorSettings, ref weightedOptions, dictionary, valueIllObs2, scaleSettings);
                    }
                }

                if (solidColorSettings.IllObs3?.Value != null && solidColorSettings.IllObs3.Value != IllObsEnum.Off)
                {
                    var valueIllObs3 = m.GetMeasureValueForIllObs(3);
                    if (valueIllObs3 != null)
                    {
                        valueIllObs3.State = MeasureState.Pass;
                        SetMeasureStates(solidColorSettings, ref weightedOptions, dictionary, valueIllObs3, scaleSettings);
                    }
                }
            }

            // The overall state of a measurement is the worst of its own state and of IllObs1.
            // IllObs2 and IllObs3 count only when they are enabled and their pass/fail flag is
            // set. This relies on the MeasureState ordering so that Max picks the worst state.
            foreach (var value in series.MeasureValues)
            {
                var states = new List<MeasureState>
                {
                    value.State,
                    value.GetMeasureValueForIllObs(1).State
                };
                
                if (solidColorSettings.IllObs2?.Value != null && solidColorSettings.IllObs2.Value != IllObsEnum.Off)
                {
                    if (solidColorSettings.IllObs2PassFail?.Value == true)
                    {
                        // A slot that is enabled with pass/fail set but has no value is skipped
                        // here, as in the loop above.
                        var valueIllObs2 = value.GetMeasureValueForIllObs(2);
                        if (valueIllObs2 != null)
                        {
                            states.Add( valueIllObs2.State);
                        }
                    }
                }
                
                if (solidColorSettings.IllObs3?.Value != null && solidColorSettings.IllObs3.Value != IllObsEnum.Off)
                {
                    if (solidColorSettings.IllObs3PassFail?.Value == true)
                    {
                        var valueIllObs3 = value.GetMeasureValueForIllObs(3);
                        if (valueIllObs3 != null)
                        {
                            states.Add( valueIllObs3.State);
                        }
                    }
                }
                
                // For example, an own state of Pass, IllObs1 at Warning, and an enabled IllObs2 at
                // TestFailed with pass/fail off give Warning, because IllObs2 is not counted.
                value.State = states.Max(); 
            }

            // The series state is derived only after every measurement has its final state.
            series.State = GetSeriesState(series);
        }

        /// <summary>
        /// Sets the state of every ScaleValue on one measurement or slot and folds each one into
        /// that object's State. Items without an id or without a dictionary entry are skipped and
        /// keep their previous scale state.
        /// </summary>
        private void SetMeasureStates(ISolidColorSettings standard, ref TWeightedOptions weightedOptions,
            IPhysicalDeviceDictionary dictionary,
                                       MeasureValue measureValue, List<ISolidColorScaleSettings> scaleSettings)
        {
            var scales = measureValue.Items.OfType<ScaleValue>();
            foreach (var scaleValue in scales)
            {
                if (!scaleValue.Id.HasValue)
                {
                    continue;
                }

                var param = dictionary.GetDeviceScale(scaleValue.Id.Value);
                if (param == null)
                {
                    continue;
                }

                // Scales without an angle are skipped, except Gloss60, which has no angle but is
                // still checked.
                if (param.Angle == ScaleAngle.NotSpecified && param.Value != ScaleMeasureValue.Gloss60)
                {
                    //Skip all scale values which are not angle dependent (besides Gloss60 given by MicroGloss)
                    continue;
                }

                // The weighted options decide whether GetTolerance uses the fixed weighted band
                // for this scale.
                scaleValue.State = GetScaleState(scaleValue, standard, ref weightedOptions, param, measureValue.Type, dictionary, scaleSettings);

                // NotMeasured scales leave the measurement state unchanged.
                if (scaleValue.State == ScaleValueState.NotMeasured)
                {
                    continue;
                }

                // The fold never moves a state back toward Pass, so the order in which scales are
                // visited does not change the result.
                measureValue.State = GetMeasureState(standard, param.Value, measureValue.State, scaleValue.State, param, scaleSettings, dictionary);
            }
        }

        private MeasureState GetSeriesState(MeasureSeries series)
        {
            // The series takes the worst state of its measurements, ranked TestFailed, then
            // Warning, then Pass. An empty series is NotMeasured.
            if (series.MeasureValues.Any((m) => m.State == MeasureState.TestFailed))
            {
                return MeasureState.TestFailed;
            }

            if (series.MeasureValues.Any((m) => m.State == MeasureState.Warning))
            {
                return MeasureState.Warning;
            }

            if (series.MeasureValues.Any((m) => m.State == MeasureState.Pass))
            {
                return MeasureState.Pass;
            }

            // Reached when the series is empty, or when every measurement has NotMeasured or
            // another state not checked above.
            return MeasureState.NotMeasured;
        }

        /// <summary>
        /// Folds one scale state into the running measurement state when the matching pass/fail
        /// switch of the settings is on; otherwise the state comes back unchanged. Lab/LCh, dE,
        /// xyY/XYZ, tinting strength and Gloss60 each have their own rule, and every other scale
        /// leaves the state as it is.
        /// </summary>
        public MeasureState GetMeasureState(ISolidColorSettings solidColorSettings, ScaleMeasureValue scaleMeasureValue, MeasureState status,
                                            ScaleValueState state, DeviceScaleParameter scale, List<ISolidColorScaleSettings> scaleSettings, IPhysicalDeviceDictionary dictionary)
        {
            // Scales on the geometry that is not selected (Spin or Spex) keep the current state
            // unchanged.
            if (!IsRecalculatedByGetMeasureState(scale, solidColorSettings))
            {
                return status;
            }

            if (scaleMeasureValue.IsLabCh())
            {
                //do not check for tolerance of delta L, delta C*, delta h on zero angle and fl angle
                if (!(solidColorSettings.ToleranceSettings.PassFaildLabCh?.Value ?? false) ||
                    ((ScaleAngleHelper.IsFlAngle(scale.Angle) ||
                      ScaleAngleHelper.IsZeroAngle(scale.Angle) )))
                {
                    return status;
                }

                if (solidColorSettings.ToleranceSettings.PassFaildLabCh?.Value ?? false)
                {
                    // Lab/LCh states carry a direction such as TooRed, which GetMeasureStateIntern
                    // would reject, so they are first collapsed to pass, warning or failure.
                    return GetMeasureStateIntern(status, ConvertLabChCheckzoneStatus(state));
                }
            }

            // Base-angle dE counts whenever dE pass/fail is on, while fl and zero angles count
            // only when their own flags are also set. The state is passed straight through,
            // because GetStatusSingleValues never returns a directional state for dE.
            if (scaleMeasureValue == ScaleMeasureValue.DeltaE)
            {
                if (solidColorSettings.ToleranceSettings.PassFaildE?.Value ?? false)
                {
                    if (scale.Angle.IsBaseSpectroGuideAngle() ||
                        ((scale.Angle.IsFlAngle() &&
                          solidColorSettings.FluoroLimitPassFail.Value) ||
                         (scale.Angle.IsZeroAngle() &&
                          solidColorSettings.DeWithoutFluoroLimitPassFail.Value)))
                    {
                        return GetMeasureStateIntern(status, state);
                    }
                }
            }

            // Only when the tolerance settings are SpectroGuideDeltaEXyzSettings with its xyXYZ
            // switch on can xyY/XYZ scales affect the state, and then only on base angles.
            if (scaleMeasureValue.IsxyXYZ())
            {
                var xyXYZSettings = solidColorSettings.ToleranceSettings as
                    SpectroGuideDeltaEXyzSettings;
                if (xyXYZSettings != null)
                {
                    if (xyXYZSettings.PassFaildxyXYZ.Value)
                    {
                        if (scale.Angle.IsBaseSpectroGuideAngle())
                        {
                            // xyY/XYZ only distinguishes pass from fail, so any non-pass state
                            // counts as a failure.
                            return GetMeasureStateIntern(status,
                                state == ScaleValueState.Pass || state == ScaleValueState.NotMeasured
                                    ? state
                                    : ScaleValueState.UnexpectedMeasureResult);
                        }
                    }
                }
            }


            // The tinting-strength settings are found by the scale's index. Only base angles with
            // PassFail on affect the state.
            if (scaleMeasureValue == ScaleMeasureValue.TintingStrength)
            {
                SpectroGuideIndex? index = dictionary.GetSpectroGuideIndexForParameter(scale);
                ISolidColorScaleSettings settings = scaleSettings.FirstOrDefault(f => f.Index == index);

                if ((settings?.PassFail?.Value == true) &&
                    ScaleAngleHelper.IsBaseSpectroGuideAngle(scale.Angle))
                {
                    return GetMeasureStateIntern(status, state);
                }
            }


            if (scaleMeasureValue == ScaleMeasureValue.Gloss60)
            {
                // Only the absolute MicroGloss value can fail a measurement; dGloss never changes
                // the state. Any other Gloss60 scale throws.
                if (scale == PhysicalDeviceDictionary.MicroGlossGloss60)
                {
                    if (solidColorSettings.GetGlossAbsoluteSetting().PassFail.Value)
                    {
                        return GetMeasureStateIntern(status, state);
                    }
                }
                else if (scale == PhysicalDeviceDictionary.MicroGlossdGloss60)
                {
                    return status;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("scale", "Unknown micro gloss scale in solid color.");
                }
            }

            return status;
        }

        /// <summary>
        /// Collapses directional Lab/LCh states into the states GetMeasureStateIntern accepts:
        /// every failure becomes UnexpectedMeasureResult and every warning becomes Warning. An
        /// unknown state throws.
        /// </summary>
        private static ScaleValueState ConvertLabChCheckzoneStatus(ScaleValueState state)
        {
            switch (state)
            {
                case ScaleValueState.NotMeasured:
                    return ScaleValueState.NotMeasured;
                case ScaleValueState.Pass:
                    return ScaleValueState.Pass;
                case ScaleValueState.OutOfTolerance:
                case ScaleValueState.TooBlue:
                case ScaleValueState.TooGreen:
                case ScaleValueState.TooRed:
                case ScaleValueState.TooYellow:
                case ScaleValueState.UnexpectedMeasureResult:
                    return ScaleValueState.UnexpectedMeasureResult;
                case ScaleValueState.Warning:
                case ScaleValueState.WarningTooBlue:
                case ScaleValueState.WarningTooGreen:
                case ScaleValueState.WarningTooRed:
                case ScaleValueState.WarningTooYellow:
                case ScaleValueState.WarningOutOfTolerance:
                    return ScaleValueState.Warning;
                default:
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }

        /// <summary>
        /// For example, with Spin selected, Spex angles return false and leave the state unchanged,
        /// while Spin angles and angles that are neither Spin nor Spex return true.
        /// </summary>
        private static bool IsRecalculatedByGetMeasureState(DeviceScaleParameter scale,
                                                            ISolidColorSettings solidColorSettings)
        {
            // When both Spin and Spex are selected, every angle counts. Otherwise only angles of
            // the selected geometry are recalculated.
            if (solidColorSettings.SpinSpexSelection == SpinSpexEnum.SpinSpex)
            {
                return true;
            }

            if (solidColorSettings.SpinSpexSelection != SpinSpexEnum.Spin && scale.Angle.IsSpinAngle())
            {
                return false;
            }

            if (solidColorSettings.SpinSpexSelection != SpinSpexEnum.Spex && scale.Angle.IsSpexAngle())
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Combines the running state with one collapsed scale state and keeps the worse. For
        /// example, Pass with Warning gives Warning, Warning with Pass stays Warning, and
        /// NotMeasured with Pass becomes Pass.
        /// </summary>
        private static MeasureState GetMeasureStateIntern(MeasureState status, ScaleValueState state)
        {
            // Only the collapsed states are accepted here. Direction-specific states must be
            // converted first, or this throws.
            if (state != ScaleValueState.Warning && state != ScaleValueState.UnexpectedMeasureResult && state != ScaleValueState.Pass && state != ScaleValueState.NotMeasured)
            {
                throw new ArgumentOutOfRangeException("state", "Wrong State received");
            }

            if (state == ScaleValueState.NotMeasured)
            {
                return status;
            }

            // Once a measurement has failed, it stays failed. A warning is never lowered back to
            // pass.
            if (status != MeasureState.TestFailed)
            {
                if (state == ScaleValueState.UnexpectedMeasureResult)
                {
                    return MeasureState.TestFailed;
                }

                if (state == ScaleValueState.Warning)
                {
                    return MeasureState.Warning;
                }

                // Reached only when the running state is neither Warning nor TestFailed, so a
                // passing scale sets it to Pass.
                if (state == ScaleValueState.Pass && status != MeasureState.Warning && status != MeasureState.TestFailed)
                {
                    return MeasureState.Pass;
                }
            }

            return status;
        }


        /// <summary>
        /// Public entry that derives the weighting and then delegates. A missing value, id or scale
        /// gives NotMeasured, which SetMeasureStates skips when folding.
        /// </summary>
        public ScaleValueState GetScaleState(ScaleValue sv, ISolidColorSettings standard,
                                             ref TWeightedOptions weightedOptions, DeviceScaleParameter scale, MeasureValueType type,
                                             IPhysicalDeviceDictionary dictionary, List<ISolidColorScaleSettings> scaleSettings)
        {
            if (sv == null || !sv.Id.HasValue || scale == null)
            {
                return ScaleValueState.NotMeasured;
            }

            var isWeighted = false;
            // cwDefault uses each scale's own weighted flag, while cwOn and cwOff force it for
            // every scale.
            switch (weightedOptions.Default)
            {
                case TEnumCalcWeighted.cwDefault:
                    isWeighted = scale.IsToleranceOne;
                    break;
                case TEnumCalcWeighted.cwOff:
                    isWeighted = false;
                    break;
                case TEnumCalcWeighted.cwOn:
                    isWeighted = true;
                    break;
            }

            // A Default value outside the three cases leaves isWeighted false for this call.
            return GetScaleState(scale, sv, standard, isWeighted, type, dictionary, scaleSettings);
        }

        /// <summary>
        /// Chooses the evaluator by scale kind. Absolute Lab/LCh and xyY/XYZ scales match none of
        /// the branches and are reported as NotMeasured, so only deltas, base-angle tinting
        /// strength and the two gloss scales are judged.
        /// </summary>
        private static ScaleValueState GetScaleState(DeviceScaleParameter scale, ScaleValue value, ISolidColorSettings standard, bool isWeighed, MeasureValueType type,
            IPhysicalDeviceDictionary dictionary,
                                                     List<ISolidColorScaleSettings> scaleSettings)
        {
            if (scale.Value.IsDelta() && (scale.Value == ScaleMeasureValue.DeltaE || scale.Value.IsLabCh() || scale.Value.IsxyXYZ()))
            {
                return GetStatusSingleValues(scale, value, standard, isWeighed, type);
            }

            // Tinting strength is judged on base angles only, against the settings entry for its
            // index and angle.
            if (scale.Value == ScaleMeasureValue.TintingStrength && ScaleAngleHelper.IsBaseSpectroGuideAngle(scale.Angle))
            {
                SpectroGuideIndex? index = dictionary.GetSpectroGuideIndexForParameter(scale);

                if (index != null)
                {
                    return GetStatusSingleIndexValues(index.Value, scaleSettings, scale.Angle, value);
                }
            }

            if (scale.Value == ScaleMeasureValue.Gloss60)
            {
                // The two gloss scales are told apart by id: dGloss uses the legacy delta
                // settings, and absolute gloss uses the absolute gloss setting.
                if (scale.Id == NumberRange.Id_SpectroGuideDGloss60.Id)
                {
                    return GetStatusSingleDGlossValues(standard, value);
                }

                if (scale.Id == NumberRange.Id_SpectroGuideGloss60.Id)
                {
                    return GetStatusSingleGlossValues(standard, value);
                }
            }

            return ScaleValueState.NotMeasured;
        }

        /// <summary>
        /// Only SpectroGuideSettings carry the legacy delta gloss settings; any other settings type
        /// gives NotMeasured. The horizontal tolerance group is used.
        /// </summary>
        private static ScaleValueState GetStatusSingleDGlossValues(ISolidColorSettings standard, ScaleValue value)
        {
            var glossSettings = (standard as SpectroGuideSettings)?.GlossDeltaLegacy;
            if (glossSettings != null)
            {
                var tolerance = glossSettings.GetTolerance(ToleranceGroup.Horizontal);
                return StatusSingleIndexValues(value, tolerance);
            }

            return ScaleValueState.NotMeasured;
        }

        /// <summary>
        /// The same check for absolute gloss, with the settings from GetGlossAbsoluteSetting, also
        /// read in the horizontal group.
        /// </summary>
        private static ScaleValueState GetStatusSingleGlossValues(ISolidColorSettings standard, ScaleValue value)
        {
            var glossSettings = standard.GetGlossAbsoluteSetting();
            if (glossSettings != null)
            {
                var tolerance = glossSettings.GetTolerance(ToleranceGroup.Horizontal);
                return StatusSingleIndexValues(value, tolerance);
            }

            return ScaleValueState.NotMeasured;
        }

        /// <summary>
        /// The first settings entry with a matching index supplies the tolerance for the scale's
        /// angle. If no entry matches, the result is NotMeasured.
        /// </summary>
        private static ScaleValueState GetStatusSingleIndexValues(SpectroGuideIndex indexValue,
                                                                  List<ISolidColorScaleSettings> scaleSettings, ScaleAngle scaleAngle, ScaleValue value)
        {
            var m = scaleSettings.FirstOrDefault(f => f.Index == indexValue);
            if (m != null)
            {
                var tolerance = m.GetTolerance(ToleranceGroup.Horizontal, scaleAngle);
                return StatusSingleIndexValues(value, tolerance);
            }

            return ScaleValueState.NotMeasured;
        }

        private static ScaleValueState StatusSingleIndexValues(ScaleValue value,
                                                               InheritancePropertyScaleTolerance tolerance)
        {
            // Limits are checked in order: failed limits first, then warning limits. A null or NaN
            // limit is ignored. With no tolerance at all the result is NotMeasured; otherwise it
            // is Pass.
            if (tolerance != null && tolerance.MaxFailed != null && !float.IsNaN((float)tolerance.MaxFailed))
            {
                // For example, with MaxFailed 5 and MaxWarning 3, a value of 4 gives Warning and a
                // value of 6 gives UnexpectedMeasureResult. This path never reports a direction.
                if (value.Value > tolerance.MaxFailed)
                {
                    return ScaleValueState.UnexpectedMeasureResult;
                }
            }

            if (tolerance != null && tolerance.MinFailed != null && !float.IsNaN((float)tolerance.MinFailed))
            {
                if (value.Value < tolerance.MinFailed)
                {
                    return ScaleValueState.UnexpectedMeasureResult;
                }
            }

            if (tolerance != null && tolerance.MaxWarning != null && !float.IsNaN((float)tolerance.MaxWarning))
            {
                if (value.Value > tolerance.MaxWarning)
                {
                    return ScaleValueState.Warning;
                }
            }

            if (tolerance != null && tolerance.MinWarning != null && !float.IsNaN((float)tolerance.MinWarning))
            {
                if (value.Value < tolerance.MinWarning)
                {
                    return ScaleValueState.Warning;
                }
            }

            if (tolerance != null)
            {
                return ScaleValueState.Pass;
            }

            return ScaleValueState.NotMeasured;
        }

        /// <summary>
        /// Judges a delta Lab/LCh, xyY/XYZ or dE value against the limits from GetTolerance. It
        /// returns direction-specific states for a and b, and plain out-of-tolerance states for L,
        /// C and h.
        /// </summary>
        private static ScaleValueState GetStatusSingleValues(DeviceScaleParameter scale, ScaleValue scaleValue, ISolidColorSettings solidColorSettings,
                                                             bool isWeighed, MeasureValueType type)
        {
            var tolerance = Instance.GetTolerance(scale.Value, scale.Angle, solidColorSettings, isWeighed, type);
            if (tolerance == null)
            {
                return ScaleValueState.NotMeasured;
            }

            var maxFailed = tolerance.MaxFailed;
            var minFailed = tolerance.MinFailed;
            var maxWarning = tolerance.MaxWarning;
            var minWarning = tolerance.MinWarning;

            // IsFloatNull marks limits that count as unset, and they are turned into null so those
            // bounds are ignored.
            if (NumberRange.IsFloatNull(minFailed))
            { minFailed = null; }

            if (NumberRange.IsFloatNull(maxFailed))
            { maxFailed = null; }

            if (NumberRange.IsFloatNull(maxWarning))
            { maxWarning = null; }

            if (NumberRange.IsFloatNull(minWarning))
            { minWarning = null; }

            // scaleAbs holds the signed value for every scale except dE, whose magnitude is taken
            // just below.
            var scaleAbs = scaleValue.Value;

            if (scale.Value == ScaleMeasureValue.DeltaE)
            {
                // dE is compared by magnitude against the maximum limits only.
                scaleAbs = System.Math.Abs(scaleAbs);
                // For example, a dE of -2.5 is compared as 2.5, so it fails against a failed
                // maximum of 2.0.
                if (maxFailed != null && scaleAbs > maxFailed)
                {
                    return ScaleValueState.UnexpectedMeasureResult;
                }

                if (maxWarning != null && scaleAbs > maxWarning)
                {
                    return ScaleValueState.Warning;
                }

                return ScaleValueState.Pass;
            }

            if (maxFailed != null && scaleAbs > maxFailed)
            {
                // Signed deltas report their direction. Above the band, a means too red and b
                // means too yellow; below it, a means too green and b means too blue. L, C and h
                // report only out of tolerance.
                if (scale.Value == ScaleMeasureValue.DeltaA)
                {
                    return ScaleValueState.TooRed;
                }

                if (scale.Value == ScaleMeasureValue.DeltaB)
                {
                    return ScaleValueState.TooYellow;
                }

                if (scale.Value == ScaleMeasureValue.DeltaC || scale.Value == ScaleMeasureValue.DeltaH || scale.Value == ScaleMeasureValue.DeltaL)
                {
                    return ScaleValueState.OutOfTolerance;
                }
                // Scales without a direction mapping, such as xyY/XYZ deltas, fall back to
                // NotMeasured when a limit is exceeded.
                return ScaleValueState.NotMeasured;
            }

            // For example, with a band of -1.0 to 1.0, a da of -1.3 gives TooGreen and a db of
            // -1.3 gives TooBlue. Failed limits are checked before warning limits, so a failing
            // value never reports a warning.
            if (minFailed != null && scaleAbs < minFailed)
            {
                if (scale.Value == ScaleMeasureValue.DeltaA)
                {
                    return ScaleValueState.TooGreen;
                }

                if (scale.Value == ScaleMeasureValue.DeltaB)
                {
                    return ScaleValueState.TooBlue;
                }

                if (scale.Value == ScaleMeasureValue.DeltaC || scale.Value == ScaleMeasureValue.DeltaH || scale.Value == ScaleMeasureValue.DeltaL)
                {
                    return ScaleValueState.OutOfTolerance;
                }

                return ScaleValueState.NotMeasured;
            }

            // Warning limits are checked only after both failed limits have passed, and they map
            // to the Warning forms of the same states.
            if (maxWarning != null && scaleAbs > maxWarning)
            {
                if (scale.Value == ScaleMeasureValue.DeltaA)
                {
                    return ScaleValueState.WarningTooRed;
                }

                if (scale.Value == ScaleMeasureValue.DeltaB)
                {
                    return ScaleValueState.WarningTooYellow;
                }

                if (scale.Value == ScaleMeasureValue.DeltaC || scale.Value == ScaleMeasureValue.DeltaH || scale.Value == ScaleMeasureValue.DeltaL)
                {
                    return ScaleValueState.WarningOutOfTolerance;
                }

                return ScaleValueState.NotMeasured;
            }

            if (minWarning != null && scaleAbs < minWarning)
            {
                if (scale.Value == ScaleMeasureValue.DeltaA)
                {
                    return ScaleValueState.WarningTooGreen;
                }

                if (scale.Value == ScaleMeasureValue.DeltaB)
                {
                    return ScaleValueState.WarningTooBlue;
                }

                if (scale.Value == ScaleMeasureValue.DeltaC || scale.Value == ScaleMeasureValue.DeltaH || scale.Value == ScaleMeasureValue.DeltaL)
                {
                    return ScaleValueState.WarningOutOfTolerance;
                }

                return ScaleValueState.NotMeasured;
            }

            // Reached when the value lies within every bound that is set, or when no bound is set.
            return ScaleValueState.Pass;
        }

        /// <summary>
        /// Every value that GetColor and GetDifferenceInternal compute from a calculation passes
        /// through here.
        /// </summary>
        private float CalcValue(DeviceScaleParameter scale, TSpectroGuideCalc? mathP)
        {
            var value = CalcValueInternal(scale, mathP);
            // Infinite results, for example from a division by a zero reference, are stored as
            // NaN.
            if (float.IsInfinity(value))
            {
                value = float.NaN;
            }

            return value;
        }

        /// <summary>
        /// Picks the field of one calculation result that matches the scale's value and measure
        /// method. The method only chooses among variants of the same quantity.
        /// </summary>
        private float CalcValueInternal(DeviceScaleParameter scale, TSpectroGuideCalc? mathP)
        {
            // A missing calculation, meaning its geometry was not calculated, produces NaN rather
            // than an error.
            if (mathP == null)
            {
                return float.NaN;
            }

            var p = mathP.Value;

            switch (scale.Value)
            {
                case ScaleMeasureValue.DeltaL:
                {
                    // dE99 and dE99o read the 99 deltas, dEh reads the dLab_h deltas, and every
                    // other method reads the plain deltas.
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99:
                        case SolidColorMeasureMethod.dE99o:
                            return p.dLab_99.dL;
                        case SolidColorMeasureMethod.dEh:
                            return p.dLab_h.dL;
                        default:
                            return p.dLab.dL;
                    }
                }
                case ScaleMeasureValue.DeltaA:
                {
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99:
                        case SolidColorMeasureMethod.dE99o:
                            return p.dLab_99.da;
                        case SolidColorMeasureMethod.dEh:
                            return p.dLab_h.da;
                        default:
                            return p.dLab.da;
                    }
                }
                case ScaleMeasureValue.DeltaB:
                {
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99:
                        case SolidColorMeasureMethod.dE99o:
                            return p.dLab_99.db;
                        case SolidColorMeasureMethod.dEh:
                            return p.dLab_h.db;
                        default:
                            return p.dLab.db;
                    }
                }
                // C and h have no dEh variant, so dEh falls back to the plain dLCH deltas.
                case ScaleMeasureValue.DeltaC:
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99:
                        case SolidColorMeasureMethod.dE99o:
                            return p.dLCH_99.dC;
                        default:
                            return p.dLCH.dC;
                    }
                case ScaleMeasureValue.DeltaH:
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99:
                        case SolidColorMeasureMethod.dE99o:
                            return p.dLCH_99.dH;
                        default:
                            return p.dLCH.dH;
                    }
                case ScaleMeasureValue.DeltaE:
                {
                    switch (scale.SolidColorMethod)
                    {
                        // dE*a uses the plain dE*ab value.
                        case SolidColorMeasureMethod.dEStar:
                            return p.dE;
                        case SolidColorMeasureMethod.de94:
                            return p.dE_94;
                        case SolidColorMeasureMethod.dE99:
                        case SolidColorMeasureMethod.dE99o:
                            return p.dE_99;
                        case SolidColorMeasureMethod.dE2000:
                            return p.dE_00;
                        case SolidColorMeasureMethod.deCMC:
                            return p.dE_cmc;
                        case SolidColorMeasureMethod.dEh:
                            return p.dE_h;
                        case SolidColorMeasureMethod.dE_starA:
                            return p.dE;
                        // A method not listed above, such as Tristimulus, throws for a dE scale.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // Absolute Lab values have variants only for dE99o and dEh. dE99 reads the plain
                // Lab values, unlike the dE99 deltas above.
                case ScaleMeasureValue.Lab_L:
                {
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99o:
                            return p.Lab_99o.L;
                        case SolidColorMeasureMethod.dEh:
                            return p.Lab_h.L;
                        default:
                            return p.Lab.L;
                    }
                }
                case ScaleMeasureValue.Lab_a:
                {
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99o:
                            return p.Lab_99o.a;
                        case SolidColorMeasureMethod.dEh:
                            return p.Lab_h.a;
                        default:
                            return p.Lab.a;
                    }
                }
                case ScaleMeasureValue.Lab_b:
                {
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99o:
                            return p.Lab_99o.b;
                        case SolidColorMeasureMethod.dEh:
                            return p.Lab_h.b;
                        default:
                            return p.Lab.b;
                    }
                }
                // Absolute LCh values have only a dE99o variant.
                case ScaleMeasureValue.LCh_C:
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99o:
                            return p.LCh_99o.C;
                        default:
                            return p.LCh.C;
                    }
                case ScaleMeasureValue.LCh_H:
                    switch (scale.SolidColorMethod)
                    {
                        case SolidColorMeasureMethod.dE99o:
                            return p.LCh_99o.h;
                        default:
                            return p.LCh.h;
                    }
                // Tinting-strength scales are told apart by their index, which is looked up in the
                // registered global dictionary.
                case ScaleMeasureValue.TintingStrength:
                    SpectroGuideIndex? index = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetSpectroGuideIndexForParameter(scale);
                    if (index != null)
                    {
                        switch (index)
                        {
                            case SpectroGuideIndex.WIE313_73:
                                return p.WI_E313_73;

                            case SpectroGuideIndex.WICIE_E313:
                                return p.WI_CIE_E313_96;

                            case SpectroGuideIndex.YIE313_73:
                                return p.YI_E313_73;

                            case SpectroGuideIndex.WIBerger:
                                return p.WI_Berger;

                            case SpectroGuideIndex.YICIE_E313:
                                return p.YI_CIE_E313_96;

                            case SpectroGuideIndex.YID1925:
                                return p.YI_D1925;

                            case SpectroGuideIndex.GS:
                                return p.GS;

                            case SpectroGuideIndex.SSR:
                                return p.SSR;

                            case SpectroGuideIndex.My:
                                return p.My;

                            case SpectroGuideIndex.Mc:
                                return p.Mc;

                            case SpectroGuideIndex.dM:
                                return p.dM;

                            case SpectroGuideIndex.MI_Ill_Obs:
                                return p.MI;

                            case SpectroGuideIndex.Opacity:
                                return p.Opacity;

                            // These strength indices are filled in by
                            // CalculateTintingStrengthValues, so this path returns NaN for them.
                            case SpectroGuideIndex.APPTS:
                                return float.NaN;

                            case SpectroGuideIndex.TSMax:
                                return float.NaN;

                            case SpectroGuideIndex.TS:
                                return float.NaN;
                        }
                    }

                    // A null or unlisted index also gives NaN.
                    return float.NaN;

                // XYZ and Yxy values, absolute and delta, have no method variants.
                case ScaleMeasureValue.XYZ_X:
                    return p.XYZ.X;
                case ScaleMeasureValue.XYZ_Y:
                    return p.XYZ.Y;
                case ScaleMeasureValue.XYZ_Z:
                    return p.XYZ.Z;
                case ScaleMeasureValue.Yxy_x:
                    return p.Yxy.x;
                case ScaleMeasureValue.Yxy_y:
                    return p.Yxy.y;

                case ScaleMeasureValue.DeltaXYZ_X:
                    return p.dXYZ.dX;
                case ScaleMeasureValue.DeltaXYZ_Y:
                    return p.dXYZ.dY;
                case ScaleMeasureValue.DeltaXYZ_Z:
                    return p.dXYZ.dZ;
                case ScaleMeasureValue.DeltaYxy_x:
                    return p.dYxy.dx;
                case ScaleMeasureValue.DeltaYxy_y:
                    return p.dYxy.dy;

                case ScaleMeasureValue.Gloss60:
                    // difference is created externaly
                    return float.NaN;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds a new sample measurement from value's spectra and calculates its colour and delta
        /// values with diffZone as the reference. All three arguments are required.
        /// </summary>
        public MeasureValue GetPanelMatch(StandardFascade standardFascade, MeasureValue value, MeasureValue diffZone, DeviceFamily deviceFamily, bool? doWeighted = null)
        {
            if (standardFascade == null)
            {
                throw new ArgumentNullException("standardFascade");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (diffZone == null)
            {
                throw new ArgumentNullException("diffZone");
            }

            // The panel match is a new sample that keeps the first measurement's spectra and
            // device data. Its values are recomputed against diffZone, which acts as the
            // reference.
            var res = new MeasureValue(Guid.NewGuid());
            res.Name = value.Name + " - " + diffZone.Name;
            res.AddSourceGuid(value.Guid);
            res.AddSourceGuid(diffZone.Guid);
            res.CatalogNumber = value.CatalogNumber;
            res.SerialNumber = value.SerialNumber;
            // The timestamp is the local time at which the panel match is created, not the time of
            // either source measurement.
            res.TimestampWithOffset = DateTime.Now;
            res.Type = MeasureValueType.Sample;
            // Only the spectra are taken over. The scale values and slots of value are not, so
            // every value of the result is computed from the spectra.
            res.Items.AddRange(value.Items.OfType<Spectrum>().Select(s => new Spectrum(s)));

            // All illuminant slots and gloss are calculated here.
            CalculateSolidColorValues(standardFascade, res, diffZone, doWeighted, deviceFamily, false, false, false, false);

            return res;
        }

        /// <summary>
        /// Updates only the gloss difference and the delta values of a measurement, and leaves the
        /// absolute slot values in place. Slots 2 and 3 are processed only when enabled. With a
        /// null reference, nothing new is computed, but old deltas are still cleared when
        /// clearOldDeltas is set.
        /// </summary>
        public void RecalculateDeltaValues(StandardFascade standard, MeasureValue measurement, MeasureValue reference, DeviceFamily deviceFamily, bool? doWeighted, bool skipIllObs1, bool skipIllObs2, bool skipIllObs3, bool clearOldDeltas, bool skipGloss)
        {
            var solidColorSettings = standard.GetSolidColorSettings(deviceFamily);

            if (reference != null && !skipGloss)
            {
                // The measurement is passed as the zone, so dGloss is its gloss minus the
                // reference's gloss.
                _ = measurement.ReplaceScaleValue(GetGlossDifference(reference, measurement));
            }

            if (!skipIllObs1)
            {
                RecalculateDeltaValuesForIllObs(standard, measurement, reference, deviceFamily, doWeighted, clearOldDeltas, 1);
            }

            if (!skipIllObs2 && solidColorSettings.IllObs2.HasValue && solidColorSettings.IllObs2.Value != null && solidColorSettings.IllObs2.Value != IllObsEnum.Off)
            {
                RecalculateDeltaValuesForIllObs(standard, measurement, reference, deviceFamily, doWeighted, clearOldDeltas, 2);
            }

            if (!skipIllObs3 && solidColorSettings.IllObs3.HasValue && solidColorSettings.IllObs3.Value != null && solidColorSettings.IllObs3.Value != IllObsEnum.Off)
            {
                RecalculateDeltaValuesForIllObs(standard, measurement, reference, deviceFamily, doWeighted, clearOldDeltas, 3);
            }
            
        }

        /// <summary>
        /// Recomputes the deltas of one slot and attaches the slot to the measurement again.
        /// </summary>
        private void RecalculateDeltaValuesForIllObs(
            StandardFascade standard,
            MeasureValue measurement,
            MeasureValue reference,
            DeviceFamily deviceFamily,
            bool? doWeighted,
            bool clearOldDeltas,
            int illObsId)
        {
            // A missing slot is created with the measurement's Guid and added back below.
            var illObsMeasurement = measurement.GetMeasureValueForIllObs(illObsId) ?? new MeasureValue(measurement.Guid);

            // When old deltas are cleared, every scale that needs a reference is removed first.
            // Otherwise deltas that are no longer produced would survive.
            if (clearOldDeltas)
            {
                RemoveDeltaValues(illObsMeasurement);
            }

            if (reference != null)
            {
                // Passing reference as template and measurement as zone makes each delta the
                // measurement's value minus the reference's value. GetDifference reads the
                // measurement's existing slot, so the absolute values stored there must be
                // current.
                foreach (var scaleValue in GetDifference(standard, reference, measurement, deviceFamily, doWeighted: doWeighted, useIllObsNumber: illObsId))
                {
                    _ = illObsMeasurement.ReplaceScaleValue(scaleValue);
                }
            }

            measurement.AddMeasureValue(illObsMeasurement, illObsId);
        }


        /// <summary>
        /// Removes every scale whose dictionary entry needs a reference; scales unknown to the
        /// dictionary are kept. The ids are collected into a list first, so nothing is removed
        /// while the query is still enumerating the scale values.
        /// </summary>
        private void RemoveDeltaValues(MeasureValue illObsMeasurement)
        {
            foreach (var id in illObsMeasurement.GetScaleValues()
                .Where(s => PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary.GetDeviceScale(s.Id.GetValueOrDefault())?.NeedsReference ?? false).ToList())
            {
                illObsMeasurement.RemoveScaleValue(id.Id.Value);
            }
        }

        /// <summary>
        /// Single-measurement form of the list overload below.
        /// </summary>
        public void CalculateTintingStrengthValues(StandardFascade standard, MeasureValue measurement,
            MeasureValue reference)
        {
            CalculateTintingStrengthValues(standard,
                new List<MeasureValue>() { measurement },
                reference);
        }

        /// <summary>
        /// Writes the TS, TSMax and APPTS ratios of each measurement against the reference into
        /// IllObs1, for every tinting-strength setting and every geometry of the standard. Without
        /// a reference, nothing is written and earlier values remain.
        /// </summary>
        public void CalculateTintingStrengthValues(StandardFascade standard, List<MeasureValue> measurements, MeasureValue reference)
        {
            if (reference == null)
            {
                return;
            }
            var physicalDict = PhysicalDeviceDictionaryRegistration.PhysicalDeviceDictionary;
            // 45/0 standards are only evaluated on the Dir45To0 geometry; all other standards use
            // both Spin and Spex.
            var angleList = standard.SpectroGuideSettings.Is45To0Standard.Value
                ? new List<ScaleAngle> { ScaleAngle.Dir45To0Base }
                : new List<ScaleAngle> { ScaleAngle.SpinBase, ScaleAngle.SpexBase };

            // The switch ignores any settings type other than the three handled below.
            foreach (var setting in standard.SpectroGuideSettings.ScaleSettings.OfType<SpectroGuideTintingStrengthScaleSettings>())
            {
                foreach (var angle in angleList)
                {
                    switch (setting)
                    {
                        case SpectroGuideScaleTSSettings s:
                            {
                                // Single requires exactly one absolute scale per angle and index;
                                // it throws if there are none or several. Results are written to
                                // IllObs1 only, which must exist.
                                var p = physicalDict.GetAllDeviceScales().Single(s => s.Angle == angle && !s.NeedsReference && physicalDict.GetSpectroGuideIndexForParameter(s) == SpectroGuideIndex.TS);
                                foreach (var m in measurements)
                                {
                                    // The wavelength in nm comes from the TS setting and must be
                                    // set, because Value is read without a check.
                                    var ts = GetWavescanTS(standard.SpectroGuideSettings, m, reference, s.Wavelength.Value, angle);
                                    // A missing spectrum is stored as NaN, so an earlier value is
                                    // overwritten.
                                    float value = ts.GetValueOrDefault(float.NaN);
                                    m.GetMeasureValueForIllObs(1).ReplaceScaleValue(new ScaleValue(p.Id, value));
                                }

                                break;
                            }
                        case SpectroGuideScaleTSMaxSettings:
                            {
                                // The same lookup and write pattern for TSMax, which uses the peak
                                // of the standard's K/S curve.
                                var p = physicalDict.GetAllDeviceScales().Single(s => s.Angle == angle && !s.NeedsReference && physicalDict.GetSpectroGuideIndexForParameter(s) == SpectroGuideIndex.TSMax);
                                foreach (var m in measurements)
                                {
                                    var ts = GetMaxTS(standard.SpectroGuideSettings, m, reference, angle);
                                    float value = ts.GetValueOrDefault(float.NaN);
                                    m.GetMeasureValueForIllObs(1).ReplaceScaleValue(new ScaleValue(p.Id, value));
                                }

                                break;
                            }
                        case SpectroGuideScaleAPPTSSettings:
                            {
                                // The same pattern for APPTS, which uses the K/S sums over the
                                // whole spectrum.
                                var p = physicalDict.GetAllDeviceScales().Single(s => s.Angle == angle && !s.NeedsReference && physicalDict.GetSpectroGuideIndexForParameter(s) == SpectroGuideIndex.APPTS);
                                foreach (var m in measurements)
                                {
                                    var ts = GetATS(standard.SpectroGuideSettings, m, reference, angle);
                                    float value = ts.GetValueOrDefault(float.NaN);
                                    m.GetMeasureValueForIllObs(1).ReplaceScaleValue(new ScaleValue(p.Id, value));
                                }

                                break;
                            }
                    }
                }
            }
        }


        /// <summary>
        /// 	Ermittelt die WavescanTS.
        /// </summary>
        /// <param name = "spectroGuideSettings">Einstelingen für den ILL OBs.</param>
        /// <param name = "spectroZone">Zone</param>
        /// <param name = "spectroStandard">Standard</param>
        /// <param name = "wavescanLengthTs">WELLENBEREICH IN NM.</param>
        /// <param name = "geometry">GEOMETRIE.</param>
        internal static float? GetWavescanTS(SpectroGuideSettings spectroGuideSettings, MeasureValue spectroZone,
                                                    MeasureValue spectroStandard, int wavescanLengthTs, ScaleAngle geometry)
        {
            // Maps a wavelength in nm to a spectrum index at 10 nm steps starting at 400 nm. For
            // example, 550 nm gives (550 - 400) / 10 = 15. Integer division drops any remainder,
            // so 555 nm also gives 15, and a wavelength below 400 gives a negative index that
            // throws when the values are read.
            var wavelength = (wavescanLengthTs - 400) / 10;
            // Zone and standard both use the IllObs1 spectrum id of the geometry.
            var refSpectrumId = NumberRange.GetSpectroGuideSpectrumId(spectroGuideSettings.IllObs1.Value, geometry).Id;
            var zoneSpectrum = spectroZone.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(spectroGuideSettings.IllObs1.Value, geometry).Id);
            var stdSpectrum = spectroStandard.GetSpectrum(refSpectrumId);

            if (zoneSpectrum == null || stdSpectrum == null)
            {
                return null;
            }

            // The single index must exist in both the zone and standard spectra; a shorter
            // spectrum throws here.
            float zone = (zoneSpectrum.GetValues())[wavelength];
            float standard = (stdSpectrum.GetValues())[wavelength];

            var ksZ = BYKmacMath.Instance.CalculateKS(zone);
            var ksS = BYKmacMath.Instance.CalculateKS(standard);

            // Returns the zone's K/S divided by the standard's K/S as a percentage. For example, a
            // zone K/S of 0.6 against a standard K/S of 0.5 gives 120. A standard K/S of zero
            // divides by zero and yields infinity or NaN rather than null.
            return ((float)(ksZ / ksS * 100));
        }

        /// <summary>
        /// 	Ermittelt die APPTS.
        /// </summary>
        /// <param name = "spectroGuideSettings">Einstelingen für den ILL OB.</param>
        /// <param name = "spectroZone">Zone</param>
        /// <param name = "spectroStandard">Standard</param>
        /// <param name = "geometry">GEOMETRIE.</param>
        internal static float? GetATS(SpectroGuideSettings spectroGuideSettings, MeasureValue spectroZone,
                                                 MeasureValue spectroStandard, ScaleAngle geometry)
        {
            if (spectroStandard == null)
            {
                return null;
            }

            // The IllObs1 spectrum id of the given geometry is used for both zone and standard.
            var refSpectrumId = NumberRange.GetSpectroGuideSpectrumId(spectroGuideSettings.IllObs1.Value, geometry).Id;
            var zoneSpectrum = spectroZone.GetSpectrum(refSpectrumId);
            var stdSpectrum = spectroStandard.GetSpectrum(refSpectrumId);
            if (zoneSpectrum == null || stdSpectrum == null)
            {
                return null;
            }

            // Sums K/S over the whole spectrum. The zone spectrum uses the same spectrum id as the
            // reference spectrum.
            var ksZonSum = zoneSpectrum.GetValues().Select(s => BYKmacMath.Instance.CalculateKS(s)).Sum();
            var ksstdSum = stdSpectrum.GetValues().Select(s => BYKmacMath.Instance.CalculateKS(s)).Sum();

            // Both K/S sums cover every wavelength in each spectrum, so the two spectra must have
            // the same length and grid for the ratio to be meaningful. For example, sums of 33 and
            // 30 give 110.
            return ((float)(100 * (ksZonSum) / ksstdSum));
        }

        /// <summary>
        /// 	Ermittelt die MaxTS.
        /// </summary>
        /// <param name = "spectroGuideSettings">Einstelingen für den ILL OB.</param>
        /// <param name = "spectroZone">Zone</param>
        /// <param name = "spectroStandard">Standard</param>
        /// <param name = "geometry">GEOMETRIE.</param>
        internal static float? GetMaxTS(SpectroGuideSettings spectroGuideSettings, MeasureValue spectroZone,
                                                 MeasureValue spectroStandard, ScaleAngle geometry)
        {
            if (spectroStandard == null)
            {
                return null;
            }

            var refSpectrumId = NumberRange.GetSpectroGuideSpectrumId(spectroGuideSettings.IllObs1.Value, geometry).Id;
            var zoneSpectrum = spectroZone.GetSpectrum(refSpectrumId);
            var stdSpectrum = spectroStandard.GetSpectrum(refSpectrumId);

            if (stdSpectrum == null || zoneSpectrum == null)
            {
                return null;
            }

            // Finds the wavelength where the standard's K/S is largest, then compares the zone at
            // that same index. The comparison uses exact equality against values recomputed from
            // the same spectrum, so the first occurrence of the maximum wins.
            double maxStdKs = stdSpectrum.GetValues().Select(m => BYKmacMath.Instance.CalculateKS(m)).Max();
            // -1 marks that no value has matched the maximum yet.
            var maxStdKsIndex = -1;

            var index = 0;

            foreach (var x in stdSpectrum.GetValues().Select(m => BYKmacMath.Instance.CalculateKS(m)))
            {
                if (maxStdKs == x)
                {
                    maxStdKsIndex = index;

                    break;
                }

                index++;
            }

            // If the maximum is NaN, the equality test never holds, so the index stays -1 and the
            // result is null.
            if (maxStdKsIndex < 0)
            {
                return null;
            }

            // The zone spectrum is read at the standard's index, so it must be at least that long.
            var zoneValue = zoneSpectrum.GetValues()[maxStdKsIndex];
            // The result is the zone's K/S at the standard's peak as a percentage of that peak.
            // For example, a zone K/S of 1.8 against a peak of 2.0 gives 90.
            return ((float)(BYKmacMath.Instance.CalculateKS(zoneValue) / maxStdKs * 100));
        }


        /// <summary>
        /// Takes the reference from the settings and runs the full calculation with no sample list.
        /// doWeighted is passed on as a definite true or false, so the null case of
        /// GetDifferenceInternal, which keeps both kinds of scale, cannot be reached from this
        /// overload.
        /// </summary>
        public static void CalculateSolidColorValues(StandardFascade standard, MeasureValue measurement, DeviceFamily deviceFamily, bool doWeighted,
            bool skipIllObs1, bool skipIllObs2, bool skipIllObs3, bool skipGloss)
        {
            // The reference comes from the default tolerance group. It may be null, in which case
            // only absolute values are calculated.
            var reference = standard.GetSolidColorSettings(deviceFamily).ValueSettings?.DefaultToleranceGroup.GetSingleOrTrafoSource();
            CalculateSolidColorValuesWithSamples(standard, measurement, reference, doWeighted, deviceFamily, skipIllObs1, skipIllObs2, skipIllObs3, skipGloss, null);
        }

        /// <summary>
        /// The same as the overload above, but the sample measurements supply MaxValue, MinValue
        /// and StdDev for each result.
        /// </summary>
        public static void CalculateSolidColorValuesWithSamples(StandardFascade standard, MeasureValue measurement,
            DeviceFamily deviceFamily, bool doWeighted, bool skipIllObs1, bool skipIllObs2, bool skipIllObs3, bool skipGloss,
            IList<MeasureValue> measurementsForSample)
        {
            var reference = standard.GetSolidColorSettings(deviceFamily).ValueSettings?.DefaultToleranceGroup.GetSingleOrTrafoSource();
            CalculateSolidColorValuesWithSamples(standard, measurement, reference, doWeighted, deviceFamily, skipIllObs1, skipIllObs2, skipIllObs3, skipGloss,
                measurementsForSample);
        }

        /// <summary>
        /// An overload with an explicit reference, which may be null, and no samples.
        /// </summary>
        public static void CalculateSolidColorValues(StandardFascade standard, MeasureValue measurement, MeasureValue reference,
            bool? doWeighted, DeviceFamily deviceFamily, bool skipIllObs1, bool skipIllObs2, bool skipIllObs3, bool skipGloss)
        {
            CalculateSolidColorValuesWithSamples(standard, measurement, reference, doWeighted, deviceFamily, skipIllObs1, skipIllObs2, skipIllObs3, skipGloss, null);
        }

        /// <summary>
        /// Core routine: the gloss difference first, then slot 1 unless skipped, then slots 2 and 3
        /// only when enabled. CalculateSolidColorValuesForIllObs rebuilds each processed slot from
        /// the spectra.
        /// </summary>
        public static void CalculateSolidColorValuesWithSamples(StandardFascade standard, MeasureValue measurement,
            MeasureValue reference, bool? doWeighted, DeviceFamily deviceFamily, bool skipIllObs1, bool skipIllObs2, bool skipIllObs3, bool skipGloss,
            IList<MeasureValue> measurementsForSample)
        {
            // Gloss is stored on the top-level measurement, not in an illuminant slot.
            if (reference != null && !skipGloss)
            {
                _ = measurement.ReplaceScaleValue(Instance.GetGlossDifference(reference, measurement));
            }

            if (!skipIllObs1)
            {
                CalculateSolidColorValuesForIllObs(standard, measurement, reference, doWeighted, deviceFamily, 1, measurementsForSample);
            }

            if (!skipIllObs2 && standard.GetSolidColorSettings(deviceFamily).IllObs2.HasValue && standard.GetSolidColorSettings(deviceFamily).IllObs2.Value != null && standard.GetSolidColorSettings(deviceFamily).IllObs2.Value != IllObsEnum.Off)
            {
                CalculateSolidColorValuesForIllObs(standard, measurement, reference, doWeighted, deviceFamily, 2, measurementsForSample);
            }

            if (!skipIllObs3 && standard.GetSolidColorSettings(deviceFamily).IllObs3.HasValue && standard.GetSolidColorSettings(deviceFamily).IllObs3.Value != null && standard.GetSolidColorSettings(deviceFamily).IllObs3.Value != IllObsEnum.Off)
            {
                CalculateSolidColorValuesForIllObs(standard, measurement, reference, doWeighted, deviceFamily, 3, measurementsForSample);
            }
        }

        /// <summary>
        /// Rebuilds one slot. The absolute values from GetColor, with the sample spread, are
        /// attached first; then the deltas against the reference are added and the slot is attached
        /// again.
        /// </summary>
        private static void CalculateSolidColorValuesForIllObs(
            StandardFascade standard, 
            MeasureValue measurement,
            MeasureValue reference,
            bool? doWeighted,
            DeviceFamily deviceFamily,
            int illObsNumber,
            IList<MeasureValue> measurementsForSample)
        {

            // The slot is rebuilt from scratch, so values from an earlier calculation are
            // discarded.
            MeasureValue illObsMeasurement = new MeasureValue(measurement.Guid);

            // GetColor throws for a slot that is not configured; for slots 2 and 3 the caller
            // checks this before calling.
            foreach (var scaleValue in Instance.GetColor(standard.GetSolidColorSettings(deviceFamily), measurement, illObsNumber))
            {
                if (measurementsForSample != null)
                {
                    foreach (var s in measurementsForSample)
                    {
                        // Samples that lack this slot get an empty one, so the lookup below never
                        // hits null. A missing value counts as NaN.
                        if (s.GetMeasureValueForIllObs(illObsNumber) == null)
                        {
                            s.AddMeasureValue(new MeasureValue(), illObsNumber);
                        }
                    }

                    // Each sample contributes its value for the same scale id and slot. For
                    // example, samples of 80.1, 80.5 and 79.9 give MaxValue 80.5 and MinValue
                    // 79.9, while the value itself comes from measurement's own spectra.
                    List<float> samples = measurementsForSample
                        .Select(s => s.GetMeasureValueForIllObs(illObsNumber)
                            .GetScaleValue(scaleValue.Id.Value)?.Value ?? float.NaN).ToList();

                    if (samples.Any())
                    {
                        scaleValue.MaxValue = samples.Max();
                        scaleValue.MinValue = samples.Min();
                    }

                    // A standard deviation is only computed for more than one sample.
                    if (measurementsForSample.Count > 1)
                    {
                        scaleValue.StdDev = samples.StdDev();
                    }
                }

                _ = illObsMeasurement.ReplaceScaleValue(scaleValue);
            }

            // The slot is attached before the differences are computed, because GetDifference
            // reads absolute values from the measurement's slot. It is attached again afterwards
            // with the deltas added.
            measurement.AddMeasureValue(illObsMeasurement, illObsNumber);

            if (reference != null)
            {
                // The deltas are measurement minus reference, and they are merged into the same
                // slot object that is already attached.
                foreach (var scaleValue in Instance.GetDifference(standard, reference, measurement, deviceFamily, doWeighted: doWeighted, useIllObsNumber: illObsNumber))
                {
                    if (measurementsForSample != null)
                    {
                        // The spread of each delta uses the delta values stored on each sample's
                        // slot; a sample without that value contributes NaN.
                        var samples = measurementsForSample.Select(s => s.GetMeasureValueForIllObs(illObsNumber)
                                .GetScaleValue(scaleValue.Id.Value)?.Value ?? float.NaN)
                            .ToList();

                        scaleValue.MaxValue = samples.Max();
                        scaleValue.MinValue = samples.Min();

                        if (measurementsForSample.Count > 1)
                        {
                            scaleValue.StdDev = samples.StdDev();
                        }
                    }

                    _ = illObsMeasurement.ReplaceScaleValue(scaleValue);
                }
            }

            measurement.AddMeasureValue(illObsMeasurement, illObsNumber);
        }

        /// <summary>
        /// Picks the geometries from the zero-angle spectra present in the measurement, and
        /// calculates without a reference.
        /// </summary>
        private Calculator GetMaths(MeasureValue measurement, UserTypeValue illObs1, UserTypeValue illObs, SolidColorMathKSFactors factors, DeviceFamily deviceFamily)
        {
            // A geometry is calculated only when the measurement contains that geometry's
            // zero-angle spectrum.
            bool calcSpin = measurement.GetSpectrum(NumberRange.Id_SpectroGuideSpectrumSpinZero.Id) != null;
            bool calcSpex = measurement.GetSpectrum(NumberRange.Id_SpectroGuideSpectrumSpexZero.Id) != null;
            bool calcDir45To0 = measurement.GetSpectrum(NumberRange.Id_SpectroGuideSpectrumDir45To0Zero.Id) != null;

            return GetMaths(measurement, illObs1, illObs, calcSpin, calcSpex, calcDir45To0, factors, deviceFamily);
        }

        private Calculator GetMathsForSFactor(MeasureValue measurement, UserTypeValue illObs, SolidColorMathKSFactors factors, DeviceFamily deviceFamily)
        {
            bool calcSpin = measurement.GetSpectrum(NumberRange.Id_SpectroGuideSpectrumSpinZero.Id) != null;
            bool calcSpex = measurement.GetSpectrum(NumberRange.Id_SpectroGuideSpectrumSpexZero.Id) != null;
            bool calcDir45To0 = measurement.GetSpectrum(NumberRange.Id_SpectroGuideSpectrumDir45To0Zero.Id) != null;

            // The measurement is also passed as its own reference, so only the s-factors are
            // meaningful here, not the differences.
            return GetMaths(measurement, illObs, illObs, calcSpin, calcSpex, calcDir45To0, factors, deviceFamily, measurement);
        }


        /// <summary>
        /// Runs SpectroGuideWrapper.Calc three times for each selected geometry. The base and zero
        /// angles each compare the measurement with the optional reference, and fl compares zero
        /// against base within the same measurement. The arguments are the IllObs1 and chosen-slot
        /// spectra of the measurement, then those of the reference, then the k factors and the
        /// geometry's s-factors.
        /// </summary>
        private Calculator GetMaths(MeasureValue measurement, UserTypeValue illObs1, UserTypeValue illObs, bool calcSpin, bool calcSpex, bool calcDir45To0, SolidColorMathKSFactors factors, DeviceFamily deviceFamily, MeasureValue reference = null)
        {
            AngleCalculator spinCalculator = null;
            AngleCalculator spexCalculator = null;
            AngleCalculator dir45To0Calculator = null;

            if (calcSpin)
            {
                // The Spin base calculation, from which GetColor reads absolute values,
                // GetSFactors reads s-factors and, with a reference, GetDifferenceInternal reads
                // deltas.
                var calcSpinSfactor = SpectroGuideWrapper.Calc(
                    illObs1,
                    illObs,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.SpinBase).Id),
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.SpinBase).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.SpinBase).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.SpinBase).Id),
                    factors.kL, factors.kC, factors.kh,
                    factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                );

                // The zero-angle calculation uses the Spin0 spectra with the same factors as the
                // base calculation.
                var calSpinZero = SpectroGuideWrapper.Calc(
                    illObs1,
                    illObs,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Spin0).Id),
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Spin0).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Spin0).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Spin0).Id),
                    factors.kL, factors.kC, factors.kh,
                    factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                );

                // The fl calculation compares the zero-angle spectrum against the base-angle
                // spectrum of the same measurement, for the chosen slot only.
                var calSpinFl = SpectroGuideWrapper.Calc(
                    illObs1,
                    illObs,
                    null,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Spin0).Id),
                    null,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.SpinBase).Id),
                    factors.kL, factors.kC, factors.kh,
                    factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                );


                spinCalculator = new AngleCalculator(calcSpinSfactor, calSpinZero, calSpinFl);
            }

            if (calcSpex)
            {
                // Spex uses its own s-factors. Spin and Dir45To0 share the Spin45 s-factors.
                var calcSpexSFactor = SpectroGuideWrapper.Calc(
                    illObs1,
                    illObs,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.SpexBase).Id),
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.SpexBase).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.SpexBase).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.SpexBase).Id),
                    factors.kL, factors.kC, factors.kh,
                    factors.sLSpex, factors.sCSpex, factors.shSpex
                );

                var calcSpexZero = SpectroGuideWrapper.Calc(
                    illObs1,
                    illObs,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Spex0).Id),
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Spex0).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Spex0).Id),
                    reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Spex0).Id),
                    factors.kL, factors.kC, factors.kh,
                    factors.sLSpex, factors.sCSpex, factors.shSpex
                );

                var calcSpexFl = SpectroGuideWrapper.Calc(
                    illObs1,
                    illObs,
                    null,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Spex0).Id),
                    null,
                    measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.SpexBase).Id),
                    factors.kL, factors.kC, factors.kh,
                    factors.sLSpex, factors.sCSpex, factors.shSpex
                );
                spexCalculator = new AngleCalculator(calcSpexSFactor, calcSpexZero, calcSpexFl);
            }

            if (calcDir45To0)
            {
                // SpectroGuide devices supply separate base and zero 45/0 spectra, which are read
                // exactly as for Spin.
                if (deviceFamily == DeviceFamily.SpectroGuideFamily)
                {
                    var calcDir45To0SFactor = SpectroGuideWrapper.Calc(
                        illObs1,
                        illObs,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Base).Id),
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Base).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Base).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Base).Id),
                        factors.kL, factors.kC, factors.kh,
                        factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                    );

                    var calcDir45To0Zero = SpectroGuideWrapper.Calc(
                        illObs1,
                        illObs,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Zero).Id),
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Zero).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        factors.kL, factors.kC, factors.kh,
                        factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                    );

                    var calcDir45To0Fl = SpectroGuideWrapper.Calc(
                        illObs1,
                        illObs,
                        null,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        null,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Base).Id),
                        factors.kL, factors.kC, factors.kh,
                        factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                    );


                    dir45To0Calculator = new AngleCalculator(calcDir45To0SFactor, calcDir45To0Zero, calcDir45To0Fl);
                }
                else if (deviceFamily == DeviceFamily.SpectroProfilerFamily)
                {
                    // The profiler has no separate base spectrum, so the zero-angle spectrum is
                    // used for the base, zero and fl calculations. Its fl comparison is therefore
                    // against itself.
                    var calcDir45To0SFactor = SpectroGuideWrapper.Calc(
                        illObs1,
                        illObs,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Zero).Id),
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Zero).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        factors.kL, factors.kC, factors.kh,
                        factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                    );

                    var calcDir45To0Zero = SpectroGuideWrapper.Calc(
                        illObs1,
                        illObs,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Zero).Id),
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs1, ScaleAngle.Dir45To0Zero).Id),
                        reference?.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        factors.kL, factors.kC, factors.kh,
                        factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                    );

                    var calcDir45To0Fl = SpectroGuideWrapper.Calc(
                        illObs1,
                        illObs,
                        null,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        null,
                        measurement.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, ScaleAngle.Dir45To0Zero).Id),
                        factors.kL, factors.kC, factors.kh,
                        factors.sLSpin45, factors.sCSpin45, factors.shSpin45
                    );

                    dir45To0Calculator = new AngleCalculator(calcDir45To0SFactor, calcDir45To0Zero, calcDir45To0Fl);
                }
                else
                {
                    // Only SpectroGuide and SpectroProfiler devices support the 45/0 geometry.
                    throw new ArgumentOutOfRangeException("deviceFamily", "Unsupported Device");
                }
            }

            // Geometries that were not selected stay null. Callers then store NaN for them or skip
            // them.
            return new Calculator(spinCalculator, spexCalculator, dir45To0Calculator);
        }

        /// <summary>
        /// Holds one result set per geometry. A geometry that was not calculated is null.
        /// </summary>
        private class Calculator
        {
            /// <summary>
            /// Null when Spin was not calculated; the same holds for Spex and Dir45To0.
            /// </summary>
            public AngleCalculator Spin { get; }
            public AngleCalculator Spex { get; }
            public AngleCalculator Dir45To0 { get; }

            public Calculator(AngleCalculator spin, AngleCalculator spex, AngleCalculator dir45To0)
            {
                Spin = spin;
                Spex = spex;
                Dir45To0 = dir45To0;
            }
        }

        /// <summary>
        /// Holds the base, zero and fl calculations for one geometry; each may be null.
        /// </summary>
        private class AngleCalculator
        {
            public TSpectroGuideCalc? Calc { get; }
            public TSpectroGuideCalc? CalcZero { get; }

            /// <summary>
            /// The result of comparing the zero-angle spectrum with the base-angle spectrum of the
            /// same measurement.
            /// </summary>
            public TSpectroGuideCalc? CalcFl { get; }


            public AngleCalculator(TSpectroGuideCalc? calc, TSpectroGuideCalc? calcZero, TSpectroGuideCalc? calcFl)
            {
                Calc = calc;
                CalcZero = calcZero;
                CalcFl = calcFl;
            }
        }
    }
}
