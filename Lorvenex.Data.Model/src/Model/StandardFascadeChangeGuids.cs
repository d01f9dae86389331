/*
 * Gives each kind of standard-fascade change a Guid key, made with Guid.NewGuid once, when the
 * static constructor first runs. The keys are new on every process start. They only work for
 * comparison within one run, for example against StandardFascadeChangedArgs.ChangedGuid, and a
 * stored value will not match after a restart.
 */
using System;

namespace Lorvenex.Data.Model
{
    public class StandardFascadeChangeGuids
    {
        public static Guid ToleranceMethodChanged { get; }
        public static Guid SpectroGuideToleranceMethodChanged { get; }
        public static Guid Spectro2ProfilerToleranceMethodChanged { get; }
        public static Guid Spectro2ProfilerAppearanceMethodChanged { get; }
        public static Guid ToleranceSubMethodChanged { get; }
        public static Guid AutoCalcSFactorsChanged { get; }

        public static Guid SFactorPercentageChanged { get; }
        public static Guid CFactorChanged { get; }

        public static Guid SpectroGuideAutoCalcSFactorsChanged { get; }
        public static Guid Spectro2ProfilerAutoCalcSFactorsChanged { get; }

        public static Guid SpectroGuideGeometryChanged { get; }

        /// <summary>
        /// The keys are assigned in a different order than they are declared, but each key is
        /// independent, so the order has no effect.
        /// </summary>
        static StandardFascadeChangeGuids()
        {
            ToleranceMethodChanged = Guid.NewGuid();
            SpectroGuideToleranceMethodChanged = Guid.NewGuid();
            Spectro2ProfilerToleranceMethodChanged = Guid.NewGuid();
            Spectro2ProfilerAppearanceMethodChanged = Guid.NewGuid();
            AutoCalcSFactorsChanged = Guid.NewGuid();
            ToleranceSubMethodChanged = Guid.NewGuid();
            SFactorPercentageChanged = Guid.NewGuid();
            CFactorChanged = Guid.NewGuid();
            SpectroGuideAutoCalcSFactorsChanged = Guid.NewGuid();
            Spectro2ProfilerAutoCalcSFactorsChanged = Guid.NewGuid();
            SpectroGuideGeometryChanged = Guid.NewGuid();
        }
    }
}
