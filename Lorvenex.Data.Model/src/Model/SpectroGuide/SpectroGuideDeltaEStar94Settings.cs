/*
 * Builds the SpectroGuide ΔE*94 tolerance settings from two pass/fail flags, three ΔE*94 parameter
 * sets (constructed with 108, 92 and 4500) and S-factor settings.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEStar94Settings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaEStar94Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true, null, null)
        {
            // Both flags are stored in the standard's root property collection, not in the
            // collection passed in. ΔE pass/fail defaults to on and LabCh pass/fail to off.
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            D8Spin = Add(new SpectroGuideDeltaEStar94ParameterSet(StandardFascade, this, propertyCollection, 108));
            D8Spex = Add(new SpectroGuideDeltaEStar94ParameterSet(StandardFascade, this, propertyCollection, 92));
            Dir45To0 = Add(new SpectroGuideDeltaEStar94ParameterSet(StandardFascade, this, propertyCollection, 4500));


            // This runs after the three parameter sets are added, so they are the ones collected.
            // The S-factor settings are added only afterwards.
            AngleChildren.AddRange(Children.OfType<Lorvenex.Data.Model.LorvenexMac.DeltaEColorParameterSet>());
            SFactorsSettings = this.Add(new SpectroGuideSFactorsSettings(StandardFascade, this, propertyCollection, true));
        }        
    }
}
