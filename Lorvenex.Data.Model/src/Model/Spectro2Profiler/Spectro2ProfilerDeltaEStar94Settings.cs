/*
 * Sets up delta E 94 settings with one 4500 parameter set and S-factors settings. Unlike the other
 * variants, the pass/fail flags here come from the root collection.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEStar94Settings : Spectro2ProfilerDeltaEColorSettings
    {
        public Spectro2ProfilerDeltaEStar94Settings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection)
        {
            // Both pass/fail flags are bound to StandardFascade.RootCollection, not to the
            // collection passed in.
            PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));

            Dir45To0 = Add(new Spectro2ProfilerDeltaEStar94ParameterSet(StandardFascade, this, propertyCollection, 4500));

            // AngleChildren is filled after Dir45To0 is added and before the S-factors are added,
            // so only the children present at that point are included.
            AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());

            SFactorsSettings = Add(new Spectro2ProfilerSFactorsSettings(StandardFascade, this, propertyCollection, true));
        }
    }
}
