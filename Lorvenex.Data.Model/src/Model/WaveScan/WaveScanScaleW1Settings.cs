/*
 * Supplies default tolerance limits for the TW1 scale and flags it as a WaveScan T setting. Unlike
 * W2 and W3, its base constructor call adds a trailing 0 after the four true flags. Horizontal
 * limits are 0, 0, 4 and 5 and vertical limits 0, 0, 6 and 7 for MinFailed, MinWarning, MaxWarning
 * and MaxFailed, independent of the default type. Other groups go to the base class.
 */
using System;

namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleW1Settings : WaveScanScaleSettings {
        public WaveScanScaleW1Settings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTW1, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTW1, true, true, true, true, 0) {
            // Assigned after the base constructor returns, so only code running after construction
            // sees the value set by this class.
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
