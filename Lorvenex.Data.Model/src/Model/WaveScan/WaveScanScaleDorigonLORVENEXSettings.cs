/*
 * Supplies default tolerance bands for one wave-scan scale, created under its parent settings with
 * its own id and device entry. GetDefaultTolerance gives the horizontal and vertical groups
 * identical bands and lets the base class answer for every other group.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleDorigonLORVENEXSettings : WaveScanScaleSettings
    {
        public WaveScanScaleDorigonLORVENEXSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanDorigonLORVENEX, PhysicalDeviceDictionary.WaveScanDorigonLORVENEX, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // The lower limits are fixed at 75 failed and 80 warning. The upper limits depend on
            // the type: for Data, MaxWarning and MaxFailed are NaN, and for any other type both
            // are 0. Each call builds a new instance, and the vertical branch repeats these
            // values.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = 75f, MinWarning = 80f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = 75f, MinWarning = 80f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
