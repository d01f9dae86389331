/*
 * Assembles the 99o colour settings the same way as the 2000 variant. It adds the dE and LabCh
 * pass/fail switches and one SpectroGuideDeltaE99oParameterSet for each of the angle codes 108, 92
 * and 4500. It then fills AngleChildren and adds the asynchronous S-factors settings last.
 */
using System.Linq;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaE99oSettings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaE99oSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, propertyCollection)
        {
            PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            D8Spin = Add(new SpectroGuideDeltaE99oParameterSet(StandardFascade, this, propertyCollection, 108));
            D8Spex = Add(new SpectroGuideDeltaE99oParameterSet(StandardFascade, this, propertyCollection, 92));
            Dir45To0 = Add(new SpectroGuideDeltaE99oParameterSet(StandardFascade, this, propertyCollection, 4500));
            // This runs after the three parameter sets are added and before the S-factors
            // settings, so only children present at this point are collected.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());
            SFactorsSettings = Add(new SpectroGuideSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }
    }
}
