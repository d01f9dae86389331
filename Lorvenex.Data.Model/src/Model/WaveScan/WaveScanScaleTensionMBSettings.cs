/*
 * Supplies default tolerance limits for the TensionMB scale, registered with the TensionMB id and
 * device entry. GetDefaultTolerance selects by the tolerance group's Guid. The horizontal and
 * vertical branches are identical and set no real limits: each of the four values is NaN when the
 * Data default type is requested and 0 otherwise. Groups other than these two are handed to the
 * base implementation.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleTensionMBSettings : WaveScanScaleSettings {
        public WaveScanScaleTensionMBSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTensionMB, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTensionMB,
              true, true, true, true) {
        }

        /// <summary>
        /// Only the Guid is compared, so equal-Guid group objects are treated alike whether or not
        /// they are the static Horizontal or Vertical instances.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // Example: with type Data the result is NaN, NaN, NaN, NaN for MinFailed through
                // MaxFailed; with any other type it is 0, 0, 0, 0.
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
