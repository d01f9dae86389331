/*
 * Supplies default tolerance limits for the TensionP scale, passing its id, device entry and four
 * true flags to the base constructor. GetDefaultTolerance checks the tolerance group's Guid
 * against the horizontal group, then the vertical group. Both give the same result: all four
 * limits are NaN for the Data default type and 0 for every other type. Unmatched groups fall
 * through to the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleTensionPSettings : WaveScanScaleSettings {
        public WaveScanScaleTensionPSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTensionP, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTensionP,
              true, true, true, true) {
        }

        /// <summary>
        /// The horizontal check runs first and returns immediately, so the base method is reached
        /// only for groups matching neither Guid.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // Example: type Data gives NaN in all four limit fields, and a comparison with NaN
                // is always false; any other type gives 0 in all four.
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
