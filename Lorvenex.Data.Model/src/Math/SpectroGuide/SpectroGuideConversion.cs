using Lorvenex.Data.Math.SpectroProfiler;

namespace Lorvenex.Data.Math.SpectroGuide
{
    /// <summary>
    /// The tolerance method conversions for SpectroGuide standards. SpectroGuide and
    /// Spectro2Profiler share the tolerance methods and the native method numbering, so these go
    /// through Spectro2ProfilerConversion's table.
    /// </summary>
    public static class SpectroGuideConversion
    {
        public static TSpectroGuideToleranceMethode ConvertToleranceMethode(UserTypeValue toleranceMethode)
        {
            return (TSpectroGuideToleranceMethode)Spectro2ProfilerConversion.ConvertToleranceMethode(toleranceMethode);
        }

        public static Common.SolidColorMeasureMethod ConvertToleranceMethodeToMeasureMethode(UserTypeValue toleranceMethode)
        {
            return Spectro2ProfilerConversion.ConvertToleranceMethodeToMeasureMethode(toleranceMethode);
        }
    }
}
