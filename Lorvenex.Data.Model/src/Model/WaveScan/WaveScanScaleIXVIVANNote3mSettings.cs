/*
 * Supplies default tolerance limits for the Note3m scale, registered with the IXVIVANNote3m id and
 * the Note3m device entry. Horizontal groups get lower limits of 0 and 0 and upper warning and
 * failed limits of 4 and 5; vertical groups get 0, 0, 6 and 7. The default type is ignored. Every
 * other group is delegated to the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleIXVIVANNote3mSettings : WaveScanScaleSettings {
        public WaveScanScaleIXVIVANNote3mSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanIXVIVANNote3m, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanNote3m,
              true, true, true, true) {
        }

        /// <summary>
        /// Matching uses the group's Guid, so a separate ToleranceGroup object with the horizontal
        /// or vertical Guid is handled the same way.
        /// </summary>
        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 0,
                    MinWarning = 0,
                    MaxWarning = 4,
                    MaxFailed = 5
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 0,
                    MinWarning = 0,
                    MaxWarning = 6,
                    MaxFailed = 7
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
