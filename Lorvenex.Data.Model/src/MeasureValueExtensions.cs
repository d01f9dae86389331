/*
 * Extension methods on MeasureValue that read and write its stored items under fixed ids from
 * NumberRange. They cover device and group lookup by catalog number, optional guid, bool, int and
 * enum values, named scale values, spectra keyed by an offset plus an angle, a nested list of
 * source guids, and a nested collection of child measurements. Each public method reaches
 * CheckThis before touching the receiver, so a null receiver raises ArgumentNullException. The two
 * nested containers are created only on first add, and reads never create them.
 */
using Lorvenex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
    public static class MeasureValueExtensions
    {
        /// <summary>
        /// Device details are resolved from the catalog number alone. The serial number plays no
        /// part here.
        /// </summary>
        public static DeviceInfo GetDeviceInfo(this MeasureValue value)
        {
            CheckThis(value);
            return DeviceFamily.GetDeviceInfo(value.CatalogNumber);
        }

        /// <summary>
        /// The caller's serial goes first and the stored one second, and Device.IsSameSerialNumber
        /// decides whether they match.
        /// </summary>
        public static bool IsFromDevice(this MeasureValue value, string serialNumber)
        {
            CheckThis(value);
            return Device.IsSameSerialNumber(serialNumber, value.SerialNumber);
        }

        /// <summary>
        /// When the catalog number maps to no group, this returns 0. Callers that sort by this
        /// order therefore put ungrouped values at 0.
        /// </summary>
        public static int GetDeviceGroupOrder(this MeasureValue value)
        {
            CheckThis(value);

            var group = value.GetDeviceGroup();

            return group == null ? 0 : group.Order;
        }

        public static DeviceGroup GetDeviceGroup(this MeasureValue value)
        {
            CheckThis(value);
            return DeviceGroup.FromCatalogNumber(value.CatalogNumber);
        }

        public static bool GetHasTrafoMode(this MeasureValue value)
        {
            CheckThis(value);
            // True only when all six spectra exist, under keys of angle plus 3000. For example,
            // -15 gives 2985 and 110 gives 3110. A single missing spectrum makes the result false.
            // The angle list matches the one in RemoveTrafoData.
            return new[] { -15, 15, 25, 45, 75, 110 }.All(angle => value.GetSpectrum(angle + 3000) != null);
        }

        /// <summary>
        /// The user defined scale values: those stored by name, without an id.
        /// </summary>
        public static IEnumerable<ScaleValue> GetUserDefinedScaleValues(this MeasureValue value)
        {
            CheckThis(value);
            // Only scale values whose Id is null pass the filter. Scale values with any id are
            // left out.
            return value.GetScaleValues().Where(s => s.Id == null);
        }

        public static void SetTargetDeviceGroupId(this MeasureValue value, Guid? guid)
        {
            CheckThis(value);
            value.SetValueGuid(NumberRange.Id_MeasureValueTargetDeviceGroupId.Id, guid);
        }

        public static Guid? GetTargetDeviceGroupId(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetValueGuid(NumberRange.Id_MeasureValueTargetDeviceGroupId.Id);
        }

        public static bool HasTargetDeviceGroupId(this MeasureValue value, Guid guid)
        {
            CheckThis(value);
            // This reads the raw item rather than going through GetTargetDeviceGroupId. When no
            // item is stored, the result is false whatever guid is passed.
            var data = value.GetItem<DataValueGuid>(NumberRange.Id_MeasureValueTargetDeviceGroupId.Id);
            if (data == null)
            {
                return false;
            }
            return data.Value == guid;
        }

        public static DeviceGroup GetTargetDeviceGroup(this MeasureValue value)
        {
            CheckThis(value);
            // GetTargetDeviceGroupId is called inside the lambda, so it runs again for each group
            // tested. When no group matches, the result is null.
            return DeviceGroup.Groups.FirstOrDefault(g => g.Id == value.GetTargetDeviceGroupId());
        }
        
        public static void SetTargetDeviceGroup(this MeasureValue value, DeviceGroup group)
        {
            CheckThis(value);
            // A null group passes a null id, which is how the target group gets cleared.
            value.SetTargetDeviceGroupId(group?.Id);
        }

        public static bool IsCompensated(this MeasureValue value)
        {
            CheckThis(value);

            var corr = value.GetCorr();

            // Only a correction scale value of exactly 1 counts as compensated. A missing value or
            // any other number gives false.
            return corr != null && corr.Value == 1;
        }

        public static bool HasCorrSpectrums(this MeasureValue value)
        {
            CheckThis(value);
            // Both checks must pass: the value must be compensated, and spectra 1045 and 2045 must
            // both be present. Either one missing gives false.
            if (!value.IsCompensated())
            {
                return false;
            }
            var partSpec = value.GetSpectrum(1045);
            var surfSpec = value.GetSpectrum(2045);

            return partSpec != null && surfSpec != null;
        }

        public static bool CanToUncompensated(this MeasureValue value)
        {
            CheckThis(value);
            // Same result as HasCorrSpectrums. A value can be turned uncompensated only when its
            // correction spectra are stored.
            return value.HasCorrSpectrums();
        }

        public static bool ForceCompensatedOrIsCompensated(this MeasureValue value)
        {
            CheckThis(value);
            var forceCompensated = value.GetForceCompensated();
            // A stored override wins over the measured state. For example, a forced false with a
            // correction value of 1 returns false. A null override falls back to IsCompensated.
            return forceCompensated == null ? value.IsCompensated() : forceCompensated.Value;
        }

        public static void SetForceCompensated(this MeasureValue value, bool? compensated)
        {
            CheckThis(value);

            value.SetValueBool(NumberRange.Id_MeasureValueForceCompensated.Id, compensated);
            // Unlike the other setters in this class, this one raises a property change, so
            // listeners pick up the new override. Passing null removes the override from the logic
            // in ForceCompensatedOrIsCompensated.
            value.RaisePropertyChanged();
        }

        public static bool? GetForceCompensated(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetValueBool(NumberRange.Id_MeasureValueForceCompensated.Id);
        }

        public static void SetToleranceGroup(this MeasureValue value, ToleranceGroup tolGroup)
        {
            CheckThis(value);
            var guid = tolGroup?.Guid;
            // The group's name is stored alongside its guid. A null group passes null for both.
            value.SetValueGuid(NumberRange.Id_MeasureValueToleranceGroup.Id, tolGroup?.Name, guid);
        }

        public static Guid? GetToleranceGroupGuid(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetValueGuid(NumberRange.Id_MeasureValueToleranceGroup.Id);
        }

        public static Spectrum GetCEmSpecData(this MeasureValue value)
        {
            CheckThis(value);
            // Returns the first spectrum found in the order 45, 75, 110, 25, 15, -15, using offset
            // 2000. For example, if 2045 is missing but 2075 exists, 2075 is returned. Null comes
            // back when none exist.
            return new[] { 45, 75, 110, 25, 15, -15 }.Select(angle => value.GetSpectrum(angle + 2000)).FirstOrDefault(data => data != null);
        }
#region Trafo Data

        public static void RemoveTrafoData(this MeasureValue value)
        {
            CheckThis(value);
            // Removes the same six angle keys that GetHasTrafoMode checks, so that method returns
            // false afterwards. The seven matching scale values are removed as well.
            foreach (var angle in new int[] { -15, 15, 25, 45, 75, 110 })
            {
                value.RemoveSpectrum(angle + 3000);
            }
            value.RemoveScaleValue(NumberRange.ScaleIdTrafoGraininess);
            value.RemoveScaleValue(NumberRange.ScaleIdTrafoSparkleInt15);
            value.RemoveScaleValue(NumberRange.ScaleIdTrafoSparkleInt45);
            value.RemoveScaleValue(NumberRange.ScaleIdTrafoSparkleInt75);
            value.RemoveScaleValue(NumberRange.ScaleIdTrafoSparkleArea15);
            value.RemoveScaleValue(NumberRange.ScaleIdTrafoSparkleArea45);
            value.RemoveScaleValue(NumberRange.ScaleIdTrafoSparkleArea75);
        }
#endregion

#region CountMeasure

        public static void SetCountMeasure(this MeasureValue value, int? count)
        {
            CheckThis(value);
            // A null count is passed through unchanged to SetValueInt32.
            value.SetValueInt32(NumberRange.Id_MeasureCountMeasure.Id, count);
        }

        public static int? GetCountMeasure(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetValueInt32(NumberRange.Id_MeasureCountMeasure.Id);
        }
#endregion

#region ScanLength

        public static void SetScanLength(this MeasureValue value, int? length)
        {
            CheckThis(value);
            // As with the count, a null length is handed straight to SetValueInt32.
            value.SetValueInt32(NumberRange.Id_MeasureScanLength.Id, length);
        }

        public static int? GetScanLength(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetValueInt32(NumberRange.Id_MeasureScanLength.Id);
        }
#endregion

#region ColorGroup

        public static void SetColorGroup(this MeasureValue value, UserTypeValue enumValue)
        {
            CheckThis(value);
            // The enum value is stored together with ColorGroupEnum.Instance, which ties it to
            // that value set.
            value.SetValueEnum(NumberRange.Id_MeasureColorGroup.Id, ColorGroupEnum.Instance, enumValue);
        }

        public static UserTypeValue GetColorGroup(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetValueEnum(NumberRange.Id_MeasureColorGroup.Id);
        }
#endregion

#region Curvature

        public static void SetCurvature(this MeasureValue value, UserTypeValue enumValue)
        {
            CheckThis(value);
            // Same pattern as the color group, but paired with CurvatureEnum.Instance.
            value.SetValueEnum(NumberRange.Id_MeasureCurvature.Id, CurvatureEnum.Instance, enumValue);
        }

        public static UserTypeValue GetCurvature(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetValueEnum(NumberRange.Id_MeasureCurvature.Id);
        }
#endregion

#region Access ScaleValues

        public static ScaleValue GetGraininess(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdGraininess);
        }
        
