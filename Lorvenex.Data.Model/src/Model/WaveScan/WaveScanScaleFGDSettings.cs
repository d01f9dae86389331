/*
 * Supplies default tolerance limits for the FGD scale, chosen by the tolerance group's Guid. Only
 * the lower limits are fixed numbers: horizontal has MinFailed 60 and MinWarning 65, vertical has
 * MinFailed 40 and MinWarning 45. Both upper limits are NaN for the Data default type and 0
 * otherwise. Groups other than horizontal and vertical fall through to the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleFGDSettings : WaveScanScaleSettings {
        public WaveScanScaleFGDSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanFGD, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanFGD, true, true, true, true) {
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // The lower limits stay the same for every type, and only the two upper limits
                // depend on it; for example, type Data yields MaxWarning = MaxFailed = NaN.
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 60,
                    MinWarning = 65,
                    MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 40,
                    MinWarning = 45,
                    MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
