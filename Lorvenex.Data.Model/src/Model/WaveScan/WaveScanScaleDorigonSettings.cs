/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * through its own id and device entry. GetDefaultTolerance answers only the horizontal and
 * vertical groups itself and passes any other group, with unchanged arguments, to the base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleDorigonSettings : WaveScanScaleSettings
    {
        public WaveScanScaleDorigonSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanDorigon, PhysicalDeviceDictionary.WaveScanDorigon, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // Groups are compared by Guid. MinFailed 75 and MinWarning 80 hold for every type.
            // MaxWarning and MaxFailed are NaN when the type is Data and 0 otherwise, and the
            // vertical group gets the same values.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = 75f, MinWarning = 80f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = 75f, MinWarning = 80f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
