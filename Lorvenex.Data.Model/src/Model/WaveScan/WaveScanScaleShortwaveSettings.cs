/*
 * Supplies default tolerance bands for one wave-scan scale, created under its parent settings with
 * its own id and device entry. GetDefaultTolerance gives the horizontal and vertical groups
 * different upper limits, chosen partly by the requested type, and defers other groups to the base
 * class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleShortwaveSettings : WaveScanScaleSettings
    {
        public WaveScanScaleShortwaveSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanShortwave, PhysicalDeviceDictionary.WaveScanShortwave, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // Horizontal for a non-Data type gives 0, 0, 15 and 20 as MinFailed, MinWarning,
            // MaxWarning and MaxFailed. For Data, the first three become NaN while MaxFailed stays
            // 20.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 15f, MaxFailed = 20f };
            // Vertical uses higher upper limits than horizontal: non-Data gives 0, 0, 20 and 30.
            // Data turns the first three into NaN and keeps MaxFailed at 30.
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 20f, MaxFailed = 30f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
