/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * under the id and device entry named in the base call. GetDefaultTolerance builds matching
 * horizontal and vertical bands from the requested type and leaves other groups to the base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleXW2WSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// The base call passes the XW2 id and device entry plus 0.1 and 999 after the four true
        /// flags. What the two numbers control is set in the base class.
        /// </summary>
        public WaveScanScaleXW2WSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanXW2, PhysicalDeviceDictionary.WaveScanXW2, true, true, true, true, 0.1f, 999) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // For Data, all of MinFailed, MinWarning, MaxWarning and MaxFailed are NaN. For any
            // other type, each is 0.1, so the warning and failed limits coincide. The vertical
            // branch returns the same band.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
