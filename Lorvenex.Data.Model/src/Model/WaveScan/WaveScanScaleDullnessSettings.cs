/*
 * Supplies default tolerance bands for one wave-scan scale, created under its parent settings with
 * its own id and device entry. GetDefaultTolerance builds identical bands for the horizontal and
 * vertical groups, chosen by the requested type, and defers other groups to the base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleDullnessSettings : WaveScanScaleSettings
    {
        public WaveScanScaleDullnessSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanDullness, PhysicalDeviceDictionary.WaveScanDullness, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // For Data the result is MinFailed NaN, MinWarning NaN, MaxWarning NaN and MaxFailed
            // 30. For any other type it is 0, 0, 20 and 30. MaxFailed is therefore the only limit
            // that never becomes NaN, and the vertical branch repeats this.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
