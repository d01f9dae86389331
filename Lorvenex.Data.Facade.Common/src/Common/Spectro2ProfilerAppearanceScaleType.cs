/*
 * Names the appearance readings a profiler-type scale can produce, from cell counts and sizes to
 * reflectivity, distinctness and per-angle intensity values.
 */
namespace Lorvenex.Data.Common
{
    /// <summary>
    /// Implicit values start at 0, so new kinds belong at the end.
    /// </summary>
    public enum Spectro2ProfilerAppearanceScaleType
    {
        /// <summary>
        /// NumberOfCells is 0 and so is the default, since there is no unknown member.
        /// SegmentSizeDeviation, the last member, is 36.
        /// </summary>
        NumberOfCells,
        MeanCellSize,
        MeanCellAmplitude,
        MeanReflectivity,
        ReflectivityContrast,
        ReflectivityHills,
        ReflectivityValleys,
        MeanHillSize,
        FillFactor,
        MicroMeanPeakDistance,
        MicroMeanLocalAmplitude,
        MicroReflectivityContrast,
        IndicatrixContrast,
        LargestCellSize,
        SmallestCellSize,
        CellSizeDispersion,
        CoarseSegmentSize,
        Difference,
        Distinctness1,
        Distinctness2,
        Distinctness3,
        Distinctness4,
        Distinctness5,
        Distinctness6,
        Distinctness7,
        Distinctness8,
        FineSegmentSize,
        GP15,
        GP25,
        GP45,
        Indicatrix,
        IntensityAngle15,
        /// <summary>
        /// IntensityAngle250 lies between the 15 and 45 entries, so member order does not sort by
        /// the number in the name.
        /// </summary>
        IntensityAngle250,
        IntensityAngle45,
        MeanPlateauAmplitude,
        NumberOfPlateaus,
        SegmentSizeDeviation,
    }
}
