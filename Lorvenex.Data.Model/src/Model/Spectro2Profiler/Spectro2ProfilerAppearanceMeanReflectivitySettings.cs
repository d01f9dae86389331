/*
 * Mean reflectivity appearance scale: passes its number-range id and scale type to the base and
 * sets the allowed tolerance range to 0 through 30000.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceMeanReflectivitySettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceMeanReflectivitySettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceMeanReflectivity, Spectro2ProfilerAppearanceScaleType.MeanReflectivity, 0, 30000)
        {
            
        }
    }
}
