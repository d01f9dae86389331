/*
 * Maps a solid-color measure method to its default Lab/LCh color space, and builds display labels
 * for Lab/LCh values in a given color space. GetLabChName reduces a delta value to its absolute
 * form to pick the base letter, appends a suffix for the color space, and then puts "D" in front
 * if the original value was a delta. Every color space GetDefaultLabCHColorSpace can return
 * (LabChStar, LabHunter, LabCh99, LabCh99o) has a suffix case in GetLabChName, so the two can be
 * chained.
 */
using System;

namespace Lorvenex.Data.Common
{
    public static class ColorSpaceHelper
    {
        public static ColorSpace GetDefaultLabCHColorSpace(SolidColorMeasureMethod measureMethod)
        {
            switch (measureMethod)
            {
                // The four delta-E formulas, Xyz and Unknown all share the starred space. Any enum
                // value not listed here throws.
                case SolidColorMeasureMethod.dEStar:
                case SolidColorMeasureMethod.de94:
                case SolidColorMeasureMethod.dE2000:
                case SolidColorMeasureMethod.deCMC:
                case SolidColorMeasureMethod.Xyz:
                case SolidColorMeasureMethod.Unknown:
                    return ColorSpace.LabChStar;
                case SolidColorMeasureMethod.dEh:
                    return ColorSpace.LabHunter;
                case SolidColorMeasureMethod.dE99: return ColorSpace.LabCh99;
                case SolidColorMeasureMethod.dE99o:
                    return ColorSpace.LabCh99o;
                default:
                    throw new ArgumentOutOfRangeException(nameof(measureMethod), measureMethod, null);
            }
        }


        /// <summary>
        /// Example: LabCh99 with the delta form of A gives the base "a", then "a99", then "Da99".
        /// Values that IsLabCh rejects throw before any name is built.
        /// </summary>
        public static string GetLabChName(this ColorSpace colorSpace, ScaleMeasureValue measureValue)
        {
            if (!ScaleMeasureValueHelper.IsLabCh(measureValue))
            {
                throw new ArgumentOutOfRangeException(nameof(measureValue));
            }

            // A non-delta value is used as it is. The original measureValue is kept so the delta
            // check at the end still sees it.
            var unsignedValue = measureValue;
            if (ScaleMeasureValueHelper.IsDelta(measureValue))
            {
                unsignedValue = ScaleMeasureValueHelper.ToAbsolute(measureValue);
            }

            string unsignedName;
            switch (unsignedValue)
            {
                case ScaleMeasureValue.L:
                    unsignedName = "L";
                    break;
                case ScaleMeasureValue.A:
                    unsignedName = "a";
                    break;
                case ScaleMeasureValue.B:
                    unsignedName = "b";
                    break;
                case ScaleMeasureValue.C:
                    unsignedName = "c";
                    break;
                case ScaleMeasureValue.H:
                    unsignedName = "h";
                    break;
                // Reached for any Lab/LCh value other than L, a, b, c or h, even though IsLabCh
                // accepted it.
                default:
                    throw new ArgumentOutOfRangeException(nameof(measureValue), measureValue, null);
            }

            // LabCh99o is handled here as well, since GetDefaultLabCHColorSpace can
            // return it.
            switch (colorSpace)
            {
                case ColorSpace.LabChStar:
                    unsignedName += "*";
                    break;
                case ColorSpace.LabCh99:
                    unsignedName += "99";
                    break;
                case ColorSpace.LabCh99o:
                    unsignedName += "99o";
                    break;
                case ColorSpace.LabHunter:
                    unsignedName += "(h)";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(colorSpace), colorSpace, null);
            }

            // The prefix is added last so it comes before the letter and its suffix, as in "DL*".
            if (ScaleMeasureValueHelper.IsDelta(measureValue))
            {
                unsignedName = "D" + unsignedName;
            }

            return unsignedName;
        }
    }
}
