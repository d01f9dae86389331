/*
 * Mean cell size appearance scale: passes its number-range id and scale type to the base and sets
 * the allowed tolerance range to 0 through 255.
 */
using Lorvenex.Data;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerAppearanceMeanCellSizeSettings : Spectro2ProfilerAppearanceScaleSettings
    {
        public Spectro2ProfilerAppearanceMeanCellSizeSettings(Spectro2ProfilerSettings parent) 
            : base(parent, NumberRange.Id_AppearanceMeanCellSize, Spectro2ProfilerAppearanceScaleType.MeanCellSize, 0, 255)
        {
            
        }
    }
}
