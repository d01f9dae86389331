/*
 * Works out which device scales apply to SpectroGuide settings. GetActiveScales gathers candidate
 * scales in two groups: the difference group when differenceScales is null or true, and the
 * absolute group when it is null or false. It appends SpectroGuide delta E scales and a gloss
 * scale to each group, then keeps only the scales that IsScaleActiveForStandard accepts for the
 * settings' tolerance options. The overload for several settings merges their results and removes
 * duplicates.
 */
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.SpectroGuide;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Services
{
    public static class SpectroGuideExtensions
    {
        public static IEnumerable<DeviceScaleParameter> GetActiveScales(this SpectroGuideSettings standard, IPhysicalDeviceDictionary physicalDeviceDictionary, bool? differenceScales = null)
        {
            IEnumerable<DeviceScaleParameter> scales;
            // Assumes the tolerance method value holds a SolidColorMeasureMethod. The
            // null-forgiving unboxing cast throws if it is null or of another type.
            var toleranceMethode = (SolidColorMeasureMethod)standard.ToleranceMethode.Value.EnumValue!;

            // `is not false` matches both true and null, so a null request yields both groups.
            if (differenceScales is not false)
            {
                // The three calls differ only in their last two flags. Concat defers enumeration
                // of their results until the caller iterates.
                scales = SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, toleranceMethode, true, false, false);
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, toleranceMethode, true, true, false));
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, toleranceMethode, true, false, true));
            }
            else
            {
                // An empty start keeps the later Concat calls valid when only absolute scales are
                // wanted.
                scales = new List<DeviceScaleParameter>();
            }

            if (differenceScales is not true)
            {
                var deTolSet = standard.ToleranceSettings.HasDeToleranceSet();
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, toleranceMethode, false, false, false));
                // Materialized with ToList because its H scales may be removed and replaced below.
                var abScales = SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, toleranceMethode, false, true, false).ToList();
                // When no delta E tolerance is set and the method is not Xyz, this method's H
                // scales are swapped for the H scales that the Xyz method returns with the flags
                // true, true, false.
                if (!deTolSet && toleranceMethode != SolidColorMeasureMethod.Xyz)
                {
                    var lchAngles = abScales.Where(s => s.Value == ScaleMeasureValue.H).ToList();
                    if (lchAngles.Any())
                    {
                        foreach (var scale in lchAngles)
                        {
                            abScales.Remove(scale);
                        }

                        abScales.AddRange(
                            SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, SolidColorMeasureMethod.Xyz, true, true, false)
                                .Where(s => s.Value == ScaleMeasureValue.H)
                                .ToList());
                    }
                }

                scales = scales.Concat(abScales);
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, toleranceMethode, false, false, true));
            }

            if (differenceScales is not false)
            {
                scales = scales.Concat(physicalDeviceDictionary
                    .GetAllDeviceScales()
                    .Where(s =>
                    {
                        // Only SpectroGuide delta E scales with a known index qualify. An absolute
                        // index puts a scale in this group, and the rest go to the other group
                        // below.
                        if (s.Value == ScaleMeasureValue.DeSpectroGuide)
                        {
                            var index = physicalDeviceDictionary.GetSpectroGuideIndexForParameter(s);
                            if (index == null)
                            {
                                return false;
                            }

                            return index.Value.IsAbsoluteScale();
                        }

                        return false;
                    }));
                // GetDeviceScale is called right away, unlike the deferred filters.
                scales = scales.Concat(new[] { physicalDeviceDictionary.GetDeviceScale(NumberRange.Id_SpectroGuideDGloss60.Id) });
            }

            if (differenceScales is not true)
            {
                scales = scales.Concat(physicalDeviceDictionary
                    .GetAllDeviceScales()
                    .Where(s =>
                    {
                        if (s.Value == ScaleMeasureValue.DeSpectroGuide)
                        {
                            var index = physicalDeviceDictionary.GetSpectroGuideIndexForParameter(s);
                            if (index == null)
                            {
                                return false;
                            }

                            return !index.Value.IsAbsoluteScale();
                        }

                        return false;
                    }));
                scales = scales.Concat(new[] { physicalDeviceDictionary.GetDeviceScale(NumberRange.Id_SpectroGuideGloss60.Id) });
            }

            // This final filter, like the SpectroGuide lambdas, runs only when the caller
            // enumerates. Duplicates are not removed here.
            return scales
                .Where(s => IsScaleActiveForStandard(s, standard, physicalDeviceDictionary));
        }

        public static IEnumerable<DeviceScaleParameter> GetActiveScales(IEnumerable<SpectroGuideSettings> standards, IPhysicalDeviceDictionary physicalDeviceDictionary, bool? differenceScales = null)
        {
            // Distinct relies on DeviceScaleParameter equality to drop scales that more than one
            // settings object yields.
            return standards.SelectMany(s => s.GetActiveScales(physicalDeviceDictionary, differenceScales)).Distinct();
        }

        public static bool IsScaleActiveForStandard(DeviceScaleParameter deviceScaleParameter, SpectroGuideSettings settings, IPhysicalDeviceDictionary physicalDeviceDictionary)
        {
            // Zero-angle scales are dropped unless the settings explicitly enable delta E without
            // the fluoro limit. Null settings count as not enabled.
            if (settings?.DeWithoutFluoroLimitEnabled?.Value != true && deviceScaleParameter.Angle.IsZeroAngle())
            {
                return false;
            }

            switch (deviceScaleParameter.Value)
            {
                case ScaleMeasureValue.DeSpectroGuide:
                    var index = physicalDeviceDictionary.GetSpectroGuideIndexForParameter(deviceScaleParameter);
                    // Active when the 45-to-0 parameter of any SpectroGuide scale setting maps to
                    // the same SpectroGuide index as this scale.
                    return settings.ScaleSettings.OfType<SpectroGuideScaleSettings>().Any(s => physicalDeviceDictionary.GetSpectroGuideIndexForParameter(s.DeviceParameter45To0) == index);
                case ScaleMeasureValue.FlopIndexSpectroGuide:
                    // The flop index follows gloss: it is active if either the legacy gloss delta
                    // or the gloss setting is enabled.
                    return settings?.GlossDeltaLegacy.IsEnabled == true || settings?.Gloss.IsEnabled == true;
                case ScaleMeasureValue.DeLabCh:
                case ScaleMeasureValue.DCH:
                    // DeLabCh and DCH need either the Lab or the Lch tolerance switch. The cases
                    // below narrow DA and DB to Lab, and DC and DH to Lch.
                    if (settings?.ToleranceSettings.Lab?.Value == true || settings?.ToleranceSettings.Lch?.Value == true)
                    {
                        return true;
                    }

                    return false;
                case ScaleMeasureValue.DA:
                case ScaleMeasureValue.DB99A:
                case ScaleMeasureValue.DB:
                case ScaleMeasureValue.DB99B:
                    if (settings?.ToleranceSettings.Lab?.Value == true)
                    {
                        return true;
                    }

                    return false;
                case ScaleMeasureValue.DC:
                case ScaleMeasureValue.DB99C:
                case ScaleMeasureValue.DH:
                case ScaleMeasureValue.DB99H:
                    if (settings?.ToleranceSettings.Lch?.Value == true)
                    {
                        return true;
                    }

                    return false;
                // AlphaFlop, like H further down, passes whatever the tolerance switches say.
                case ScaleMeasureValue.AlphaFlop:
                    return true;
                case ScaleMeasureValue.DeXyz:
                case ScaleMeasureValue.DeXyz_0:
                case ScaleMeasureValue.DX:
                case ScaleMeasureValue.DZ:
                    // These four need the XYZ switch. Dk, DE and DY accept either XYZ or xyY, and
                    // Dx, Dy and DeXyY_0 need xyY.
                    if (settings?.ToleranceSettings.XYZ?.Value == true)
                    {
                        return true;
                    }

                    return false;
                case ScaleMeasureValue.Dk:
                case ScaleMeasureValue.DE:
                case ScaleMeasureValue.DY:
                    if (settings?.ToleranceSettings.XYZ?.Value == true || settings?.ToleranceSettings.xyY?.Value == true)
                    {
                        return true;
                    }

                    return false;
                case ScaleMeasureValue.Dx:
                case ScaleMeasureValue.Dy:
                case ScaleMeasureValue.DeXyY_0:
                    if (settings?.ToleranceSettings.xyY?.Value == true)
                    {
                        return true;
                    }

                    return false;
                case ScaleMeasureValue.H:
                    return true;
                // Any scale value not listed is inactive.
                default:
                    return false;
            }
        }
    }
}
