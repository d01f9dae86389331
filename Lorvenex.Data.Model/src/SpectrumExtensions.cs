/*
 * Classifies spectrum ids and moves them between a default range and a copy shifted up by 10000.
 * CheckIdValid defines the default ids from the angle values and spectrum ids supplied by
 * ScaleAngleHelper and NumberRange. The shift helpers test against it before changing the id and
 * throw InvalidOperationException otherwise. IsUserDefinedSpectrum compares against a fixed list
 * instead.
 */
using System;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data
{
    public static class SpectrumExtensions
    {
        public static bool IsLabShiftedSpectrum(this Spectrum spectrum)
        {
            // Example: an Id of X + 10000 counts as shifted if X is a default id. A null Id yields
            // a null difference, which GetValueOrDefault turns into 0, so the answer then depends
            // on whether 0 is a default id.
            var unshiftedId = spectrum.Id - 10000;
            return CheckIdValid(unshiftedId.GetValueOrDefault());
        }

        public static void ChangeIdFromPreShiftedToDefault(this Spectrum spectrum)
        {
            var unshiftedId = spectrum.Id - 10000;
            // The unshifted value is validated before anything is written, so a failed check
            // leaves Id unchanged.
            if (!CheckIdValid(unshiftedId.GetValueOrDefault()))
            {
                throw new InvalidOperationException("Spectrum is not a default one.");
            }

            spectrum.Id = spectrum.Id - 10000;
        }

        public static void ChangeIdToPreShifted(this Spectrum spectrum)
        {
            var id = spectrum.Id;
            // Here the current Id itself must be a default id; adding 10000 produces an id that
            // IsLabShiftedSpectrum recognizes.
            if (!CheckIdValid(id.GetValueOrDefault()))
            {
                throw new InvalidOperationException("Spectrum is not a default one.");
            }

            spectrum.Id = spectrum.Id + 10000;
        }

        public static bool IsUserDefinedSpectrum(this Spectrum spectrum)
        {
            // Checks eighteen fixed ids: three Lorvenex and three UserDefined entries, each in
            // 45To0, Spin and Spex forms.
            var isUserDefined
                = spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex145To0.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex1Spin.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex1Spex.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex245To0.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex2Spin.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex2Spex.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex345To0.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex3Spin.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumLorvenex3Spex.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined145To0.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined1Spin.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined1Spex.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined245To0.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined2Spin.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined2Spex.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined345To0.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined3Spin.Id ||
                  spectrum.Id == NumberRange.Id_SpectroGuideSpectrumUserDefined3Spex.Id;
            return isUserDefined;
        }

        private static bool CheckIdValid(int unshiftedId)
        {
            // An id is valid if it equals the angle value of any color angle.
            if (ScaleAngleHelper.GetAllColorAngles().Any(c => ScaleAngleHelper.GetAngleValue(c) == unshiftedId))
            {
                return true;
            }
            // It is also valid if it equals the zero-angle spectrum id of any solid color zero
            // angle.
            if (ScaleAngleHelper.GetAllSolidColorZeroAngles().Any(c => NumberRange.GetZeroSpectroGuideSpectrumId(c).Id == unshiftedId))
            {
                return true;
            }

            bool somethingValid = false;
            // Each IllObs solid color value other than Off is paired with every solid color angle,
            // and a match for any pair makes the id valid.
            foreach (var illObs in IllObsEnum.Instance.SolidColorValues.Where(s => s != IllObsEnum.Off))
            {
                if (ScaleAngleHelper.GetAllSolidColorAngles().Any(c => NumberRange.GetSpectroGuideSpectrumId(illObs, c).Id == unshiftedId))
                {
                    somethingValid = true;
                }
            }

            return somethingValid;
        }
    }
}
