/*
 * Mean peak distance appearance scale: passes its number-range id and the MicroMeanPeakDistance
 * scale type to the base, with an allowed tolerance range of 0 through 21213.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceMeanPeakDistanceSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceMeanPeakDistanceSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceMeanPeakDistance, Spectro2ProfilerAppearanceScaleType.MicroMeanPeakDistance, 0, 21213)
        {           
        }
    }
}