#endregion

#region Sparkle access
        /// <summary>
        /// Each sparkle getter reads one fixed scale id. Intensity and area ids each come in 15, 45
        /// and 75 variants.
        /// </summary>
        public static ScaleValue GetSparkleInt15(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdSparkleInt15);
        }

        public static ScaleValue GetSparkleInt45(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdSparkleInt45);
        }

        public static ScaleValue GetSparkleInt75(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdSparkleInt75);
        }

        public static ScaleValue GetSparkleArea15(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdSparkleArea15);
        }

        public static ScaleValue GetSparkleArea45(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdSparkleArea45);
        }

        public static ScaleValue GetSparkleArea75(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdSparkleArea75);
        }
#endregion
        public static ScaleValue GetCorr(this MeasureValue value)
        {
            CheckThis(value);
            // IsCompensated builds on this value, as does everything that depends on
            // IsCompensated.
            return value.GetScaleValue(NumberRange.ScaleIdCorrSpec);
        }

        public static ScaleValue GetXValue(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdXValue);
        }

        public static ScaleValue GetTransmittanceASTMC(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdTransmittanceASTMC);
        }

        public static ScaleValue GetTransmittanceASTMA(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdTransmittanceASTMA);
        }

        public static ScaleValue GetTransmittanceISO(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdTransmittanceISO);
        }

        public static ScaleValue GetHazeASTMC(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdHazeASTMC);
        }

        public static ScaleValue GetHazeASTMA(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdHazeASTMA);
        }

        public static ScaleValue GetHazeISO(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdHazeISO);
        }

        public static ScaleValue GetClarity(this MeasureValue value)
        {
            CheckThis(value);
            return value.GetScaleValue(NumberRange.ScaleIdClarity);
        }

