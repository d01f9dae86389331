/*
 * Builds the SpectroGuide ΔE* tolerance settings. These hold ΔE and LabCh pass/fail flags in the
 * given property collection, three ΔE* parameter sets and asynchronous S-factor settings.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEStarSettings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaEStarSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true, null, null)
        {
            PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            D8Spin = Add(new SpectroGuideDeltaEStarParameterSet(StandardFascade, this, propertyCollection, 108));
            D8Spex = Add(new SpectroGuideDeltaEStarParameterSet(StandardFascade, this, propertyCollection, 92));
            Dir45To0 = Add(new SpectroGuideDeltaEStarParameterSet(StandardFascade, this, propertyCollection, 4500));

            // This is collected after the three sets are added and before the S-factor child is
            // added.
            AngleChildren.AddRange(Children.OfType<Lorvenex.Data.Model.LorvenexMac.DeltaEColorParameterSet>());
            SFactorsSettings = this.Add(new SpectroGuideSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }

        public override bool CanSetDeltaEForAsymmetric { get => true; }
        /// <summary>
        /// Returns true only when D8Spex is set and its DeltaL is not null. A null D8Spex makes the
        /// null-conditional yield null, so the result is false.
        /// </summary>
        public override bool CanCalculateDe() => D8Spex?.DeltaL != null;
    }
}
