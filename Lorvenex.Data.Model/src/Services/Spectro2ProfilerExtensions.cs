/*
 * Decides which device measurement scales a Spectro2Profiler standard shows. GetActiveScales
 * builds an ordered list of candidates: color scales for the standard's tolerance method,
 * spectro-guide scales split by relative or absolute index, the two 60-degree gloss scales and the
 * appearance scales. It then keeps only the candidates that IsScaleActiveForStandard accepts for
 * the standard's settings. The nullable differenceScales flag picks which conditional blocks
 * contribute, and the overload for several standards merges the per-standard results.
 */
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.Spectro2Profiler;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Services
{
    public static class Spectro2ProfilerExtensions
    {
        /// <summary>
        /// Returns a deferred sequence, so the Where predicates and the final filter run again on
        /// each enumeration. A null differenceScales runs both the true-only and the false-only
        /// blocks, while true or false runs just one of them. The blocks from the second DGloss60
        /// entry onward are added in every case.
        /// </summary>
        public static IEnumerable<DeviceScaleParameter> GetActiveScales(
            this Spectro2ProfilerSettings standard,
            IPhysicalDeviceDictionary physicalDeviceDictionary,
            bool? differenceScales = null)
        {
            IEnumerable<DeviceScaleParameter> scales;

            // ToleranceMethode must hold a value whose EnumValue casts to SolidColorMeasureMethod.
            // This method drives every color-scale query below except the ColorLab lookup for
            // WPAb.
            var measureMethod = (SolidColorMeasureMethod)standard.ToleranceMethode.Value.EnumValue;
            // The three queries share a first flag of true and differ only in the second and third
            // flags: (false,false), then (true,false), then (false,true). That call order fixes
            // the output order.
            if (differenceScales is null || differenceScales == true)
            {
                scales = SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, measureMethod, true, false, false);
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, measureMethod, true, true, false));
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, measureMethod, true, false, true));
            }
            else
            {
                // An empty list lets the later Concat calls work when only the false blocks run.
                scales = new List<DeviceScaleParameter>();
            }

            if (differenceScales is null || differenceScales == false)
            {
                var hasDETolSet = standard.ToleranceSettings.HasDeToleranceSet();
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, measureMethod, false, false, false));
                // This query is materialized because its WPAb entries may be removed and replaced
                // below.
                var scalesWithTol = SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, measureMethod, false, true, false)
                    .ToList();

                // With no DE tolerance set and a method other than ColorLab, every WPAb entry is
                // replaced. For example, two WPAb entries are removed, and whatever WPAb entries
                // ColorLab returns for flags (true,true,false) are appended at the end.
                if (!hasDETolSet && measureMethod != SolidColorMeasureMethod.ColorLab)
                {
                    var paraWPAB = scalesWithTol.Where(s => s.Value == ScaleMeasureValue.WPAb).ToList();
                    if (paraWPAB.Any())
                    {
                        // no Tol set, but UI was copied for ColorLab, take values from ColorLab relative and remove all WPAB parameters
                        foreach (var waPAB in paraWPAB)
                            scalesWithTol.Remove(waPAB);
                        scalesWithTol.AddRange(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, SolidColorMeasureMethod.ColorLab, true, true, false)
                            .Where(s => s.Value == ScaleMeasureValue.WPAb)
                            .ToList());
                    }
                }

                scales = scales.Concat(scalesWithTol);
                scales = scales.Concat(SolidColorScaleValueHelper.GetColorScalesForMethod(physicalDeviceDictionary, measureMethod, false, false, true));
            }

            if (differenceScales is null || differenceScales == true)
            {
                // Adds SpectroGuideValue scales whose index resolves and is not absolute. Scales
                // with no index are dropped.
                scales = scales.Concat(physicalDeviceDictionary.GetAllDeviceScales().Where(s =>
                               {
                                   if (s.Value == ScaleMeasureValue.SpectroGuideValue)
                                   {
                                       var index = physicalDeviceDictionary.GetSpectroGuideIndexForParameter(s);
                                       if (index is null)
                                           return false;
                                       return !index.Value.IsAbsoluteScale();
                                   }
                                   return false;
                               }
                            ));
                // DGloss60 is appended again after these blocks regardless of the flag, so with
                // null or true it appears twice in the single-standard result. Only the overload
                // for several standards removes repeats.
                scales = scales.Concat(new[]
                    {
                        physicalDeviceDictionary.GetDeviceScale(NumberRange.Id_SpectroGuideDGloss60.Id)
                    });
            }
            if (differenceScales is null || differenceScales == false)
            {
                // Gloss60 is likewise appended once more further down in every case.
                scales = scales.Concat(new[]
                    {
                        physicalDeviceDictionary.GetDeviceScale(NumberRange.Id_SpectroGuideGloss60.Id)
                    });
            }
            scales = scales.Concat(new[]
                {
                    physicalDeviceDictionary.GetDeviceScale(NumberRange.Id_SpectroGuideDGloss60.Id)
                });

            // Absolute-index spectro-guide scales, the complement of the relative-index filter
            // above. The final filter applies ShowDelta/ShowAbsolute to them.
            scales = scales.Concat(
                            physicalDeviceDictionary.GetAllDeviceScales().Where(s =>
                            {
                                if (s.Value == ScaleMeasureValue.SpectroGuideValue)
                                {
                                    var index = physicalDeviceDictionary.GetSpectroGuideIndexForParameter(s);
                                    if (index is null)
                                        return false;
                                    return index.Value.IsAbsoluteScale();
                                }
                                return false;
                            })
                            );

            scales = scales.Concat(new[]
                {
                    physicalDeviceDictionary.GetDeviceScale(NumberRange.Id_SpectroGuideGloss60.Id)
                });
            // All Appearance scales become candidates here, and the per-type show flags are
            // checked in the final filter.
            scales = scales.Concat(
               physicalDeviceDictionary.GetAllDeviceScales().Where(s => s.Value == ScaleMeasureValue.Appearance)
                );

            return scales.Where(s => IsScaleActiveForStandard(s, standard, physicalDeviceDictionary));
        }

        /// <summary>
        /// Not an extension method, so it is called with the collection. Distinct drops repeats by
        /// DeviceScaleParameter's equality and keeps the position where each scale first occurs.
        /// </summary>
        public static IEnumerable<DeviceScaleParameter> GetActiveScales(
            IEnumerable<Spectro2ProfilerSettings> standards,
            IPhysicalDeviceDictionary physicalDeviceDictionary,
            bool? differenceScales = null)
        {
            return standards.SelectMany(s => s.GetActiveScales(physicalDeviceDictionary, differenceScales)).Distinct();
        }


        /// <summary>
        /// Maps a scale's measure value to the settings that enable it. In the delta/absolute
        /// expressions, &amp;&amp; binds before ||, so the result is ShowDelta when the scale
        /// NeedsReference and ShowAbsolute otherwise.
        /// </summary>
        public static bool IsScaleActiveForStandard(DeviceScaleParameter deviceScaleParameter, Spectro2ProfilerSettings settings, IPhysicalDeviceDictionary physicalDeviceDictionary)
        {
            switch (deviceScaleParameter.Value)
            {
                case ScaleMeasureValue.SpectroGuideValue:
                    {
                        var index = physicalDeviceDictionary.GetSpectroGuideIndexForParameter(deviceScaleParameter);
                        // Takes the first settings entry whose device parameter resolves to the
                        // same index. A null index can match an entry that also has no index, so
                        // the null check below is what rejects that case.
                        var aktSettings = settings.ScaleSettings.OfType<Spectro2ProfilerScaleSettings>().FirstOrDefault(s => physicalDeviceDictionary.GetSpectroGuideIndexForParameter(s.DeviceParameter) == index);
                        if (aktSettings is null || index is null)
                            return false;
                        // Only absolute-index scales consult ShowDelta or ShowAbsolute. A
                        // relative-index scale is shown whenever a matching settings entry exists.
                        if (index.Value.IsAbsoluteScale())
                            return deviceScaleParameter.NeedsReference && aktSettings.ShowDelta.Value || !deviceScaleParameter.NeedsReference && aktSettings.ShowAbsolute.Value;
                        return true;
                    }
                case ScaleMeasureValue.Appearance:
                    {
                        var appType = physicalDeviceDictionary.GetAppearanceType(deviceScaleParameter);
                        // Settings are matched by appearance type and the first match wins. With
                        // no match the scale is hidden.
                        var aktSettings = settings.AppearanceScaleSettings.OfType<Spectro2ProfilerAppearanceScaleSettings>().FirstOrDefault(s => physicalDeviceDictionary.GetAppearanceType(s.DeviceParameter) == appType);
                        if (aktSettings is null)
                            return false;
                        return deviceScaleParameter.NeedsReference && aktSettings.ShowDelta.Value || !deviceScaleParameter.NeedsReference && aktSettings.ShowAbsolute.Value;
                    }
                case ScaleMeasureValue.Gloss:
                    {
                        var gloss = settings?.Gloss;

                        // Gloss must be enabled. For example, NeedsReference true with ShowDelta
                        // true shows the scale even if ShowAbsolute is false. A null settings or a
                        // null Gloss gives false.
                        return gloss?.IsEnabled == true && (deviceScaleParameter.NeedsReference && gloss.ShowDelta.Value || !deviceScaleParameter.NeedsReference && gloss.ShowAbsolute.Value);
                    }

                // The null-conditional chain turns a missing settings object or flag into false,
                // so only an explicit true enables these scales. DE and this WPAb parameter need
                // either Lab or Lch.
                case ScaleMeasureValue.SolidColorParameterDE:
                case ScaleMeasureValue.SolidColorParameterWPAb:
                    return settings?.ToleranceSettings.Lab?.Value == true || settings?.ToleranceSettings.Lch?.Value == true;
                case ScaleMeasureValue.SolidColorParameterDL:
                case ScaleMeasureValue.SolidColorParameterDa:
                case ScaleMeasureValue.SolidColorParameterDb:
                case ScaleMeasureValue.WPZ:
                    return settings?.ToleranceSettings.Lab?.Value == true;
                case ScaleMeasureValue.SolidColorParameterDC:
                case ScaleMeasureValue.SolidColorParameterDH:
                case ScaleMeasureValue.WPCh:
                case ScaleMeasureValue.WPHh:
                    return settings?.ToleranceSettings.Lch?.Value == true;
                // WPY, like WPAb below, is accepted whatever the tolerance flags are.
                case ScaleMeasureValue.WPY:
                    return true;
                case ScaleMeasureValue.WPX:
                case ScaleMeasureValue.WPCie0Z:
                case ScaleMeasureValue.WPLab0Z:
                case ScaleMeasureValue.WPYx:
                    return settings?.ToleranceSettings.XYZ?.Value == true;
                // These two accept either XYZ or xyY.
                case ScaleMeasureValue.WPxj:
                case ScaleMeasureValue.WPuj:
                    return settings?.ToleranceSettings.XYZ?.Value == true || settings?.ToleranceSettings.xyY?.Value == true;
                case ScaleMeasureValue.WPwl:
                case ScaleMeasureValue.WPdw:
                case ScaleMeasureValue.WPxy:
                case ScaleMeasureValue.WPvy:
                    return settings?.ToleranceSettings.xyY?.Value == true;
                case ScaleMeasureValue.WPAb:
                    return true;
                // Any measure value not listed here is filtered out.
                default:
                    return false;
            }
        }
    }
}
