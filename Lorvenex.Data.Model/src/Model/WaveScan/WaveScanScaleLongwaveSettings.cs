/*
 * Longwave WaveScan scale that supplies default tolerances for the Horizontal and Vertical groups.
 * Both defaults are absolute and asymmetric, with a fixed MaxFailed of 20 for Horizontal and 30
 * for Vertical. With DefaultToleranceType.Data the lower and warning limits are NaN. With UI they
 * become 0, 0 and 15 for Horizontal, or 0, 0 and 20 for Vertical. Any other group falls back to
 * the base method, which returns null.
 */
namespace Lorvenex.Data.Model.WaveScan
{
    public class WaveScanScaleLongwaveSettings : WaveScanScaleSettings
    {
        public WaveScanScaleLongwaveSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanLongwave, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanLongwave)
        {

        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // Groups are matched by Guid, not by reference.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Absolute,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 15f,
                    MaxFailed = 20
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Absolute,
                    IsSymmetric = false,
                    MinFailed = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MinWarning = type == DefaultToleranceType.Data ? float.NaN : 0f,
                    MaxWarning = type == DefaultToleranceType.Data ? float.NaN : 20f,
                    MaxFailed = 30
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
