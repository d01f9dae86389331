/*
 * Supplies default tolerance limits for the SBI scale, picked by the tolerance group's Guid.
 * Horizontal and vertical groups get the same limits, mirrored around zero: failed at -8 and 8,
 * warning at -6 and 6, whatever the default type. IsSymmetric is still set false, with all four
 * values written out. Other groups fall through to the base class.
 */
using System;

namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleSBISettings : WaveScanScaleSettings {
        public WaveScanScaleSBISettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanSBI, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanSBI, true, true, true, true) {
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = -8,
                    MinWarning = -6,
                    MaxWarning = 6,
                    MaxFailed = 8
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = -8,
                    MinWarning = -6,
                    MaxWarning = 6,
                    MaxFailed = 8
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
