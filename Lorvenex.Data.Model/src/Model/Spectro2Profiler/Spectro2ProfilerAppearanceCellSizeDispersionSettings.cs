/*
 * Cell-size dispersion appearance scale: passes its number-range id and scale type to the base and
 * sets the allowed tolerance range to 0 through 255.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceCellSizeDispersionSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceCellSizeDispersionSettings(Spectro2ProfilerSettings parent)
            : base(parent, NumberRange.Id_AppearanceCellSizeDispsersion, Spectro2ProfilerAppearanceScaleType.CellSizeDispersion, 0f, 255)
        {
            
        }
    }
}
