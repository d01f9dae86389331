/*
 * Builds the SpectroGuide xyXYZ tolerance settings from an xyXYZ pass/fail flag, three xyXYZ
 * parameter sets and asynchronous S-factor settings. That flag is cleared when the settings become
 * the group standard.
 */
using System.Linq;

namespace Lorvenex.Data.Model.SpectroGuide
{
    public class SpectroGuideDeltaEXyzSettings : SpectroGuideDeltaEColorSettings
    {
        public SpectroGuideDeltaEXyzSettings(StandardFascade standardFascade, InheritancePropertyCollection propertyCollection) : base(standardFascade, propertyCollection, true, true, true, true, true, true)
        {
            // The xyXYZ pass/fail flag defaults to off.
            PassFaildxyXYZ = AddProp(new InheritancePropertyBool(propertyCollection, new PropertyIdentifier(NumberRange.Id_xyXYZPassFail), false));

            D8Spin = Add(new SpectroGuideDeltaEXyzParameterSet(StandardFascade, this, propertyCollection, 108));
            D8Spex = Add(new SpectroGuideDeltaEXyzParameterSet(StandardFascade, this, propertyCollection, 92));
            Dir45To0 = Add(new SpectroGuideDeltaEXyzParameterSet(StandardFascade, this, propertyCollection, 4500));

            // This is collected after the three sets are added and before the S-factor child is
            // added.
            AngleChildren.AddRange(Children.OfType<Lorvenex.Data.Model.LorvenexMac.DeltaEColorParameterSet>());
            SFactorsSettings = this.Add(new SpectroGuideSFactorsAsyncSettings(StandardFascade, this, propertyCollection));
        }

        public InheritancePropertyBool PassFaildxyXYZ { get; protected set; }

        internal override void MakeStandardForGroup()
        {
            // The base reset runs first, then the current value of the flag added by this class is
            // cleared.
            base.MakeStandardForGroup();

            PassFaildxyXYZ?.ClearCurrent();
        }
    }
}
