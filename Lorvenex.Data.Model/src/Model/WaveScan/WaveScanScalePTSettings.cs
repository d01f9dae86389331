/*
 * Supplies default tolerance bands for one wave-scan scale, registered with its parent settings
 * under its own id and device entry. GetDefaultTolerance builds one band per call for the
 * horizontal or vertical group from the requested type, and any other group falls through to the
 * base class.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScalePTSettings : WaveScanScaleSettings
    {
        /// <summary>
        /// The trailing 0 and 100 are passed to the base after the four true flags. Their use is
        /// set by the base class.
        /// </summary>
        public WaveScanScalePTSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanPT, PhysicalDeviceDictionary.WaveScanPT, true, true, true, true, 0, 100) { }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            // MinFailed, MinWarning, MaxWarning and MaxFailed are all NaN when the type is Data.
            // For every other type all four are 0, so the non-Data default is a zero-width band;
            // the vertical branch returns the same.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f };
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
                return new ScaleTolerance { Mode = ScaleToleranceMode.VarMax, IsSymmetric = false, MinFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MinWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxWarning = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f, MaxFailed = type == ToleranceScaleSettingsFascade.DefaultToleranceType.Data ? float.NaN : 0f };
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
