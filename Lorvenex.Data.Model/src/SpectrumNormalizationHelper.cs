/*
 * Normalizes a standard's data spectra around a transformation master and looks up the normalized
 * standard spectrum for a measured zone. PrepareSpectrums is the central step: the other public
 * methods call it and then pick a value from its results or match a zone against them. Every path
 * ends in GetNormalizedSpectrum, which converts to uncompensated only when compensation is not
 * forced and the value allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model;

namespace Lorvenex.Data
{
    public static class SpectrumNormalizationHelper
    {
        public static Dictionary<MeasureValue, MeasureValue> PrepareSpectrums(StandardFascade standard)
        {
            var result = new Dictionary<MeasureValue, MeasureValue>();
            if (standard == null)
            {
                return result;
            }

            // Only the default tolerance group's data values are considered.
            var spectrumMVCol = standard.ValueSettings.DefaultToleranceGroup.DataMeasureValues.ToList();
            var count = spectrumMVCol.Count;
            if (count == 0)
            {
                return result;
            }
            // IsTrafoSource is compared with true, so null counts as not a source. With several
            // flagged values, the first one becomes the master.
            var trafoMaster = spectrumMVCol.FirstOrDefault(s => s.IsTrafoSource == true);
            // With more than one value and no master the result is empty; a single value needs no
            // master.
            if (trafoMaster == null && count > 1)
            {
                return result;
            }

            if (count == 1)
            {
                // The lone value is normalized against itself whether or not it is flagged as
                // source.
                result.Add(spectrumMVCol.First(), PrepareSpectrumInternal(spectrumMVCol.First(), spectrumMVCol.First(), standard));
            }
            else
            {
                result.Add(trafoMaster, PrepareSpectrumInternal(trafoMaster, trafoMaster, standard));
                // Every other value is converted toward the master with ToTrafo before
                // normalizing. Values with a null device group get null from PrepareSpectrum and
                // are left out of the result.
                foreach (var spectrum in spectrumMVCol.Where(s => s != trafoMaster))
                {
                    var normalized = PrepareSpectrum(trafoMaster, spectrum, standard);
                    if (normalized != null)
                    {
                        result.Add(spectrum, normalized);
                    }
                }
            }

            return result;
        }

        public static MeasureValue GetTargetSpectrum(StandardFascade standard)
        {
            var spectrums = PrepareSpectrums(standard);
            // A normalized value still flagged as source is preferred. Otherwise only a result
            // with exactly one entry counts, and an empty or multi-entry result gives null.
            var master = spectrums.Values.FirstOrDefault(s => s.IsTrafoSource == true);
            if (master != null)
            {
                return master;
            }

            if (spectrums.Values.Count != 1)
            {
                return null;
            }

            return spectrums.Values.First();
        }

        public static MeasureValue GetZoneSpectrum(StandardFascade standard, MeasureValue measureValue)
        {
            // Without a device group no standard spectrum can be matched, so null is returned.
            if (measureValue.GetDeviceGroup() == null)
            {
                return null;
            }
            var basisSpectrum = GetStandardSpectrum(standard, measureValue);
            if (basisSpectrum == null)
            {
                // With no matching standard spectrum, including the case of a null standard, the
                // zone is normalized by itself using its own compensation state.
                return GetNormalizedSpectrum(measureValue, measureValue.ForceCompensatedOrIsCompensated());
            }

            return standard == null ? null : GetNormalizedZoneSpectrum(basisSpectrum, measureValue);
        }

        public static MeasureValue GetStandardSpectrum(StandardFascade standardFascade, MeasureValue measureValue)
        {
            if (standardFascade == null || measureValue.GetDeviceGroup() == null)
            {
                return null;
            }

            var spectrums = PrepareSpectrums(standardFascade);
            // The keys are the raw standard values, matched by device group compared with ==. If
            // none matches, the zone's target device group is tried next.
            var standardMeasureValue = spectrums.Keys.FirstOrDefault(s => s.GetDeviceGroup() == measureValue.GetDeviceGroup());
            if (standardMeasureValue == null)
            {
                var targetDeviceGroup = GetTargetDeviceGroup(measureValue);
                if (targetDeviceGroup != null)
                {
                    standardMeasureValue = spectrums.Keys.FirstOrDefault(s => s.GetDeviceGroup() == targetDeviceGroup);
                }
            }

            if (standardMeasureValue != null)
            {
                // The found key is replaced by its normalized value, so callers get the prepared
                // spectrum, not the raw one.
                standardMeasureValue = spectrums[standardMeasureValue];
            }

            return standardMeasureValue;
        }

        private static DeviceGroup GetTargetDeviceGroup(MeasureValue measureValue)
        {
            return measureValue.GetTargetDeviceGroup();
        }

        private static MeasureValue GetNormalizedZoneSpectrum(MeasureValue standardSpectrum, MeasureValue zoneSpectrum)
        {
            if (standardSpectrum == null)
            {
                throw new ArgumentException("standardSpectrum");
            }

            if (zoneSpectrum == null)
            {
                throw new ArgumentException("zoneSpectrum");
            }

            // A master standard, or one without a trafo mode, needs no conversion; the zone is
            // only normalized.
            if (standardSpectrum.IsTrafoSource == true)
            {
                return GetNormalizedSpectrum(zoneSpectrum, zoneSpectrum.ForceCompensatedOrIsCompensated());
            }

            if (!standardSpectrum.GetHasTrafoMode())
            {
                return GetNormalizedSpectrum(zoneSpectrum, zoneSpectrum.ForceCompensatedOrIsCompensated());
            }

            // The catalog number is assigned to the result of Copy, not to zoneSpectrum, before
            // converting against the standard's trafo mode.
            var trafoZoneSpectrum = MeasureValueOperations.Copy(zoneSpectrum, true);
            trafoZoneSpectrum.CatalogNumber = standardSpectrum.CatalogNumber;
            var converted = MeasureValueOperations.ConvertTrafoMode(trafoZoneSpectrum, standardSpectrum, false, false);
            // The compensation choice comes from the original zone, not from the converted value.
            return GetNormalizedSpectrum(converted, zoneSpectrum.ForceCompensatedOrIsCompensated());
        }

        private static MeasureValue PrepareSpectrum(MeasureValue trafoSource, MeasureValue spectrum, StandardFascade standard)
        {
            if (trafoSource == null || spectrum?.GetDeviceGroup() == null)
            {
                return null;
            }

            // The spectrum is converted toward the trafo source and then normalized with the
            // standard's force-compensated flag.
            var converted = MeasureValueOperations.ToTrafo(trafoSource, spectrum, false, true);
            return PrepareSpectrumInternal(spectrum, converted, standard);
        }

        private static MeasureValue PrepareSpectrumInternal(MeasureValue source, MeasureValue normalized, StandardFascade standard)
        {
            // The force-compensated flag of the standard's default tolerance group data decides
            // normalization for every prepared spectrum.
            return GetNormalizedSpectrum(normalized, standard.ValueSettings.DefaultToleranceGroup.Data.GetForceCompensated());
        }

        private static MeasureValue GetNormalizedSpectrum(MeasureValue spectrum, bool forceCompensated)
        {
            // Example: with forceCompensated false and a compensated spectrum that
            // CanToUncompensated accepts, the ToUncompensated result is returned. If any condition
            // fails, the same instance is returned unchanged.
            if (!forceCompensated && spectrum.IsCompensated() && spectrum.CanToUncompensated())
            {
                spectrum = MeasureValueOperations.ToUncompensated(spectrum);
            }

            return spectrum;
        }
    }
}
