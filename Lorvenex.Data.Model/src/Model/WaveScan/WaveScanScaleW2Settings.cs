/*
 * Supplies default tolerance limits for the TW2 scale and flags it as a WaveScan T setting. The
 * base constructor gets the TW2 id, device entry and four true flags, with no trailing number.
 * Horizontal limits are 0, 0, 4 and 5 and vertical limits 0, 0, 6 and 7 for MinFailed, MinWarning,
 * MaxWarning and MaxFailed, whatever the default type. Other groups fall through to the base
 * class.
 */
using System;

namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleW2Settings : WaveScanScaleSettings {
        public WaveScanScaleW2Settings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTW2, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTW2, true, true, true, true) {
            // The flag is set in the body, after the base constructor has run, so the base
            // constructor itself does not see this assignment.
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
