/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * under its own id and device entry. GetDefaultTolerance gives the horizontal and vertical groups
 * the same bands, driven only by the requested type, and leaves every other group to the base
 * class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleMxASettings : WaveScanScaleSettings
    {
        /// <summary>
        /// After the four true flags, the base call also receives 0.1 and 200. Those two values are
        /// interpreted by the base class.
        /// </summary>
        public WaveScanScaleMxASettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanMxA, PhysicalDeviceDictionary.WaveScanMxA, true, true, true, true, 0.1f, 200) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // All four limits share one value: NaN when the type is Data, otherwise 0.1. For
            // non-Data defaults, the warning and failed limits therefore coincide at 0.1 on both
            // ends of the band.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0.1f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
