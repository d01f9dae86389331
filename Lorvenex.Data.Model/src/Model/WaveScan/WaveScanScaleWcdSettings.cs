/*
 * Supplies default tolerance limits for the Wcd scale, passing a trailing 0 to the base
 * constructor after the four true flags. Horizontal and vertical groups get the same values: upper
 * warning 25 and upper failed 30 for every type, and lower limits of NaN for the Data default type
 * and 0 otherwise. Groups other than these two fall through to the base class.
 */
using System;

namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleWcdSettings : WaveScanScaleSettings {
        public WaveScanScaleWcdSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanWcd, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanWcd, true, true, true, true, 0) {
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                // Example: type Data returns NaN, NaN, 25 and 30 for MinFailed, MinWarning,
                // MaxWarning and MaxFailed; any other type returns 0, 0, 25 and 30.
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = 25,
                    MaxFailed = 30
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0,
                    MaxWarning = 25,
                    MaxFailed = 30
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
