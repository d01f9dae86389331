/*
 * Sets up delta E star settings with one 4500 parameter set and asynchronous S-factors settings.
 * These settings allow delta E for asymmetric tolerances and can calculate delta E once the dL
 * tolerance exists.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEStarSettings : Spectro2ProfilerDeltaEColorSettings
    {

        public Spectro2ProfilerDeltaEStarSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection)
        {
            // Both pass/fail flags are bound to the collection passed in.
            PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            Dir45To0 = Add(new Spectro2ProfilerDeltaEStarParameterSet(StandardFascade, this, propertyCollection, 4500));

            AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());

            SFactorsSettings = Add(new Spectro2ProfilerSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }

        /// <summary>
        /// Reports that a delta E value may be set while tolerances are asymmetric.
        /// </summary>
        public override bool CanSetDeltaEForAsymmetric => true;

        public override bool CanCalculateDe()
        {
            // True only when both Dir45To0 and its DeltaL exist, which CalculateDe needs before it
            // reads the limits.
            return Dir45To0?.DeltaL != null;
        }
    }
}
