/*
 * Scale settings for the WaveScan TG value, marked as a WaveScan T setting. Its default tolerances
 * depend on the group: horizontal is one-sided with a warning at 4 and a failure at 5, and
 * vertical has a warning at 6 and a failure at 7. Both groups have their lower limits at 0. Any
 * other group falls back to the base defaults.
 */
namespace Lorvenex.Data.Model.WaveScan
{
    using Common;

    public class WaveScanScaleGSettings : WaveScanScaleSettings
    {
        public WaveScanScaleGSettings(WaveScanSettings parent)
            : base(parent, NumberRange.Id_WaveScanTG, PhysicalDeviceDictionary.WaveScanTG)
        {
            // The flag marks this scale as belonging to the T set that WaveScanSettings builds
            // when isWaveScanTSettings is true.
            IsWaveScanTSetting = true;
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type)
        {
            // Groups are matched by Guid, not by reference, so an equal group from another
            // instance still matches.
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Absolute,
                    IsSymmetric = false,
                    MinFailed = 0,
                    MinWarning = 0,
                    MaxWarning = 4,
                    MaxFailed = 5,
                };
            }
            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid)
            {
                return new ScaleTolerance
                {
                    Mode = ScaleToleranceMode.Absolute,
                    IsSymmetric = false,
                    MinFailed = 0,
                    MinWarning = 0,
                    MaxWarning = 6,
                    MaxFailed = 7,
                };
            }

            // Groups other than horizontal and vertical get the base defaults.
            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
