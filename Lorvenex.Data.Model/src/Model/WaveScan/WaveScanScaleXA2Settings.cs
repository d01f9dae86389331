/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * through its own id and device entry. GetDefaultTolerance gives the horizontal and vertical
 * groups identical bands, determined only by the requested type, and passes any other group to the
 * base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleXA2Settings : WaveScanScaleSettings
    {
        /// <summary>
        /// After the four true flags, the base receives 0.1 and 200 along with the id and device
        /// entry. Their effect is defined by the base class.
        /// </summary>
        public WaveScanScaleXA2Settings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanXA2, PhysicalDeviceDictionary.WaveScanXA2, true, true, true, true, 0.1f, 200) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // The four limits all take one value: NaN when the type is Data, or 0.1 for any other
            // type. Non-Data defaults therefore have warning and failed limits equal at 0.1, and
            // vertical mirrors horizontal.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
