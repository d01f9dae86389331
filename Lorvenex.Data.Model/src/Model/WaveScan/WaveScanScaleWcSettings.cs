/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * under its own id and device entry. GetDefaultTolerance returns the same band for the horizontal
 * and vertical groups, varied by the requested type, and defers other groups to the base class.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleWcSettings : WaveScanScaleSettings
    {
        public WaveScanScaleWcSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanWc, PhysicalDeviceDictionary.WaveScanWc, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // A non-Data request gives 0, 0, 20 and 30 for MinFailed, MinWarning, MaxWarning and
            // MaxFailed. A Data request gives NaN, NaN, NaN and 30, so only the failed upper limit
            // survives; vertical is identical.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
