/*
 * Supplies default tolerance limits for the TensionGM scale. The constructor passes the TensionGM
 * id and device entry with four true flags, and GetDefaultTolerance chooses a branch by comparing
 * the group's Guid with the horizontal and vertical groups. Both branches carry no numeric limits:
 * every value is NaN for the Data default type and 0 for other types. Any other group is resolved
 * by the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleTensionGMSettings : WaveScanScaleSettings {
        public WaveScanScaleTensionGMSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTensionGM, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTensionGM,
              true, true, true, true) {
        }

        /// <summary>
        /// Guid comparison rather than reference comparison, so any group instance whose Guid
        /// equals the horizontal or vertical one takes that branch.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // Example: asking with type Data returns NaN for MinFailed, MinWarning, MaxWarning
                // and MaxFailed, and NaN makes every numeric comparison false; asking with another
                // type returns four zeros.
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
