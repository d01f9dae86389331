/*
 * Supplies the tolerance settings that a dE* sync property reads, taking them from the facade.
 */
namespace Lorvenex.Data.Model.LorvenexMac
{
    public class LorvenexMacDeltaEStarSyncLabChWarningDeltaEScaleTolerance : DeltaEStarSyncLabChWarningDeltaEScaleToleranceBase
    {
        public LorvenexMacDeltaEStarSyncLabChWarningDeltaEScaleTolerance(DeltaEColorParameterSet parent, PropertyIdentifier identifier, ScaleTolerance defaultValue) : base(parent, identifier, defaultValue)
        {
        }

        /// <summary>
        /// Returns the facade's ToleranceSettings as-is; no lookup by angle or parameter set
        /// happens here.
        /// </summary>
        protected override DeltaEColorSettingsBase GetToleranceSettings(StandardFascade sf)
        {
            return sf.ToleranceSettings;
        }
    }
}
