/*
 * Creates six cmc parameter sets from -15 to 110 and fills AngleChildren in that order. It then
 * attaches the dE pass/fail switch and S-factor settings to the root collection. No sub-method
 * property is created, so the base's null-conditional handling of ToleranceSubMethode applies.
 */
using System.Linq;
using Lorvenex.Data.Model;
using Lorvenex.Data.Model.LorvenexMac;
using Lorvenex.Data.Services;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEcmcSettings : DeltaEColorSettings
    {
        public DeltaEcmcSettings(StandardFascade standardFascade) : base(standardFascade)
        {
            AngleMinus15 = Add(new DeltaEcmcParameterSet(StandardFascade, this, -15));
            Angle15 = Add(new DeltaEcmcParameterSet(StandardFascade, this, 15));
            Angle25 = Add(new DeltaEcmcParameterSet(StandardFascade, this, 25));
            Angle45 = Add(new DeltaEcmcParameterSet(StandardFascade, this, 45));
            Angle75 = Add(new DeltaEcmcParameterSet(StandardFascade, this, 75));
            Angle110 = Add(new DeltaEcmcParameterSet(StandardFascade, this, 110));
            // AngleChildren is filled only after all six sets are added; CalculateDe and the base
            // logic read it.
            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
                                                                              new PropertyIdentifier(NumberRange.Id_dEPassFail),
                                                                              true
                                                ));

            SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
        }
    }
}
