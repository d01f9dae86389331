/*
 * Creates the six Daimler angle sets, collects them into AngleChildren, and adds a LabCh pass/fail
 * flag that defaults to true plus an SFactorsAsyncSettings child.
 */
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEDaimlerSettings : DeltaEColorSettings
    {
        public DeltaEDaimlerSettings(StandardFascade standardFascade) : base(standardFascade)
        {
            AngleMinus15 = Add(new DeltaEDaimlerParameterSet(StandardFascade, this, -15));
            Angle15 = Add(new DeltaEDaimlerParameterSet(StandardFascade, this, +15));
            Angle25 = Add(new DeltaEDaimlerParameterSet(StandardFascade, this, +25));
            Angle45 = Add(new DeltaEDaimlerParameterSet(StandardFascade, this, +45));
            Angle75 = Add(new DeltaEDaimlerParameterSet(StandardFascade, this, +75));
            Angle110 = Add(new DeltaEDaimlerParameterSet(StandardFascade, this, +110));

            AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

            PassFaildLabCh = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection, new PropertyIdentifier(NumberRange.Id_LabChPassFail), true));
            SFactorsSettings = Add(new SFactorsAsyncSettings(StandardFascade, this, StandardFascade.RootCollection));
        }

        /// <summary>
        /// Checking only the -15 set is enough because DeltaEDaimlerScaleTolerance copies symmetry
        /// to every set. The result is true only when dL is explicitly symmetric; null or false
        /// gives false.
        /// </summary>
        public override bool CanCalculateDe()
        {
            return AngleMinus15 != null && AngleMinus15.DeltaL != null && AngleMinus15.DeltaL.IsSymmetric == true;
        }

    }
}
