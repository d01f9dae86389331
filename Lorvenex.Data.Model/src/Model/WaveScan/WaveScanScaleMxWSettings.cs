/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * through its own id and device entry. GetDefaultTolerance answers the horizontal and vertical
 * groups with matching bands, chosen by the requested type, and forwards any other group to the
 * base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleMxWSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// Beyond the id, the device entry and four true flags, the base receives 0.1 and 999. The
        /// base class decides what those two numbers do.
        /// </summary>
        public WaveScanScaleMxWSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanMxW, PhysicalDeviceDictionary.WaveScanMxW, true, true, true, true, 0.1f, 999) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // Every limit is NaN for the Data type and 0.1 for any other type. A non-Data default
            // thus has all four limits equal at 0.1, and the vertical group is given exactly the
            // same band.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
