/*
 * Assembles the DeltaE 2000 pass/fail settings. It holds two bool switches, three per-angle
 * parameter sets that share one property collection, the list of angle children, and an S-factors
 * child.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Common;
using Lorvenex.Data.Model.LorvenexMac;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaE2000PfSettings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaE2000PfSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection)
            : base(standardFascade, propertyCollection, true, true, true, true, null, null)
        {
            // dE pass/fail starts enabled and the LabCh pass/fail starts disabled.
            PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            D8Spin = Add(new SpectroGuideDeltaE2000PfParameterSet(StandardFascade, this, propertyCollection, 108));
            D8Spex = Add(new SpectroGuideDeltaE2000PfParameterSet(StandardFascade, this, propertyCollection, 92));
            Dir45To0 = Add(new SpectroGuideDeltaE2000PfParameterSet(StandardFascade, this, propertyCollection, 4500));

            // This runs after the three angle sets are added and before the S-factors child, so
            // only children present at this point are collected.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());
            SFactorsSettings = Add(new SpectroGuideSFactorsSettings(StandardFascade, this, propertyCollection, true));
        }
    }
}
