/*
 * Supplies default tolerance limits for the PAQ scale, chosen by the tolerance group's Guid. Its
 * constructor is the only one in this set that passes two trailing arguments, 1 and 9.9f, to the
 * base constructor. Lower limits are fixed: horizontal has MinFailed 6 and MinWarning 7, vertical
 * has 4 and 5. Upper limits are NaN for the Data default type and 0 otherwise, and other groups go
 * to the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScalePAQSettings : WaveScanScaleSettings {
        public WaveScanScalePAQSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanPAQ, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanPAQ,
              true, true, true, true, 1, 9.9f) {
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // Example: a request for type Data on the horizontal group returns 6, 7, NaN and
                // NaN as MinFailed, MinWarning, MaxWarning and MaxFailed.
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 6,
                    MinWarning = 7,
                    MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 4,
                    MinWarning = 5,
                    MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
