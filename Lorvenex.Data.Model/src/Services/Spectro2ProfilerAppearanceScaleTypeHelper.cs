/*
 * Lists which appearance scale types an appearance method offers. IsAppearanceScaleAvailable holds
 * a fixed allow-list for each method and throws for any method it does not name;
 * AvailableAppearanceScales filters every value of the scale enum through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Services
{
    public static class Spectro2ProfilerAppearanceScaleTypeHelper
    {
        public static IEnumerable<Spectro2ProfilerAppearanceScaleType> AvailableAppearanceScales(this AppearanceMethod appMethod)
        {
            // Enumeration is deferred, so an unsupported method throws ArgumentOutOfRangeException
            // only when the result is iterated, not at the call.
            return Enum.GetValues(typeof (Spectro2ProfilerAppearanceScaleType)).OfType<Spectro2ProfilerAppearanceScaleType>().Where(s => IsAppearanceScaleAvailable(appMethod, s));
        }

        public static bool IsAppearanceScaleAvailable(this AppearanceMethod appMethod, Spectro2ProfilerAppearanceScaleType scaleType)
        {
            // Difference is allowed for every method except CoarsePaint.
            switch (appMethod)
            {
                // Twelve scales: Distinctness1 to Distinctness8, Difference and the three
                // intensity angles.
                case AppearanceMethod.LeatherLike:
                    if (scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness1 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness2 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness3 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Difference ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness4 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness5 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness6 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness7 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness8 ||

                        scaleType == Spectro2ProfilerAppearanceScaleType.IntensityAngle15||
                        scaleType == Spectro2ProfilerAppearanceScaleType.IntensityAngle250||
                        scaleType == Spectro2ProfilerAppearanceScaleType.IntensityAngle45)
                        return true;
                    // A scale not listed for the method breaks out of the switch and ends in
                    // false.
                    break;
                // Six scales: Distinctness1 to Distinctness3 and the three intensity angles, but
                // not Difference.
                case AppearanceMethod.CoarsePaint:
                    if (scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness1 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness2 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Distinctness3 ||

                        scaleType == Spectro2ProfilerAppearanceScaleType.IntensityAngle15 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.IntensityAngle250 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.IntensityAngle45)
                        return true;
                    break;
                // Four scales: Difference, GP15, GP25 and GP45; for example, IntensityAngle15 with
                // Fine returns false.
                case AppearanceMethod.Fine:
                    if (scaleType == Spectro2ProfilerAppearanceScaleType.Difference ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.GP15 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.GP25 ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.GP45)
                        return true;
                    break;
                // Only Difference and Indicatrix.
                case AppearanceMethod.Indicatrix:
                    if (scaleType == Spectro2ProfilerAppearanceScaleType.Difference ||
                        scaleType == Spectro2ProfilerAppearanceScaleType.Indicatrix)
                        return true;
                    break;
                // Any other AppearanceMethod value throws, whatever the scale type.
                default:
                    throw new ArgumentOutOfRangeException("appMethod");
            }

            return false;
        }
    }
}
