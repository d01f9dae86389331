/*
 * Supplies default tolerance limits for the Note1m scale, registered with the IXVIVANNote1m id and
 * the Note1m device entry. Horizontal groups get 0 and 0 for the lower limits and 4 and 5 for the
 * upper warning and failed limits; vertical groups get 0, 0, 6 and 7. These values are the same
 * for every default type. Other tolerance groups are answered by the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleIXVIVANNote1mSettings : WaveScanScaleSettings {
        public WaveScanScaleIXVIVANNote1mSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanIXVIVANNote1m, Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanNote1m,
              true, true, true, true) {
        }

        /// <summary>
        /// The two Guid checks are tried in order and each returns at once, so the base call runs
        /// only when neither matches.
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
