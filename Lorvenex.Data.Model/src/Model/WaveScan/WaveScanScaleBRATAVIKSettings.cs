/*
 * Supplies default tolerance limits for the BRATAVIK scale. The constructor hands the scale's id
 * and device entry to WaveScanScaleSettings, and GetDefaultTolerance picks limits by comparing the
 * tolerance group's Guid with the horizontal and vertical groups. Neither branch sets real limits:
 * all four values are NaN when the Data default type is requested and 0 for any other type. Any
 * other group is left to the base implementation.
 */
namespace Lorvenex.Data.Model.WaveScan {
    /// <summary>
    /// Tolerance defaults for the BRATAVIK scale. Horizontal and vertical surfaces get identical
    /// limits.
    /// </summary>
    public class WaveScanScaleBRATAVIKSettings : WaveScanScaleSettings {
        /// <summary>
        /// Passes the four true flags that most sibling scales use, and no trailing numeric
        /// arguments.
        /// </summary>
        public WaveScanScaleBRATAVIKSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanBRATAVIK, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanBRATAVIK,
              true, true, true, true) {
        }

        /// <summary>
        /// Groups are told apart by Guid, so any ToleranceGroup carrying the horizontal or vertical
        /// Guid matches, not only the static instances themselves.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // Example: type Data gives MinFailed through MaxFailed all NaN, which compares
                // false against every number; any other type gives all four as 0.
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
