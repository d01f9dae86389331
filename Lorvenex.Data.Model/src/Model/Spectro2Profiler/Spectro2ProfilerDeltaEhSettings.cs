/*
 * Sets up the Eh delta E settings with one 4500 parameter set and asynchronous S-factors settings.
 * Lch is turned off, so its flag stays null.
 */
using System.Linq;
using Lorvenex.Data.Common;

namespace Lorvenex.Data.Model.Spectro2Profiler
{
    public class Spectro2ProfilerDeltaEhSettings : Spectro2ProfilerDeltaEColorSettings
    {
        /// <summary>
        /// The arguments true and false enable Lab and disable Lch; XYZ and xyY keep their
        /// defaults, enabled but off by default.
        /// </summary>
        public Spectro2ProfilerDeltaEhSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, false)
        {
            PassFaildE = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_dEPassFail), true));
            PassFaildLabCh = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), false));
            Dir45To0 = Add(new Spectro2ProfilerDeltaEhParameterSet(StandardFascade, this, propertyCollection, 4500));

            // Runs after Dir45To0 is added, so the new set is included in AngleChildren.
            AngleChildren.AddRange(Children.OfType<LorvenexMac.DeltaEColorParameterSet>());

            SFactorsSettings = Add(new Spectro2ProfilerSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }
    }
}
