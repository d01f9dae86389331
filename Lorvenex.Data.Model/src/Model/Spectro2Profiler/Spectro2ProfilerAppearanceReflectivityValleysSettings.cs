/*
 * Ties the reflectivity valleys appearance scale to its number-range id and scale type, and passes
 * 0 and 30000 to the base scale settings as its bounds.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceReflectivityValleysSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceReflectivityValleysSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceReflectivityValleys, Spectro2ProfilerAppearanceScaleType.ReflectivityValleys, 0, 30000)
        {
        }
    }
}
