/*
 * Adapts the shared ΔE* sync tolerance base to SpectroGuide by telling it where to find its
 * tolerance settings.
 */
namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEStarSyncLabChWarningDeltaEScaleTolerance : DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase
    {
        public SpectroGuideDeltaEStarSyncLabChWarningDeltaEScaleTolerance(Lorvenex.Data.Model.LorvenexMac.DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue)
             : base(parent, identifier, defaultValue)
        {
        }

        /// <summary>
        /// The settings are read through the given standard, not through the parent set.
        /// </summary>
        protected override DeltaEColorSettingsBase GetToleranceSettings(StandardFascade sf)
        {
            return sf.SpectroGuideSettings.ToleranceSettings;
        }
    }
}