#region Sources - Source measurements
        /// <summary>
        /// Adds an empty SourceGuids container to Items the first time it is needed. Only
        /// AddSourceGuid calls this, so the read and remove paths never create a container.
        /// </summary>
        private static SourceGuids GetOrCreateSourceGuids(this MeasureValue value)
        {
            CheckThis(value);
            var sources = value.GetItem<SourceGuids>(NumberRange.Id_MeasureSources.Id);
            if (sources == null)
            {
                sources = new SourceGuids(NumberRange.Id_MeasureSources.Id);
                value.Items.Add(sources);
            }
            return sources;
        }

        public static IEnumerable<Guid> GetSourceGuids(this MeasureValue value)
        {
            // Because this method uses yield, the null check and all reads run only once
            // enumeration starts, not when the method is called.
            CheckThis(value);
            var sources = value.GetItem<SourceGuids>(NumberRange.Id_MeasureSources.Id);
            if (sources != null)
            {
                // Only DataValueGuid entries whose Id equals the single-source id are yielded. Any
                // other item in the container is skipped.
                foreach (var item in sources.Items.OfType<DataValueGuid>())
                {
                    if (item.Id == NumberRange.Id_MeasureSource.Id)
                    {
                        yield return item.Value;
                    }
                }
            }
        }

        public static void AddSourceGuid(this MeasureValue value, Guid guid)
        {
            CheckThis(value);
            var sources = value.GetOrCreateSourceGuids();
            sources.AddGuid(NumberRange.Id_MeasureSource.Id, guid);
        }

        public static void RemoveSourceGuid(this MeasureValue value, Guid guid)
        {
            CheckThis(value);
            var sources = value.GetItem<SourceGuids>(NumberRange.Id_MeasureSources.Id);
            // When no container exists, there is nothing to remove, and the call does nothing.
            sources?.RemoveGuid(NumberRange.Id_MeasureSource.Id, guid);
        }
