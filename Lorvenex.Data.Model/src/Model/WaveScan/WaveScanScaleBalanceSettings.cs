/*
 * Supplies default tolerance bands for one wave-scan scale. The constructor ties it to its parent
 * settings with its own id and device entry. GetDefaultTolerance returns fixed bands for the
 * horizontal and vertical groups and hands any other group to the base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleBalanceSettings : WaveScanScaleSettings
    {
        public WaveScanScaleBalanceSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanBalance, PhysicalDeviceDictionary.WaveScanBalance, true, true, true, true) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // Groups match by Guid rather than by reference. Both directions get MinFailed -6,
            // MinWarning -4, MaxWarning 4 and MaxFailed 6, and the type argument is ignored.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = -6f, MinWarning = -4f, MaxWarning = 4f, MaxFailed = 6f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = -6f, MinWarning = -4f, MaxWarning = 4f, MaxFailed = 6f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
