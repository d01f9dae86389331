/*
 * Supplies default tolerance limits for the FiatAppearanceMatrix scale, chosen by the tolerance
 * group's Guid. Horizontal and vertical groups receive the same fixed, asymmetric limits:
 * MinFailed 4, MinWarning 6, and 12.5 for both MaxWarning and MaxFailed. The warning band
 * therefore spans 4 to 6 on the low side only. The values ignore the default type, and other
 * groups fall through to the base class.
 */
namespace Lorvenex.Data.Model.WaveScan {
    public class WaveScanScaleFiatAppearanceMatrixSettings : WaveScanScaleSettings {
        /// <summary>
        /// Only the id and device entry differ from sibling scales; the four flags are the same
        /// true values.
        /// </summary>
        public WaveScanScaleFiatAppearanceMatrixSettings(WaveScanSettings parent) : base(parent, NumberRange.Id_WaveScanFiatAppearanceMatrix,
                                                                                         Lorvenex.Data.Common.PhysicalDeviceDictionary.WaveScanFiatAppearanceMatrix,
                                                                                         true, true, true, true) {
        }

        public override ScaleTolerance GetDefaultTolerance(int id, ToleranceGroup toleranceGroup, ToleranceScaleSettingsFascade.DefaultToleranceType type) {
            if (toleranceGroup.Guid == ToleranceGroup.Horizontal.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 4,
                    MinWarning = 6,
                    MaxWarning = 12.5f,
                    MaxFailed = 12.5f
                };
            }

            if (toleranceGroup.Guid == ToleranceGroup.Vertical.Guid) {
                return new ScaleTolerance {
                    Mode = ScaleToleranceMode.Fixed,
                    IsSymmetric = false,
                    MinFailed = 4,
                    MinWarning = 6,
                    MaxWarning = 12.5f,
                    MaxFailed = 12.5f
                };
            }

            return base.GetDefaultTolerance(id, toleranceGroup, type);
        }
    }
}
