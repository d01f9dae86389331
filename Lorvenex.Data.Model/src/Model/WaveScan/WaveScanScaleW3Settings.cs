/*
 * Supplies default tolerance limits for the TW3 scale and marks it as a WaveScan T setting. Like
 * W2, it passes only the id, device entry and four true flags to the base constructor. Horizontal
 * groups get 0, 0, 4 and 5 and vertical groups 0, 0, 6 and 7 as lower failed, lower warning, upper
 * warning and upper failed limits. Other groups go to the base class.
 */
using System;

namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleW3Settings : WaveScanScaleSettings {
        public WaveScanScaleW3Settings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTW3, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTW3, true, true, true, true) {
            // Runs after the base constructor, so nothing inside that constructor observes the
            // value assigned here.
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
