namespace Lorvenex.Data.Common
{
    /// <summary>
    /// Implicit values start at 0, so new kinds belong at the end.
    /// </summary>
    public enum Spectro2ProfilerAppearanceScaleType
    {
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
    }
}
