/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * through its own id and device entry. GetDefaultTolerance gives the horizontal and vertical
 * groups the same bands, shaped by the requested type, and lets the base class handle every other
 * group.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleWaSettings : WaveScanScaleSettings
    {
        public WaveScanScaleWaSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanWa, PhysicalDeviceDictionary.WaveScanWa, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // Groups are matched by Guid. For a non-Data type the band is 0, 0, 20 and 30
            // (MinFailed, MinWarning, MaxWarning, MaxFailed). For Data the first three are NaN but
            // MaxFailed remains 30, and vertical returns the same values.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
