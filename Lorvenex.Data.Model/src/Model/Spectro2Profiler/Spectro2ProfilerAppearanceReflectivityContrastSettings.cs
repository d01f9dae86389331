/*
 * Reflectivity contrast appearance scale: passes its number-range id and scale type to the base
 * and sets the allowed tolerance range to -1 through 1.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceReflectivityContrastSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceReflectivityContrastSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceReflectivityContrast, Spectro2ProfilerAppearanceScaleType.ReflectivityContrast, -1, 1)
        {          
        }
    }
}
