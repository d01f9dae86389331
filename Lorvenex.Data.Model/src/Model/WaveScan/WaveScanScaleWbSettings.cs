/*
 * Supplies default tolerance bands for one wave-scan scale, created under its parent settings with
 * its own id and device entry. GetDefaultTolerance answers the horizontal and vertical groups
 * identically, based on the requested type, and forwards all other groups to the base class.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleWbSettings : WaveScanScaleSettings
    {
        public WaveScanScaleWbSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanWb, PhysicalDeviceDictionary.WaveScanWb, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // MaxFailed is 30 for every type. The other three limits are NaN when the type is
            // Data, and otherwise MinFailed 0, MinWarning 0 and MaxWarning 20. Each call creates a
            // fresh instance, and vertical repeats this.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