#endregion


#region Sample - Measurement data
        public static void AddMeasurementToSample(this MeasureValue sample, MeasureValue measurement)
        {
            // Wraps the one measurement in an array and delegates to AddMeasurementsToSample,
            // which performs the null check on the sample.
            sample.AddMeasurementsToSample(new[] { measurement });
        }

        public static void AddMeasurementsToSample(this MeasureValue sample, IEnumerable<MeasureValue> measurements)
        {
            CheckThis(sample);
            var parent = sample.GetItem<DataValueCollection>(NumberRange.Id_MeasurementsForSample.Id);
            if (parent == null)
            {
                // The collection is created under the sample-measurements id and attached to the
                // sample the first time a measurement is added.
                parent = new DataValueCollection(NumberRange.Id_MeasurementsForSample.Id);
                sample.Items.Add(parent);
            }
            // Measurements are appended as given. This code does not filter out duplicates.
            parent.Items.AddRange(measurements);
        }

        public static IEnumerable<MeasureValue> GetMeasurementsFromSample(this MeasureValue sample)
        {
            CheckThis(sample);

            var parent = sample.GetItem<DataValueCollection>(NumberRange.Id_MeasurementsForSample.Id);

            // OfType drops any item that is not a MeasureValue. When the collection is absent, an
            // empty array is returned instead of null.
            return parent?.Items.OfType<MeasureValue>() ?? Array.Empty<MeasureValue>();
        }

        public static void ClearMeasurementsFromSample(this MeasureValue sample)
        {
            CheckThis(sample);

            var parent = sample.GetItem<DataValueCollection>(NumberRange.Id_MeasurementsForSample.Id);
            if (parent != null)
            {
                // The whole collection is removed, not just emptied. The next add creates a new
                // one.
                sample.Remove(parent);
            }
        }

        public static void RemoveMeasurementFromSample(this MeasureValue sample, MeasureValue measurement)
        {
            CheckThis(sample);
            var parent = sample.GetItem<DataValueCollection>(NumberRange.Id_MeasurementsForSample.Id);

            // When the sample has no measurement collection, the call does nothing.
            parent?.Remove(measurement);
        }
#endregion

        /// <summary>
        /// Shared guard called at the start of each public method, so a null receiver fails with a
        /// named argument and message.
        /// </summary>
        private static void CheckThis(MeasureValue value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value), "MeasureValue is null.");
            }
        }
    }
}
