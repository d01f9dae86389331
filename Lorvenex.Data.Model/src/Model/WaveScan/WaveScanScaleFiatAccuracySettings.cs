/*
 * Supplies default tolerance limits for the FiatAccuracy scale, keyed by the tolerance group's
 * Guid, with identical values for horizontal and vertical groups. On the lower side MinFailed is
 * -1 and MinWarning is -0.5, while MaxWarning and MaxFailed are both 0.5. None of these depend on
 * the default type, and other groups fall through to the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleFiatAccuracySettings : WaveScanScaleSettings {
        public WaveScanScaleFiatAccuracySettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanFiatAccuracy, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanFiatAccuracy,
              true, true, true, true) {
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // IsSymmetric is false, so each of the four limits is given on its own: -1 and
                // -0.5 below, 0.5 and 0.5 above.
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = -1,
                    MinWarning = -0.5f,
                    MaxWarning = 0.5f,
                    MaxFailed = 0.5f
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = -1,
                    MinWarning = -0.5f,
                    MaxWarning = 0.5f,
                    MaxFailed = 0.5f
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
