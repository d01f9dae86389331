/*
 * Supplies default tolerance limits for the TW4 scale and flags it as a WaveScan T setting. Like
 * W1, its base constructor call adds a trailing 0 after the four true flags. Horizontal limits are
 * 0, 0, 4 and 5 and vertical limits 0, 0, 6 and 7 for MinFailed, MinWarning, MaxWarning and
 * MaxFailed, with no dependence on the default type. Other groups fall through to the base class.
 */
using System;

namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleW4Settings : WaveScanScaleSettings {
        public WaveScanScaleW4Settings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTW4, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTW4, true, true, true, true, 0) {
            // Assigned once the base constructor has completed, so it takes effect only for code
            // that runs after construction.
            IsWaveScanTSetting = true;
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 0,
                    MinWarning = 0,
                    MaxWarning = 4,
                    MaxFailed = 5
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 0,
                    MinWarning = 0,
                    MaxWarning = 6,
                    MaxFailed = 7
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
