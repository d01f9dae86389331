using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data
{
    /// <summary>
    /// Class MeasureValueShiftExtensions.
    /// </summary>
    public static class MeasureValueShiftExtensions
    {
        /// <summary>
        /// The offset between the identifier of a regular spectrum and its pre-shifted counterpart.
        /// </summary>
        private const int PreShiftOffset = 10000;

        /// <summary>
        /// Determines whether the <see cref="MeasureValue"/> has spectrums with prepended lab shift.
        /// </summary>
        /// <param name="value">The <see cref="MeasureValue"/>.</param>
        /// <returns>true if the <see cref="MeasureValue"/> has pre-shifted spectrums; otherwise, false.</returns>
        /// <exception cref="System.ArgumentException">Device family for measure value not supported in lab shift.</exception>
        public static bool HasLabPreShiftedSpectrums(this MeasureValue value)
        {
            // Note that we do not know which method was used when measuring, so we just check for whether any of the standard spectrums is available

            if (DeviceFamily.GetFamilyFromCatalogNumber(value.CatalogNumber) == DeviceFamily.BYKmacFamily)
            {
                // BYKmacFamily counts as pre-shifted if any colour angle has a spectrum stored
                // under its angle value plus 10000.
                return ScaleAngleHelper.GetAllColorAngles().Any(angle => value.GetLorvenexMacPreShiftedSpectrum(angle) != null);
            }

            // SpectroGuide and SpectroProfiler store spectra under solid-colour number-range ids,
            // so they are checked in two passes: first the zero angles, which have no illumination
            // or observer, then every 10-degree solid-colour illumination and observer at every
            // solid-colour angle.
            if ((DeviceFamily.GetFamilyFromCatalogNumber(value.CatalogNumber) == DeviceFamily.SpectroGuideFamily) || 
                (DeviceFamily.GetFamilyFromCatalogNumber(value.CatalogNumber) == DeviceFamily.SpectroProfilerFamily))
            {
                if (ScaleAngleHelper.GetAllSolidColorZeroAngles().Any(angle => value.GetSolidColorPreShiftedSpectrum(angle, null) != null))
                {
                    return true;
                }

                foreach (var illObsValue in IllObsEnum.Instance.SolidColorValues10DegreesOnlyWithoutOffAndUserDefined)
                {
                    if (ScaleAngleHelper.GetAllSolidColorAngles().Any(angle => value.GetSolidColorPreShiftedSpectrum(angle, illObsValue) != null))
                    {
                        return true;
                    }
                }

                return false;
            }

            // Any other device family is rejected, and no false is returned for it.
            throw new ArgumentException("Device family for measure value not supported in lab shift.", nameof(value));
        }

        /// <summary>
        /// Restores all regular LORVENEX-mac spectrums from prepended lab shifted ones and removes pre-shifted ones. Also removes the shift flag.
        /// </summary>
        /// <param name="value">The <see cref="MeasureValue"/>.</param>
        public static void UnshiftLorvenexMacSpectrums(this MeasureValue value)
        {
            // The measure value must be non-null before the angle loop starts reading spectra from
            // it.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            foreach (var angle in ScaleAngleHelper.GetAllColorAngles())
            {
                var shiftedSpectrum = value.GetLorvenexMacPreShiftedSpectrum(angle);
                if (shiftedSpectrum != null)
                {
                    // The regular spectrum has to be removed before the pre-shifted one takes its
                    // id, otherwise two spectra would share the default id. Angles without a
                    // pre-shifted spectrum keep their regular spectrum unchanged.
                    value.RemoveSpectrum(angle.GetAngleValue());
                    shiftedSpectrum.ChangeIdFromPreShiftedToDefault();
                }
            }

            // The flag is cleared even when no pre-shifted spectrum was found, so calling this
            // twice leaves the value in the same state.
            value.SetSpectrumIsShiftedFlag(false);
        }

        /// <summary>
        /// Restores all regular solid color spectrums from prepended lab shifted ones that are present and removes pre-shifted ones. Also removes the shift flag.
        /// </summary>
        /// <param name="value">The <see cref="MeasureValue"/>.</param>
        public static void UnshiftSolidColorSpectrums(this MeasureValue value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            foreach (var illObsValue in IllObsEnum.Instance.SolidColorValues10DegreesOnlyWithoutOffAndUserDefined)
            {
                foreach (var angle in ScaleAngleHelper.GetAllSolidColorAngles())
                {
                    var shiftedSpectrum = value.GetSolidColorPreShiftedSpectrum(angle, illObsValue);
                    if (shiftedSpectrum != null)
                    {
                        // For each illumination and observer, the regular spectrum at that slot is
                        // removed before the pre-shifted spectrum is renamed into it.
                        value.RemoveSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObsValue, angle).Id);
                        shiftedSpectrum.ChangeIdFromPreShiftedToDefault();
                    }
                }
            }

            foreach (var angle in ScaleAngleHelper.GetAllSolidColorZeroAngles())
            {
                var shiftedSpectrum = value.GetSolidColorPreShiftedSpectrum(angle, null);
                if (shiftedSpectrum != null)
                {
                    // Zero-angle spectra have no illumination or observer, so they use the
                    // zero-angle id. They are handled the same way as the angled spectra.
                    value.RemoveSpectrum(NumberRange.GetZeroSpectroGuideSpectrumId(angle).Id);
                    shiftedSpectrum.ChangeIdFromPreShiftedToDefault();
                }
            }

            // now reconstruct for every measurement in a sample measurement
            foreach (var m in value.GetMeasurementsFromSample())
            {
                // The recursion goes through each measurement in a sample so that its spectra and
                // flag are restored too. A measurement that has no sample members skips this loop.
                UnshiftSolidColorSpectrums(m);
            }

            // The flag of the outer value is cleared last, after all of its child measurements
            // have been processed.
            value.SetSpectrumIsShiftedFlag(false);
        }
        
        /// <summary>
        /// Sets the spectrum shift flag indicating the spectrums of the <see cref="MeasureValue"/> are shifted.
        /// </summary>
        /// <param name="value">The <see cref="MeasureValue"/>.</param>
        /// <param name="spectrumShiftFlag">if set to <c>true</c> [spectrum shift flag] is set indicating that the spectrums are shifted.</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        public static void SetSpectrumIsShiftedFlag(this MeasureValue value, bool spectrumShiftFlag)
        {
            // Passing false removes the flag entry entirely instead of storing false. A value that
            // never had the flag and one that had it cleared therefore look identical.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (!spectrumShiftFlag)
            {
                // The remove step runs only when the item exists, so clearing a flag that is
                // already absent does nothing.
                var flag = value.GetItem<DataValueBool>(NumberRange.Id_MeasureValueSpectrumShiftFlag.Id);
                if (flag != null)
                {
                    // remove flag is not needed
                    value.Remove(flag);
                }
            }
            else
            {
                // we need to set the flag
                value.SetValueBool(NumberRange.Id_MeasureValueSpectrumShiftFlag.Id, true);
            }
        }

        /// <summary>
        /// Gets the spectrum shift flag.
        /// </summary>
        /// <param name="value">The <see cref="MeasureValue"/>.</param>
        /// <returns>true when spectrum shift flag was set; otherwise, false.</returns>
        public static bool GetSpectrumIsShiftedFlag(this MeasureValue value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // A missing flag reads as false, which matches the effect of clearing it with
            // SetSpectrumIsShiftedFlag.
            return value.GetValueBool(NumberRange.Id_MeasureValueSpectrumShiftFlag.Id) ?? false;
        }
      
        /// <summary>
        /// Gets the LORVENEX mac pre shifted spectrum for a given device angle.
        /// </summary>
        /// <param name="value">The <see cref="MeasureValue"/>.</param>
        /// <param name="angle">The device <see cref="ScaleAngle"/> of the spectrum.</param>
        /// <returns>The pre shifted spectrum or null if not present.</returns>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.InvalidOperationException">Invalid angle for spectrum retrieval.</exception>
        public static Spectrum GetLorvenexMacPreShiftedSpectrum(this MeasureValue value, ScaleAngle angle)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Only colour angles are allowed. Any other angle throws instead of returning null.
            if (!ScaleAngleHelper.GetAllColorAngles().Contains(angle))
            {
                throw new InvalidOperationException("Invalid angle for spectrum retrieval.");
            }

            // The pre-shifted id is the regular id plus 10000. For example, an angle value of 45
            // is stored at 10045.
            return value.GetSpectrum(angle.GetAngleValue() + PreShiftOffset);
        }

        /// <summary>
        /// Gets the solid color pre shifted spectrum for a given device angle or zero angle.
        /// </summary>
        /// <param name="value">The <see cref="MeasureValue"/>.</param>
        /// <param name="angle">The device <see cref="ScaleAngle"/> of the spectrum.</param>
        /// <param name="illObs">The illumination and observer for the spectrum. null for zero angles.</param>
        /// <returns>The pre-shifted spectrum or null if not present.</returns>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.InvalidOperationException">Invalid angle for spectrum retrieval.</exception>
        public static Spectrum GetSolidColorPreShiftedSpectrum(this MeasureValue value, ScaleAngle angle, UserTypeValue illObs)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Both solid-colour angles and zero angles are accepted. The illObs argument is
            // ignored for zero angles.
            if (!ScaleAngleHelper.GetAllSolidColorAngles().Contains(angle) && !ScaleAngleHelper.IsZeroAngle(angle))
            {
                throw new InvalidOperationException("Invalid angle for spectrum retrieval.");
            }

            if (ScaleAngleHelper.IsZeroAngle(angle))
            {
                // Zero angles take their id from the zero-angle range and then add the offset, so
                // illObs may be null here.
                return value.GetSpectrum(NumberRange.GetZeroSpectroGuideSpectrumId(angle).Id + PreShiftOffset);
            }

            // For non-zero angles, illObs selects the spectrum id, and it is passed straight to
            // the id lookup.
            return value.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, angle).Id + PreShiftOffset);
        }

        /// <summary>
        /// The regular (not pre-shifted) spectrum under the ids GetSolidColorPreShiftedSpectrum
        /// offsets; illObs is ignored for zero angles.
        /// </summary>
        public static Spectrum GetDefaultSolidColorSpectrum(this MeasureValue value, ScaleAngle angle, UserTypeValue illObs)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            return ScaleAngleHelper.IsZeroAngle(angle)
                ? value.GetSpectrum(NumberRange.GetZeroSpectroGuideSpectrumId(angle).Id)
                : value.GetSpectrum(NumberRange.GetSpectroGuideSpectrumId(illObs, angle).Id);
        }

        /// <summary>
        /// Reconstructs the not shifted spectrums.
        /// </summary>
        /// <param name="measureValue">The measure value.</param>
        /// <param name="angle">The angle.</param>
        /// <param name="shiftDifference">The shift difference.</param>
        /// <param name="deviceFamily">The device family.</param>
        public static void ReconstructUnShiftedSpectrums(this MeasureValue measureValue, ScaleAngle angle, IList<float> shiftDifference, DeviceFamily deviceFamily)
        {
            // We have to do it for sample measurements, too
            if (deviceFamily == DeviceFamily.SpectroProfilerFamily)
            {
                foreach (var m in measureValue.GetMeasurementsFromSample().Concat(new[] { measureValue }))
                {
                    // SpectroProfiler unshift:
                    var defaultSpectrum = m.GetDefaultSolidColorSpectrum(angle.GetZeroAngle(), null);
                    // Each band is the default value minus the shift difference, stored under the
                    // pre-shifted id. Zip stops at the shorter sequence, so a shorter difference
                    // list shortens the spectrum. For example, a default of [50, 60] with a
                    // difference of [2, 3] gives [48, 57].
                    var regularSpectrum = new Spectrum(defaultSpectrum.Id.Value + PreShiftOffset, defaultSpectrum.GetValues().Zip(shiftDifference, (a, b) => a - b));

                    // Any existing pre-shifted spectrum is removed first so that the add never
                    // duplicates the id.
                    m.RemoveSpectrum(regularSpectrum.Id.Value);
                    m.AddSpectrum(regularSpectrum);
                    m.SetSpectrumIsShiftedFlag(true);
                }
            }
            else if (deviceFamily == DeviceFamily.SpectroGuideFamily)
            {
                // SpectroGuide Unshift:
                foreach (var illObsValue in IllObsEnum.Instance.SolidColorValues10DegreesOnlyWithoutOffAndUserDefined)
                {
                    // The angled spectrum is built for every 10-degree solid-colour illumination
                    // and observer. Entries without a default spectrum are skipped.
                    var defaultSpectrum = measureValue.GetDefaultSolidColorSpectrum(angle, illObsValue);
                    if (defaultSpectrum != null)
                    {
                        var regularSpectrum = new Spectrum(defaultSpectrum.Id.Value + PreShiftOffset, defaultSpectrum.GetValues().Zip(shiftDifference, (a, b) => a - b));

                        measureValue.RemoveSpectrum(regularSpectrum.Id.Value);
                        measureValue.AddSpectrum(regularSpectrum);
                    }
                }

                // zero angle:
                {
                    // Zero angles have no illumination or observer, so null is passed for it.
                    var defaultSpectrum = measureValue.GetDefaultSolidColorSpectrum(angle.GetZeroAngle(), null);
                    if (defaultSpectrum != null)
                    {
                        var regularSpectrum = new Spectrum(defaultSpectrum.Id.Value + PreShiftOffset, defaultSpectrum.GetValues().Zip(shiftDifference, (a, b) => a - b));

                        measureValue.RemoveSpectrum(regularSpectrum.Id.Value);
                        measureValue.AddSpectrum(regularSpectrum);
                    }

                    // The shift flag is set after the zero-angle step, whether or not a zero-angle
                    // default spectrum was present.
                    measureValue.SetSpectrumIsShiftedFlag(true);
                }
            }
        } 
    }
}
