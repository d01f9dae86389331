/*
 * Supplies default tolerance limits for the scale registered under the TF id and device entry, and
 * marks it as a WaveScan T setting. Horizontal and vertical groups both get 0 for the lower failed
 * and warning limits. The upper warning and failed limits are 4 and 5 horizontally and 6 and 7
 * vertically, and none of these vary with the default type. Other groups go to the base class.
 */
using System;

namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleFSettings : WaveScanScaleSettings {
        public WaveScanScaleFSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanTF, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanTF, true, true, true, true) {
            // Set in the constructor body, so it is assigned only after the base constructor has
            // finished; code run by the base constructor does not see this assignment.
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
