/*
 * Mean local amplitude appearance scale: passes its number-range id and the
 * MicroMeanLocalAmplitude scale type to the base, with an allowed tolerance range of 0 through
 * 10000.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceMeanLocalAmplitudeSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceMeanLocalAmplitudeSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceMeanLocalAmplitude, Spectro2ProfilerAppearanceScaleType.MicroMeanLocalAmplitude, 0, 10000)
        {           
        }
    }
}
