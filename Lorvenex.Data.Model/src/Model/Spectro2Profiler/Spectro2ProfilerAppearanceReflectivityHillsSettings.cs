/*
 * Ties the reflectivity hills appearance scale to its number-range id and scale type, and passes 0
 * and 30000 to the base scale settings as its bounds.
 */
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceReflectivityHillsSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceReflectivityHillsSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceReflectivityHills, Spectro2ProfilerAppearanceScaleType.ReflectivityHills, 0, 30000)
        {
        }
    }
}
