/*
 * Assembles the 2000-variant colour settings. It adds two pass/fail switches (dE on by default,
 * LabCh off) and one SpectroGuideDeltaE2000ParameterSet for each of the angle codes 108, 92 and
 * 4500. It then fills AngleChildren and adds the S-factors settings last.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaE2000Settings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaE2000Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, propertyCollection)
        {
            PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            D8Spin = Add(new SpectroGuideDeltaE2000ParameterSet(StandardFascade, this, propertyCollection, 108));
            D8Spex = Add(new SpectroGuideDeltaE2000ParameterSet(StandardFascade, this, propertyCollection, 92));
            Dir45To0 = Add(new SpectroGuideDeltaE2000ParameterSet(StandardFascade, this, propertyCollection, 4500));
            // This runs after the three parameter sets are added, so they are already in Children.
            // Anything added afterwards, such as the S-factors settings, is not collected here.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());
            SFactorsSettings = Add(new SpectroGuideSFactorsSettings(StandardFascade, this, propertyCollection));
        }
    }
}
