/*
 * Fill factor appearance scale: passes its number-range id and scale type to the base and sets the
 * allowed tolerance range to 0 through 1.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceFillFactorSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceFillFactorSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceFillFactor, Spectro2ProfilerAppearanceScaleType.FillFactor, 0, 1)
        {
            
        }
    }
}
