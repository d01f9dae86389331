/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * through its own id and device entry. GetDefaultTolerance gives the horizontal and vertical
 * groups matching bands based on the requested type and forwards any other group unchanged to the
 * base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScalePTWSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// The base call carries 0.1 and 30 after the four true flags. How those values are applied
        /// lies with the base class.
        /// </summary>
        public WaveScanScalePTWSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanPTW, PhysicalDeviceDictionary.WaveScanPTW, true, true, true, true, 0.1f, 30) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // All four limits are NaN for Data and 0.1 otherwise. A non-Data request therefore
            // yields warning and failed limits that coincide at 0.1, and vertical mirrors
            // horizontal exactly.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
