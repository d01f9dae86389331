/*
 * Ties the micro-reflectivity contrast appearance scale to its number-range id and scale type, and
 * passes -1 and 1 to the base scale settings as its bounds.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceMicroReflectivityContrastSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceMicroReflectivityContrastSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceMicroReflectivityContrast, Spectro2ProfilerAppearanceScaleType.MicroReflectivityContrast, -1, 1)
        {
        }
    }
}
