/*
 * Tells the shared sync base where to find the tolerance settings, which it reads from the
 * facade's Spectro2 profiler settings.
 */
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    /// <summary>
    /// Points the shared sync logic at the Spectro2 tolerance settings.
    /// </summary>
    public class Spectro2ProfilerDeltaEStarSyncLabChWarningDeltaEScaleTolerance : DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase
    {
        public Spectro2ProfilerDeltaEStarSyncLabChWarningDeltaEScaleTolerance(DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue) : base(parent, identifier, defaultValue)
        {
        }

        protected override DeltaEColorSettingsBase GetToleranceSettings(StandardFascade sf)
        {
            // The result depends only on the facade passed in, not on the parent given to the
            // constructor.
            return sf.Spectro2ProfilerSettings.ToleranceSettings;
        }
    }
}
